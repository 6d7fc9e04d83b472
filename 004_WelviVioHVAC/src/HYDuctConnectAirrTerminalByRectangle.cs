/*
 * Runs a repeatable Revit command that connects one duct to a group of air terminals chosen by
 * preselection or by a selection rectangle. All rounds run inside one outer transaction. Each
 * round gets its own subtransaction, started only after picking, so a failed round can be rolled
 * back without losing earlier ones. Each round sorts the chosen elements into one duct and a list
 * of terminal instances, then checks each terminal's vertical position against the duct's first
 * connector. It then asks for a connection type in a dialog and hands the work to HYDuctConnect.
 * The loop ends when a round yields neither a duct nor a terminal, or when the user cancels a
 * pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;
using System.Windows.Forms;
using System.Collections;
using WelviVio.Revit;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Manual transaction mode means the command opens and closes its own transactions, which
    /// Execute does with one outer Transaction and one SubTransaction per round.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectAirrTerminalByRectangle : IExternalCommand
    {
        #region IExternalCommand 成员

        /// <summary>
        /// Returns Succeeded both on normal exit and on user cancel; Failed comes only from an
        /// exception that escapes the round handlers, with its text copied into message.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Transaction ts = null;
            try
            {
                if (null == commandData)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }

                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document theDoc = uiDoc.Document;

                Selection sel = uiDoc.Selection;
                ISelectionFilter ductAndTerminalSelectionFilter = new DuctAndTerminalSelectionFilter();
                ISelectionFilter ductSelectionFilter = new DuctSelectionFilter();
                ISelectionFilter ductTerminalSelectionFilter = new DuctTerminalSelectionFilter();
                HYDuctConnect dc = new HYDuctConnect();

                // Round counter; it only serves to skip clearing the selection on the first round,
                // so elements the user selected before starting the command are used once.
                int currentConnect = 0;

                String transactionName = "风管连接风口";

                // The outer transaction spans every round; it is committed after the loop ends, or
                // by the finally block when the user cancels.
                ts = new Transaction(theDoc, transactionName);
                ts.Start();

                while (true)
                {
                    SubTransaction sub = new SubTransaction(theDoc);
                    try
                    {
                        if (currentConnect != 0)
                        {
                            // From the second round on the selection is cleared so leftovers from
                            // the previous round are not taken as a new preselection.
                            sel.Elements.Clear();
                        }
                        currentConnect++;


                        Duct theDuct = null;
                        List<Element> theDuctTerminalList = new List<Element>();
                        List<Element> selectElementList = new List<Element>();
                        List<Element> validElementList = new List<Element>();


                        //在选择框选之前如果先选择了一个或多个元素，则多个元素情况
                        if (!sel.Elements.IsEmpty)
                        {
                            ElementSetIterator ie = sel.Elements.ForwardIterator();
                            while (ie.MoveNext())
                            {
                                if (ie.Current != null)
                                    selectElementList.Add(ie.Current as Element);
                            }
                        }

                        //选择内全是风口或者风管
                        bool isOnlyDuct = true, isOnlyDuctTerminal = true;

                        // Each flag starts true and is cleared when a preselected element of that
                        // kind is found, so a true flag means that kind still has to be picked;
                        // elements of other categories are dropped here.
                        foreach (Element element in selectElementList)
                        {
                            if (element is Duct)
                            {
                                validElementList.Add(element);
                                isOnlyDuct = false;
                            }
                            else if (element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctTerminal)
                            {
                                validElementList.Add(element);
                                isOnlyDuctTerminal = false;
                            }
                        }
                        // Cleared once read, so the prompts below start from an empty selection.
                        sel.Elements.Clear();

                        // Neither kind preselected: one rectangle pick for both. Only terminals
                        // preselected (isOnlyDuct still true): pick a single duct. Only a duct
                        // preselected: rectangle-pick terminals. If both kinds were preselected,
                        // no prompt is shown.
                        if (isOnlyDuct && isOnlyDuctTerminal)
                        {
                            IList<Element> selectElementList2 = sel.PickElementsByRectangle(ductAndTerminalSelectionFilter, "请框选风管和风口，其中只能包括一根风管");
                            foreach (Element element in selectElementList2)
                            {
                                validElementList.Add(element);
                            }
                        }
                        else if (isOnlyDuct)
                        {
                            Reference reference1 = sel.PickObject(ObjectType.Element, ductSelectionFilter, "请选择一根风管");
                            validElementList.Add(theDoc.GetElement(reference1));
                        }
                        else if (isOnlyDuctTerminal)
                        {
                            IList<Element> selectElementList2 = sel.PickElementsByRectangle(ductTerminalSelectionFilter, "请框选风口");
                            foreach (Element element in selectElementList2)
                            {
                                validElementList.Add(element);
                            }
                        }

                        // Only the first duct is kept and the warning fires on the second duct
                        // alone, so with three ducts the first is used, one message appears and
                        // the third is ignored silently.
                        int validDuctCount = 0;
                        foreach (Element element in validElementList)
                        {
                            if (element is Duct)
                            {
                                if (validDuctCount == 0)
                                {
                                    theDuct = element as Duct;
                                }
                                else if (validDuctCount == 1)
                                {
                                    MessageBox.Show("选择了多个风管，已被过滤", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                validDuctCount++;
                            }
                            else if (element is FamilyInstance)
                            {
                                // Any FamilyInstance counts as a terminal here; the category was
                                // already tested by the preselection check or by the pick filter.
                                theDuctTerminalList.Add(element);
                            }

                        }

                        // The subtransaction starts after all picking, so a cancel during a pick
                        // never leaves it open.
                        sub.Start();

                        // An empty round ends the loop; the finally block commits the just-started
                        // subtransaction, and the outer transaction is committed after the loop.
                        if (theDuct == null && theDuctTerminalList.Count < 1)
                        {
                            break;
                        }
                        else if (theDuct == null || theDuctTerminalList.Count < 1)
                        {
                            // With only one kind present the round warns, commits nothing and
                            // prompts again.
                            MessageBox.Show("至少选择一个风管和风口", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            //连接前判断风管的位置和风口的位置,不允许立管情况下的连接
                            ConnectHelper connectHelper = new ConnectHelper();
                            // The duct's first connector is the reference point for the vertical
                            // check of every terminal.
                            Connector ductMainConnector = connectHelper.GetDuctConnector(theDuct)[0];

                            bool canConnect = true;
                            int finalRelationalPosition = 0;

                            // Stops at the first terminal whose result is not zero, so the message
                            // below describes that terminal; with results 0, 2, 1 the loop stops
                            // at the second terminal and the message about being above the duct is
                            // shown.
                            foreach (Element theTerminal in theDuctTerminalList)
                            {
                                Connector ductTerminalConnect = connectHelper.GetHYElementConnector(theTerminal);
                                finalRelationalPosition = ConnectHelper.CheckPositionBetweenElement(ductTerminalConnect, ductMainConnector);
                                if (finalRelationalPosition != 0)
                                {
                                    canConnect = false;
                                    break;
                                }
                            }

                            if (canConnect)
                            {
                                ConnectionTypeForm form = new ConnectionTypeForm();
                                // Cancelling the dialog skips the connection, but the round still
                                // commits and the loop continues.
                                form.ShowDialog();
                                if (form.DialogResult == DialogResult.OK)
                                {
                                    // theDuct is passed by ref, so the callee may replace the duct
                                    // reference; the duct type's connection-type integer and the
                                    // type chosen in the form decide how the terminals are joined.
                                    if (!dc.DuctConnectAirTerminalByRectangle(ref theDuct, theDuctTerminalList, GetDuctConnectType(theDuct), form.connectionType))
                                    {
                                        MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            else
                            {
                                if (finalRelationalPosition == 1)
                                {
                                    MessageBox.Show("不能完成连接，可能原因是，某些风口应该处于风管的下方，请重新选择", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else if (finalRelationalPosition == 2)
                                {
                                    MessageBox.Show("不能完成连接，可能原因是，某些风口应该处于风管的上方，请重新选择", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    MessageBox.Show("不能完成连接，风口必须在水平面上，请重新选择", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                // Drops the rejected selection so the next round does not reuse it
                                // as preselection.
                                sel.Elements.Clear();
                            }
                        }

                        // Manual regeneration mode leaves regeneration to the command, so the
                        // model is regenerated before the round is committed.
                        theDoc.Regenerate();
                        sub.Commit();
                    }
                    //用户取消选择不算异常
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // The inner finally commits a started subtransaction and the outer finally
                        // commits the outer transaction, so earlier rounds are kept after a
                        // cancel.
                        return Autodesk.Revit.UI.Result.Succeeded;
                    }
                    catch (System.Exception ex)
                    {
                        // Other errors roll back only this round's changes, show the message, and
                        // let the loop start a new round.
                        if (sub.GetStatus() == TransactionStatus.Started)
                        {
                            sub.RollBack();
                        }
                        MessageBox.Show(ex.Message, "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Closes a subtransaction left open by the break or the return above, or
                        // rolls back one in error state.
                        if (sub != null)
                        {
                            TransactionStatus theTS = TransactionStatus.Uninitialized;
                            theTS = sub.GetStatus();
                            if (theTS == TransactionStatus.Started)
                            {
                                sub.Commit();
                            }
                            else if (theTS == TransactionStatus.Error)
                            {
                                sub.RollBack();
                            }
                        }
                    }
                }

                ts.Commit();

            }
            //用户取消选择不算异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // Also runs after the returns above, committing a still-started outer transaction
                // so completed rounds survive a cancel; after the commit at the loop end the
                // status is no longer Started and nothing happens.
                TransactionStatus theTS = TransactionStatus.Uninitialized;
                theTS = ts.GetStatus();
                if (theTS == TransactionStatus.Started)
                {
                    ts.Commit();
                }
                else if (theTS == TransactionStatus.Error)
                {
                    ts.RollBack();
                }
            }

            return Autodesk.Revit.UI.Result.Succeeded;
            #endregion
        }

        /// <summary>
        /// 获得风管的连接方式类型
        /// </summary>
        /// <param name="duct">要连接的风管</param>
        /// <returns>0代表法兰，1代表插入</returns>
        private int GetDuctConnectType(Duct duct)
        {
            // Reads the duct type's connection-type parameter as an integer; the result goes
            // straight to DuctConnectAirTerminalByRectangle.
            return duct.DuctType.get_Parameter(BuiltInParameter.RBS_DUCT_CONNECTION_TYPE).AsInteger();
        }
    }
}
