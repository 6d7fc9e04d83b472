/*
 * Runs a Revit command that turns picked model or detail lines and arcs into grids. A dialog first
 * gathers settings. While the user asks to pick by example, the command lets them click one curve,
 * reads its line style name and gives it back to the dialog, then shows the dialog again. It then
 * opens a transaction and has the user pick curves through a filter built from the chosen style
 * names. It collects their geometry and passes it, with the chosen grid type and extension length,
 * to GridCreatorByCurve, committing on success and rolling back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using CydaRio.WallModule;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// Manual transaction mode is why Execute opens, commits and rolls back its own Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CmdGreateGridByCurve : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Declared outside the try so that both catch blocks can roll back a transaction that
            // has already been started.
            Transaction t = null;
            try
            {
                if (null == cmdData)
                {
                    throw new ArgumentNullException("commandData");
                }

                /* 程序开始. */
                CurveToGridForm CurveGridForm = new CurveToGridForm(cmdData);
                DialogResult dialogResult = DialogResult.Cancel;

                /// 如果没有符合条件的Curve.重新选择样式.
                while ((dialogResult = CurveGridForm.ShowDialog()) == DialogResult.OK && CurveGridForm.ResultSelect)
                {
                    CurveGridForm.LayerStyleName();

                    string lineIdName = "";
                    // If the pick is aborted, nothing is passed back and the dialog simply
                    // reopens.
                    if (SelectLineStyleName(cmdData, ref lineIdName))
                    {
                        CurveGridForm.SetLayerStyle(lineIdName);
                    }
                }

                // Only Cancel ends the command here. OK with ResultSelect cleared, or any result
                // other than Cancel, goes on to grid creation.
                if (dialogResult == DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }

                Document doc = cmdData.Application.ActiveUIDocument.Document;
                t = new Transaction(doc);
                // The transaction is started before the interactive pick, so every exit below has
                // to roll it back.
                t.Start("Create Grid By Curve");

                /* 根据选择的图层名称集合和图层样式维度来拾取成员. */
                List<string> layerNameList = CurveGridForm.LayerStyleName();

				IList<Reference> curveReferList = null;
                Selection sel = cmdData.Application.ActiveUIDocument.Selection;
                try
				{
                    // PickObjects throws when the user cancels the pick. That case rolls back and
                    // reports Failed rather than Cancelled.
                    curveReferList = sel.PickObjects(ObjectType.Element, new ModelCurveFilter(layerNameList), "选择线") ;
                }
                catch (Exception)
                {
                    if (null != t && t.HasStarted() && !t.HasEnded())
                    {
                        t.RollBack();
                    }
                    return Autodesk.Revit.UI.Result.Failed;
                }

                List<Curve> curveList = new List<Curve>();
				// Element types are matched exactly, so a picked element of any other type adds no
				// curve.
				foreach(Reference cr in curveReferList )
				{
                    Element elem = doc.GetElement(cr);
                    if (elem.GetType() == typeof(ModelLine))
                    {
                        ModelLine line = elem as ModelLine;
                        curveList.Add(line.GeometryCurve);
                    }
                    else if (elem.GetType() == typeof(ModelArc))
                    {
                        ModelArc arc = elem as ModelArc;
                        curveList.Add(arc.GeometryCurve);
                    }
                    else if (elem.GetType() == typeof(DetailLine))
                    {
                        DetailLine line = elem as DetailLine;
                        curveList.Add(line.GeometryCurve);
                    }
                    else if (elem.GetType() == typeof(DetailArc))
                    {
                        DetailArc arc = elem as DetailArc;
                        curveList.Add(arc.GeometryCurve);
                    }
				}
                {
                    // Grid creation runs inside the open transaction. An exception from it reaches
                    // the outer catch, which rolls back.
                    GridCreatorByCurve gridCreator = new GridCreatorByCurve(cmdData, CurveGridForm.GetGridType(), CurveGridForm.ExtendLength());
                    gridCreator.CreateGridByCurves(curveList);
                    t.Commit();
                    return Result.Succeeded;
                }
            }
            catch (Exception ex)
            {
                // The message goes back to Revit through msg, and the transaction is rolled back
                // only if it is still open.
                msg = ex.Message;
                if (null != t && t.HasStarted() && !t.HasEnded())
                {
                    t.RollBack();
                }
                return Result.Failed;
            }
        }

        /// <summary>
        /// Lets the user click one curve and writes its line style name into lineStyleName. Returns
        /// false only when the pick throws, as on cancel. If the element is none of the four
        /// handled types it still returns true and leaves lineStyleName unchanged, so the caller
        /// passes on the empty string it started with.
        /// </summary>
        private Boolean SelectLineStyleName(ExternalCommandData cmdData, ref string lineStyleName)
        {
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            Reference curveRefer = null;

            Selection sel = cmdData.Application.ActiveUIDocument.Selection;
            try
            {
                // The filter is built without style names here, unlike the one used in Execute.
                curveRefer = sel.PickObject(ObjectType.Element, new ModelCurveFilter(), "选择模型线");
            }
            catch (Exception)
            {
                return false;
            }

            Element elem = doc.GetElement(curveRefer);
            if (elem.GetType() == typeof(ModelLine))
            {
                ModelLine line = elem as ModelLine;
                lineStyleName = line.LineStyle.Name;
            }
            else if (elem.GetType() == typeof(ModelArc))
            {
                ModelArc arc = elem as ModelArc;
                lineStyleName = arc.LineStyle.Name;
            }
            else if (elem.GetType() == typeof(DetailLine))
            {
                DetailLine line = elem as DetailLine;
                lineStyleName = line.LineStyle.Name;
            }
            else if (elem.GetType() == typeof(DetailArc))
            {
                DetailArc arc = elem as DetailArc;
                lineStyleName = arc.LineStyle.Name;
            }

            return true;
        }


    }
}
