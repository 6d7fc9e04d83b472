/*
 * Joins three ducts with a tee whose family type is chosen in a form. The user picks the inlet
 * duct, the outlet duct and the branch duct, in that order. Cancelling the form returns Cancelled,
 * and a flag set by the form either hands the type to Revit's placement prompt or starts a pick
 * loop. Each round of the loop builds one tee from the three ducts and their click points in its
 * own transaction, until a pick is cancelled. The type reaches the tee only through the fitting
 * call; it is not set on the returned instance afterwards.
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
    #region 实现功能:连接多风管-三通连接
    /// <summary>
    /// 实现功能:连接多风管-三通连接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYTeeFittingConnect : IExternalCommand
    {
        /// <summary>
        /// 实现功能:连接多风管-三通连接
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
                // Pick points match ducts by index; picks[i] is the point where ducts[i] was
                // clicked.
                IList<XYZ> picks = new List<XYZ>();

                ISelectionFilter ductLineFilter = new DuctSelectionFilter();
                HYDuctConnect hy1 = new HYDuctConnect();

                ILayForm lf = new ILayForm(doc);
                FamilySymbol sym = lf.LayDuctFittingFormShow(doc, "风管三通");
                if (null == sym)
                {
                    return Result.Cancelled;
                }

                string transactionName = "三通连接";

                // Flag value 1 uses Revit's own placement. trans stays null there, so the finally
                // block does nothing and the method returns Succeeded.
                if (lf.ductFittingFlag == 1)
                {
                    uiDoc.PromptForFamilyInstancePlacement(sym);
                }
                else
                {
                    while (true)
                    {
                        // A new transaction per round keeps each tee as a separate undo step.
                        trans = new Transaction(doc, transactionName);
                        trans.Start();

                        ducts.Clear();
                        // Both lists are cleared each round, so the fitting call always receives
                        // exactly three ducts and three points.
                        picks.Clear();

                        ((ElementSet)sel.Elements).Clear();

                        //风管1
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择入口风管");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //风管2
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择出口风管");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        //风管3
                        reference = sel.PickObject(ObjectType.Element, ductLineFilter, "选择支管");
                        ducts.Add(doc.GetElement(reference) as Duct);
                        picks.Add(reference.GlobalPoint);

                        // A null result means no tee was made; the round's transaction is still
                        // committed below.
                        FamilyInstance famIns = hy1.NewTeeFittingY(ducts, picks, sym);
                        if (null == famIns)
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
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
                // Commits a transaction left Started, as when a pick is cancelled partway through
                // a round, and rolls back one in Error.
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
