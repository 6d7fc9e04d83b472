/*
 * Joins two ducts with a side take-off fitting whose family type is chosen in a form. Cancelling
 * the form returns Cancelled. A flag set by the form either hands the type to Revit's own
 * placement prompt or starts a loop. Each round of the loop picks two ducts, records their click
 * points, and builds the fitting in its own transaction. The loop ends only when a pick is
 * cancelled, and the command then returns Succeeded after the open transaction is committed.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Windows.Forms;
namespace WelviVio.HVAC
{
    #region 实现功能:连接多风管-侧连接
    /// <summary>
    /// 实现功能:连接多风管-侧连接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYTakeOffFittingConnect : IExternalCommand
    {
        /// <summary>
        /// 实现功能:连接多风管-侧连接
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
                // Pick points line up with ducts by index; picks[i] is where ducts[i] was clicked.
                IList<XYZ> picks = new List<XYZ>();

                ISelectionFilter ductLineFilter = new DuctSelectionFilter();
                HYDuctConnect hy1 = new HYDuctConnect();

                ILayForm lf = new ILayForm(doc);
                FamilySymbol sym = lf.LayDuctFittingFormShow(doc, "风管接头");

                if (null == sym)
                {
                    return Result.Cancelled;
                }

                string transactionName = "侧连接";

                // With flag 1 no transaction is started, so trans stays null and the finally block
                // skips it.
                if (lf.ductFittingFlag == 1)
                {
                    uiDoc.PromptForFamilyInstancePlacement(sym);
                }
                else
                {
                    while (true)
                    {
                        // One transaction per round makes each fitting its own undo step.
                        trans = new Transaction(doc, transactionName);
                        trans.Start();

                        ducts.Clear();
                        // Both lists are emptied each round, so the call below always gets exactly
                        // two ducts and two points.
                        picks.Clear();

                        ((ElementSet)sel.Elements).Clear();

                        //第一管
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第一个风管");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //第二管
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择第二个风管");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        // A null result means no fitting was made; the round's transaction is
                        // still committed.
                        FamilyInstance famIns = hy1.NewTakeOffFitting(ducts, picks, sym);
                        if (null == famIns)
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Gives the new fitting the type chosen in the form before
                            // regenerating.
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
                // Commits a Started transaction, as after a pick cancelled mid-round, and rolls
                // back one in Error.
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
