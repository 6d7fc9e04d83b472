/*
 * Runs a Revit external command that creates grids from walls the user picks. A settings dialog
 * comes first, and the command ends with Cancelled unless it returns OK. It then opens one manual
 * transaction and lets the user pick elements through WallFilter. It collects each picked wall's
 * location curve and passes the curves, with the grid type and extension length read from the
 * dialog, to GridCreatorByCurve before committing. Any exception after the transaction starts
 * rolls it back and returns Failed; the outer handler also copies the exception message into msg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using CydaRio.WallModule;

namespace CydaRio.AxisModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdCreateGridByWall : IExternalCommand
    {
        /// <summary>
        /// 依据用户选择的墙，创建轴线
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Declared before the try so both catch blocks can reach it and roll it back.
            Transaction trans = null;
            try
            {
                //1: 参数验证
                if (cmdData == null)
                    throw new ArgumentNullException("commandData");

                WallToGridForm wf = new WallToGridForm(cmdData);
                if (wf.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //2：操作对象
                trans = new Transaction(doc);
                // With TransactionMode.Manual Revit opens no transaction for the command, so every
                // model change below must happen inside this one.
                trans.Start("Create Grid By Wall");

                //3：用户选择
                IList<Reference> refList = null;

                Autodesk.Revit.UI.Selection.Selection selection = cmdData.Application.ActiveUIDocument.Selection;
                try
                {
                    refList = selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, new WallFilter(), "选择墙");
                }
                catch (Exception)
                {
                    // Pressing Esc during the pick also raises an exception, so this path rolls
                    // back the still-empty transaction and returns Failed without setting msg.
                    if (trans != null && trans.HasStarted() && !trans.HasEnded())
                    {
                        trans.RollBack();
                    }
                    return Result.Failed;
                }

                List<Curve> lstCurve = new List<Curve>();
                foreach (Reference refer in refList)
                {
                    Element elem = doc.GetElement(refer);
                    Wall pWall = elem as Wall;

                    // References whose element is not a Wall are skipped, so lstCurve can hold
                    // fewer curves than refList has references.
                    if (pWall != null)
                    {
                        lstCurve.Add((pWall.Location as LocationCurve).Curve);
                    }
                }

                GridCreatorByCurve gcByCurve = new GridCreatorByCurve(cmdData, wf.GetGridType(), wf.ExtendLength());
                gcByCurve.CreateGridByCurves(lstCurve);
                trans.Commit();
                return Result.Succeeded;
            }

            catch (Exception ex)
            {
                msg = ex.Message;
                // The state checks keep RollBack from being called on a transaction that never
                // started or has already ended.
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }
                return Result.Failed;
            }
        }
    }
}
