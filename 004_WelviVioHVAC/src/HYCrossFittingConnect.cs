/*
 * Places a duct cross fitting between four ducts that the user clicks in turn. A form first
 * chooses the fitting family type; cancelling the form returns Cancelled without touching the
 * model. A flag set by the form then decides between Revit's own placement of that type and a
 * loop. In the loop each round picks four ducts, records where each one was clicked, and builds
 * the cross from both lists inside its own transaction. The loop ends only when a pick is
 * cancelled.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    #region 实现功能:连接多风管-四通连接
    /// <summary>
    /// 实现功能:连接多风管-四通连接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYCrossFittingConnect : IExternalCommand
    {
        /// <summary>
        /// 实现功能:连接多风管-四通连接
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction trans = null;
            try
            {
                if (null == commandData)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }

                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Autodesk.Revit.UI.Selection.Selection sel = uiDoc.Selection;
                Reference reference = null;

                IList<Duct> ducts = new List<Duct>();
                // Parallel to ducts: the point at index i is where duct i was clicked, so both
                // lists must be filled in the same order.
                IList<XYZ> picks = new List<XYZ>();

                ISelectionFilter ductLineFilter = new DuctSelectionFilter();
                HYDuctConnect hy1 = new HYDuctConnect();

                ILayForm lf = new ILayForm(doc);
                FamilySymbol sym = lf.LayDuctFittingFormShow(doc, "风管四通");
                if (null == sym)
                {
                    return Result.Cancelled;
                }

                string transactionName = "四通连接";

                // Flag value 1 hands placement to Revit's family placement prompt. No transaction
                // is started, so trans stays null and the method returns Succeeded once placement
                // ends.
                if (lf.ductFittingFlag == 1)
                {
                    uiDoc.PromptForFamilyInstancePlacement(sym);
                }
                else
                {
                    while (true)
                    {
                        // A fresh transaction per round makes each cross a separate undo step. If
                        // any of the four picks is cancelled, the finally block commits it with no
                        // change from that round.
                        trans = new Transaction(doc, transactionName);
                        trans.Start();

                        ducts.Clear();
                        // Both lists are emptied each round, so the call below always gets exactly
                        // four ducts and four points.
                        picks.Clear();

                        ((ElementSet)sel.Elements).Clear();

                        //风管1
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第一个风管，与第二个风管在同一直线上，与第三、四个风管垂直");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //风管2
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第二个风管，与第一个风管在同一直线上，与第三、四个风管垂直");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //风管3
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第三个风管，与第四个风管在同一直线上，与第一、二个风管垂直");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //风管4
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第四个风管，与第三个风管在同一直线上，与第一、二个风管垂直");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        // A null result means no cross was made; the round's transaction is still
                        // committed below.
                        FamilyInstance famIns = hy1.NewCrossFitting(ducts, picks, sym);
                        if (null == famIns)
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Gives the new fitting the type chosen in the form, then regenerates
                            // before the commit.
                            famIns.Symbol = sym;
                            doc.Regenerate();
                        }

                        trans.Commit();
                    }
                }
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // trans is null when no round ever started, as on the placement path or when the
                // form was cancelled.
                if (null != trans)
                {
                    TransactionStatus status = new TransactionStatus();
                    status = trans.GetStatus();
                    if (status == TransactionStatus.Started)
                    {
                        trans.Commit();
                    }
                    else if (status == TransactionStatus.Error)
                    {
                        trans.RollBack();
                    }
                }
            }
        }
    }
    #endregion
}
