/*
 * Connects ducts in batches: each round gathers a set of ducts and, if there are at least two,
 * passes them all to one batch-fitting call. The first round uses the selection that already
 * existed when the command started, or a rectangle pick if that selection is empty. Every later
 * round clears the selection and so always asks for a rectangle. All rounds share one outer
 * transaction, and each round's edits go into a sub-transaction inside it, so a failing round is
 * rolled back alone while earlier rounds stay. Cancelling a pick ends the command, and the outer
 * finally commits every round as one undo step.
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
    #region 实现功能:连接多风管-批量连接
    /// <summary>
    /// 实现功能:连接多风管-批量连接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYConnectBatch : IExternalCommand
    {
        /// <summary>
        /// 实现功能:连接多风管-批量连接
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
                IList<Duct> ducts = new List<Duct>();
                ISelectionFilter ductFilter = new DuctSelectionFilter();
                HYDuctConnect hy1 = new HYDuctConnect();

                IList<Element> eles = new List<Element>();
                string transactionName = "批量连接";
                // Counts rounds; zero marks the first round, which keeps the existing selection
                // instead of clearing it.
                int temp = 0;
                // A single outer transaction spans the whole loop and is committed only in the
                // outer finally block.
                trans = new Transaction(doc, transactionName);
                trans.Start();
                while (true)
                {
                    SubTransaction subTrans = new SubTransaction(doc);
                    try
                    {
                        if (0 != temp)
                        {
                            ((ElementSet)sel.Elements).Clear();
                            eles.Clear();
                            ducts.Clear();
                        }
                        temp++;
                        // A non-empty selection is read directly and no rectangle is shown; after
                        // the first round the selection has just been cleared, so this branch
                        // applies only to the first round.
                        if (!sel.Elements.IsEmpty)
                        {
                            ElementSetIterator it = sel.Elements.ForwardIterator();
                            while (it.MoveNext())
                            {
                                if (null != it.Current)
                                {
                                    eles.Add(it.Current as Element);
                                }
                            }
                        }
                        else
                        {
                            // Cancelling here throws OperationCanceledException, which the inner
                            // catch turns into Succeeded.
                            eles = sel.PickElementsByRectangle(ductFilter, "请框选所要连接的风管");
                        }

                        foreach (Element ele in eles)
                        {
                            // Non-duct elements are dropped. This matters for an existing
                            // selection, which does not pass through the duct filter.
                            if ((ele as Duct) != null)
                            {
                                ducts.Add(ele as Duct);
                            }
                        }
                        // Started only after picking, so a cancelled pick leaves the
                        // sub-transaction unstarted with nothing to roll back.
                        subTrans.Start();

                        // Fewer than two ducts does nothing: the empty sub-transaction is
                        // committed and the next round begins.
                        if (ducts != null && ducts.Count >= 2)
                        {
                            bool isConect = hy1.NewBeatchFitting(ducts);
                            if (!isConect)
                            {
                                MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                doc.Regenerate();
                            }
                        }
                        subTrans.Commit();
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // Returning from inside the loop still runs both finally blocks, so the
                        // outer transaction is committed with every round that succeeded earlier.
                        return Result.Succeeded;
                    }
                    catch (Exception ex)
                    {
                        // Any other error is shown and the loop goes on with a new round instead
                        // of ending the command.
                        MessageBox.Show(ex.Message, "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        if (null != subTrans)
                        {
                            TransactionStatus status = new TransactionStatus();
                            status = subTrans.GetStatus();
                            // A sub-transaction left Started by an exception is rolled back, so its
                            // partial changes do not become part of the batch.
                            if (status == TransactionStatus.Started)
                            {
                                // A sub-transaction left Started by an exception is rolled back,
                                // so its partial changes do not become part of the batch.
                                subTrans.RollBack();
                            }
                            else if (status == TransactionStatus.Error)
                            {
                                subTrans.RollBack();
                            }
                        }
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Failed;
            }
            finally
            {
                // Reached on every exit of the command. A Started outer transaction is committed,
                // and this keeps all sub-transactions committed before it.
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
