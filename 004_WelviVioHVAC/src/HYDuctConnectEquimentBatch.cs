/*
 * Runs a repeatable Revit command that connects one piece of equipment to a batch of ducts through
 * HYDuctConnect.NewBeatchDuctEquipment. All rounds share one outer transaction. Each round gets a
 * subtransaction started only after picking, so a failing round can be rolled back alone. Each
 * round takes preselected ducts and equipment, prompts for whichever kind is still missing, keeps
 * every duct and a single family instance, and tries the connection. The loop has no break, so it
 * ends through the cancel handler's return, after which the outer finally block commits the work
 * of all rounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;
using System.Windows.Forms;
namespace WelviVio.HVAC
{
    /// <summary>
    /// 批量连接设备和风管
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectEquimentBatch : IExternalCommand
    {
        #region IExternalCommand 成员

        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            //创建事务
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
                ISelectionFilter ductAndEquipmentSelectionFilter = new DuctAndEquipmentSelectionFilter();
                ISelectionFilter ductSelectionFilter = new DuctSelectionFilter();
                ISelectionFilter equipmentSelectionFilter = new EquipmentSelectionFilter();
                HYDuctConnect dcEB = new HYDuctConnect();

                String transactionName = "风管连接设备";

                // Round counter used only so the first round keeps the user's preselection instead
                // of clearing it.
                int currentConnect = 0;
                //创建事务
                ts = new Transaction(theDoc, transactionName);
                // The outer transaction is never committed inside the try; the outer finally block
                // commits it once the command returns.
                ts.Start();

                while (true)
                {
                    //创建子事务
                    //此事务用于一次循环的重置
                    SubTransaction sub = new SubTransaction(theDoc);
                    try
                    {
                        if (currentConnect != 0)
                        {
                            // Later rounds start from an empty selection so the previous round's
                            // elements are not reused.
                            sel.Elements.Clear();
                        }
                        currentConnect++;

                        List<Duct> theDuctList = new List<Duct>();
                        FamilyInstance theEquiment = null;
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

                        //选择内全是风机的话使用过滤，只选择风管
                        bool isOnlyDuct = true, isOnlyEquipment = true;

                        // A flag is cleared once a preselected element of its kind turns up, so
                        // true means that kind must still be picked; the category id test decides
                        // which elements count as equipment, and anything else is dropped.
                        foreach (Element element in selectElementList)
                        {
                            if (element is Duct)
                            {
                                validElementList.Add(element);
                                isOnlyDuct = false;
                            }
                            else if (-2001140 == element.Category.Id.IntegerValue)//是机械设备
                            {
                                validElementList.Add(element);
                                isOnlyEquipment = false;
                            }
                        }
                        sel.Elements.Clear();

                        // Nothing preselected: rectangle-pick ducts and equipment together. Only
                        // equipment preselected: rectangle-pick ducts. Only ducts preselected:
                        // pick a single piece of equipment. Both preselected: no prompt.
                        if (isOnlyDuct && isOnlyEquipment)
                        {
                            IList<Element> selectElementList2 = sel.PickElementsByRectangle(ductAndEquipmentSelectionFilter, "请框选风管和风机");
                            foreach (Element element in selectElementList2)
                            {
                                validElementList.Add(element);
                            }
                        }
                        else if (isOnlyDuct)
                        {
                            IList<Element> selectElementList2 = sel.PickElementsByRectangle(ductSelectionFilter, "请框选风管");
                            foreach (Element element in selectElementList2)
                            {
                                validElementList.Add(element);
                            }
                        }
                        else if (isOnlyEquipment)
                        {
                            Reference reference1 = sel.PickObject(ObjectType.Element, equipmentSelectionFilter, "请选择一个风机");
                            validElementList.Add(theDoc.GetElement(reference1));
                        }

                        // Every duct is collected, but theEquiment is overwritten by each family
                        // instance, so with two units in the rectangle the later one in list order
                        // is used.
                        foreach (Element element in validElementList)
                        {
                            if (element is Duct)
                            {
                                theDuctList.Add(element as Duct);
                            }
                            else if (element is FamilyInstance)
                            {
                                theEquiment = element as FamilyInstance;
                            }
                        }

                        // Started after picking, so a cancel during a pick never leaves this
                        // subtransaction open.
                        sub.Start();

                        // An empty round shows nothing and simply prompts again; only a round with
                        // one kind missing gets the warning.
                        if (theEquiment != null || theDuctList.Count >= 1)
                        {
                            if (theEquiment == null || theDuctList.Count < 1)
                            {
                                MessageBox.Show("至少选择一个设备和风管", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (!dcEB.NewBeatchDuctEquipment(theEquiment, theDuctList))
                            {
                                MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                        // Clears the selection so the next round's preselection test starts empty.
                        sel.Elements.Clear();
                        // Manual regeneration mode leaves regeneration to the command, so it
                        // happens before the subtransaction commit.
                        theDoc.Regenerate();

                        sub.Commit();
                    }
                    //用户取消选择不算异常
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // Cancel returns success; the inner finally closes a started
                        // subtransaction and the outer finally commits the outer transaction,
                        // keeping every earlier round.
                        return Autodesk.Revit.UI.Result.Succeeded;
                    }
                    catch (System.Exception ex)
                    {
                        // Other errors undo only this round, show the message, and let the loop go
                        // on.
                        if (sub.GetStatus() == TransactionStatus.Started)
                        {
                            sub.RollBack();
                        }
                        MessageBox.Show(ex.Message, "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Commits a subtransaction still open after the return above, or rolls
                        // back one in error state.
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

            }
            //用户取消选择不算异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // Reached by errors outside a round's own handlers, for example during setup
                // before the loop.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // This is where the outer transaction is committed after a cancel, since the loop
                // itself never commits it.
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

            #endregion
        }
    }

}
