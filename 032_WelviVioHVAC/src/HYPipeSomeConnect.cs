/*
 * Repeatedly joins groups of pipes chosen by the user, one group per round, inside one outer
 * transaction. The first round uses any preselected elements; every later round clears the
 * selection and asks for a rectangle pick of pipes. The pipes found are passed to
 * HYPipeConnect.NewSomeConnect inside a sub-transaction, and a round that throws is reported and
 * rolled back. Pressing Escape during a pick ends the command with Succeeded, and the outer
 * finally commits all rounds done so far.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using WelviVio.Controls;

namespace WelviVio.HVAC
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class HYPipeSomeConnect : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction tran = null;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }
                UIApplication uiapp = commandData.Application;
                UIDocument uidoc = uiapp.ActiveUIDocument;
                Document doc = uidoc.Document;
                Selection uiSel = uidoc.Selection;
                // pipes and selFireHydranltWeatherWill live across rounds and are emptied at the
                // start of each later round, so one round's elements never carry into the next.
                IList<Pipe> pipes = new List<Pipe>();
                ISelectionFilter filterPipe = new PipeSelectionFilter();
                HYPipeConnect hyPipeConnect = new HYPipeConnect();
                IList<Element> selFireHydranltWeatherWill = new List<Element>();
                string tranName = "断线连接";
                int tempIndex = 0;
                tran = new Transaction(doc, tranName);
                tran.Start();
                while (true)
                {
                    SubTransaction subTran = new SubTransaction(doc);
                    try
                    {
                        // Clearing the selection here means the preselected branch below can only
                        // be taken in the first round.
                        if (tempIndex!=0)
                        {
                            uiSel.Elements.Clear();
                            selFireHydranltWeatherWill.Clear();
                            pipes.Clear();
                        }
                        tempIndex++;
                        if (!uiSel.Elements.IsEmpty)//已经选择图元
                        {
                            ElementSetIterator selIter = uiSel.Elements.ForwardIterator();
                            while (selIter.MoveNext())
                            {
                                if (selIter.Current!=null)
                                {
                                    selFireHydranltWeatherWill.Add(selIter.Current as Element);
                                }
                            }
                        }
                        else//重新框选水管
                        {
                            // The variable is replaced by the list returned from the pick, and
                            // from then on that returned list is the one cleared in later rounds.
                            selFireHydranltWeatherWill = uiSel.PickElementsByRectangle(filterPipe, "请框选所要连接的水管");
                        }
                        // Only Pipe elements are kept, so any non-pipe elements in a preselection
                        // are ignored.
                        foreach (Element selAble in selFireHydranltWeatherWill)
                        {
                            if (selAble is Pipe)
                            {
                                pipes.Add(selAble as Pipe);
                            }
                        }
                        // The sub-transaction starts after the pick, so a cancelled pick leaves
                        // nothing started to roll back.
                        subTran.Start();
                        // At least two pipes are needed. With zero or one, the round commits an
                        // empty sub-transaction and the loop asks again.
                        if (pipes != null && pipes.Count >= 2)
                        {
                            bool result = hyPipeConnect.NewSomeConnect(pipes);
                            if (result==false)
                            {
                                System.Windows.Forms.MessageBox.Show("连接失败", "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            else
                            {
                                // The model is regenerated only after a successful join. A false
                                // result just shows a message, and the sub-transaction still
                                // commits.
                                doc.Regenerate();
                            }
                        }
                        subTran.Commit();
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
                    {
                        return Result.Succeeded;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // An open sub-transaction left by an exception is rolled back, so the failed
                        // round's partial changes are thrown away.
                        if (subTran!=null)
                        {
                            TransactionStatus statusSub = TransactionStatus.Uninitialized;
                            statusSub = subTran.GetStatus();
                            if (statusSub==TransactionStatus.Started)
                            {
                                subTran.RollBack();
                            }
                            else if (statusSub==TransactionStatus.RolledBack)
                            {
                                subTran.RollBack();
                            }
                        }
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return Result.Failed;
            }
            finally
            {
                // Commits when the transaction is still started, which keeps every round committed
                // before Escape.
                if (tran != null)
                {
                    TransactionStatus status = TransactionStatus.Uninitialized;
                    status = tran.GetStatus();
                    if (status == TransactionStatus.Started)
                    {
                        tran.Commit();
                    }
                    else if (status == TransactionStatus.RolledBack)
                    {
                        tran.RollBack();
                    }
                }
            }
        }
    }
}
