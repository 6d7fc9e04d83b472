/*
 * Runs a repeating command that connects a fire-hydrant family instance to water pipes, one
 * pairing per round, all inside one outer transaction. Each round reads any preselected elements,
 * asks the user to pick only what is still missing, and sorts the result into a pipe list and a
 * single device. After the user chooses a hydrant type in FireHydrantTypeForm, both are handed to
 * HYPipeConnect.NewBeatchPipeEquipment inside a sub-transaction. A round that throws is reported,
 * its sub-transaction is rolled back, and the loop goes on. Pressing Escape during a pick ends the
 * command with Succeeded, and the outer finally commits every round already committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class HYPipeConnectFireHydrantBatch : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,ref string message, ElementSet elements)
        {
            Transaction tran = null;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException("commandData","is null");
                }
                UIApplication uiapp = commandData.Application;
                UIDocument uidoc = uiapp.ActiveUIDocument;
                Document doc = uidoc.Document;
                Selection uiSel = uidoc.Selection;
                ISelectionFilter filterAll = new PipeAndFireHydrantSelectionFilter();
                ISelectionFilter filterPipe = new PipeSelectionFilter();
                ISelectionFilter filterDevice = new EquipmentSelectionFilter();
                HYPipeConnect hyPipeConnect = new HYPipeConnect();
                string tranName = "水管连接消火栓";
                int tempIndex = 0;
                // The outer transaction is started once and stays open for all rounds, so the
                // whole session becomes one undo step when the finally block commits it.
                tran = new Transaction(doc,tranName);
                tran.Start();
                while (true)
                {
                    SubTransaction subTran = new SubTransaction(doc);
                    try
                    {
                        // From the second round on, the selection is cleared before it is read, so
                        // a preselection can only feed the first round.
                        if (tempIndex != 0)
                        {
                            uiSel.Elements.Clear();
                        }
                        tempIndex++;
                        IList<Pipe> pipes = new List<Pipe>();
                        FamilyInstance device = null;
                        // The first list holds the raw preselection;
                        // realSelFireHydranltWeatherWill keeps only the qualifying preselected
                        // elements and later also receives the picked ones.
                        IList<Element> selFireHydranltWeatherWill = new List<Element>();
                        IList<Element> previSelFireHydranltWeatherWill = new List<Element>();
                        IList<Element> realSelFireHydranltWeatherWill = new List<Element>();
                        if (!uiSel.Elements.IsEmpty)
                        {
                            ElementSetIterator previSelIter = uiSel.Elements.ForwardIterator();
                            while (previSelIter.MoveNext())
                            {
                                if (previSelIter.Current!=null)
                                {
                                    previSelFireHydranltWeatherWill.Add(previSelIter.Current as Element);
                                }
                            }
                        }
                        // pipeit and deviceit stay true until a preselected pipe or equipment
                        // element is seen, and together they choose which pick runs below.
                        // Example: one preselected pipe gives pipeit false and deviceit true, so
                        // only a single device is picked.
                        bool pipeit = true;
                        bool deviceit = true;
                        foreach (Element selable in previSelFireHydranltWeatherWill)
                        {
                            if (selable is Pipe)
                            {
                                realSelFireHydranltWeatherWill.Add(selable);
                                pipeit = false;//只挑一次水管
                            }
                            else if ((int)BuiltInCategory.OST_MechanicalEquipment == selable.Category.Id.IntegerValue)
                            {
                                realSelFireHydranltWeatherWill.Add(selable);
                                deviceit = false;//只挑一次设备
                            }
                        }
                        // The selection can be cleared here because the qualifying elements are
                        // already held in the list.
                        uiSel.Elements.Clear();
                        if (pipeit)//水管不存在
                        {
                            if (deviceit)//设备不存在
                            {
                                // With nothing usable preselected, one rectangle pick gathers
                                // pipes and devices together; the sorting loop below keeps every
                                // pipe and only one family instance, whatever the prompt asks for.
                                IList<Element> allSelFireHy = uiSel.PickElementsByRectangle(filterAll, "选择水管和消火栓，其中只能包括一个设备，一根水管");
                                foreach (Element allSelable in allSelFireHy)
                                {
                                    realSelFireHydranltWeatherWill.Add(allSelable);
                                }
                            }
                            else
                            {
                                // A preselected device needs only one more pipe, picked with the
                                // pipe-only filter.
                                Reference pipeReference = uiSel.PickObject(ObjectType.Element, filterPipe, "请选择一根水管");
                                realSelFireHydranltWeatherWill.Add(doc.GetElement(pipeReference));
                            }
                        }
                        else//水管存在
                        {
                            // When both a pipe and a device were preselected, no pick happens at
                            // all.
                            if (deviceit)
                            {
                                Reference deviceReference = uiSel.PickObject(ObjectType.Element, filterDevice, "请选择一个设备");
                                realSelFireHydranltWeatherWill.Add(doc.GetElement(deviceReference));
                            }
                        }
                        // Every Pipe is kept, while each FamilyInstance overwrites device, so when
                        // there are several the last one in list order wins.
                        foreach (Element realSelable in realSelFireHydranltWeatherWill)
                        {
                            if (realSelable is Pipe)//水管
                            {
                                pipes.Add(realSelable as Pipe);
                            }
                            else if (realSelable is FamilyInstance)//消火栓设备
                            {
                                device = realSelable as FamilyInstance;
                            }
                        }

                        // The sub-transaction starts only after all picks, so a cancelled pick
                        // leaves it unstarted and the finally block has nothing to undo.
                        subTran.Start();

                        // If neither a device nor a pipe was gathered (for example, an empty
                        // rectangle), nothing happens. If only one kind is present, the user is
                        // told to pick both. The connection runs only with a device and at least
                        // one pipe.
                        if (device != null || pipes.Count >= 1)
                        {
                            if (device == null || pipes.Count < 1)
                            {
                                System.Windows.Forms.MessageBox.Show("请选择一个消火栓和一根水管", "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            else
                            {
                                FireHydrantTypeForm typeForm = new FireHydrantTypeForm();
                                // Cancelling the type dialog skips the connection, but the round
                                // still commits its sub-transaction.
                                System.Windows.Forms.DialogResult dlgResult = typeForm.ShowDialog();
                                if (dlgResult == System.Windows.Forms.DialogResult.OK)
                                {
                                    string fireHdType = typeForm.fireHdType;
                                    // pipes is passed by ref, so the callee may replace the list.
                                    // A false return only shows a message, and the sub-transaction
                                    // is still committed.
                                    bool result = hyPipeConnect.NewBeatchPipeEquipment(device, ref pipes, "消火栓", fireHdType);
                                    if (result != true)
                                    {
                                        System.Windows.Forms.MessageBox.Show("连接失败", "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    }
                                }
                            }
                        }
                        uiSel.Elements.Clear();
                        // Regeneration happens before the sub-transaction commits, so this round's
                        // changes are in the model before the next round's picks.
                        doc.Regenerate();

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
                        // Always true because subTran is created at the top of each round; an open
                        // sub-transaction left by an exception is rolled back here, so the failed
                        // round's partial changes are thrown away.
                        if (subTran!=null)
                        {
                            TransactionStatus statusSub = TransactionStatus.Uninitialized;
                            statusSub = subTran.GetStatus();
                            if (statusSub== TransactionStatus.Started)
                            {
                                subTran.RollBack();
                            }
                            else if (statusSub== TransactionStatus.RolledBack)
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
                // Commits when the transaction is still started, which is the normal exit after
                // Escape, so every committed round is kept. This also happens on the Failed path
                // if the transaction had been started.
                TransactionStatus status = TransactionStatus.Uninitialized;
                status = tran.GetStatus();
                if (status== TransactionStatus.Started)
                {
                    tran.Commit();
                }
                else if (status== TransactionStatus.RolledBack)
                {
                    tran.RollBack();
                }
            }
        }
    }
}
