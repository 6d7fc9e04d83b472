/*
 * Command that shows the wire-parameter form without blocking Revit, then keeps asking
 * EquipmentConnect to draw wires from the user's picks. Each attempt runs in its own transaction.
 * The loop ends when the form reports it is closed, or when picking fails while
 * EquipmentConnect.isFirstEquipment is set.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;

using Assist;
using CalriFen.EquipmentPlace;
using WelviVio.Revit.Electric.Common;
using WelviVio.Revit.MEP.Public;
namespace WelviVio.Revit.MEP.Command
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ConnectWire : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Document doc = uiDoc.ActiveView.Document;
            // 获取自定义参数
            WireParamForm form = null;
            // The form stays open for the whole loop, so its current settings are read by each
            // CreateWireBySelection call.
            using (form = new WireParamForm(doc, EnumFormMode.Non_mode))
            {
                form.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
                // 取消则退出
                if (form.ResultDlg == Result.Failed)
                {
                    return Result.Cancelled;
                }

                while (true)
                {
                    // A new transaction per pass, committed on every branch, makes each created
                    // wire a separate undo step.
                    using (Transaction ts = new Transaction(doc, "hy"))
                    {
                        ts.Start();
                        try
                        {
                            if (form.isClose)
                            {
                                ts.Commit();
                                break;
                            }
                            EquipmentConnect.CreateWireBySelection(uiDoc, form);
                            ts.Commit();
                        }
                        catch (Exception)
                        {
                            // 用户按下Esc，退出循环
                            if (EquipmentConnect.isFirstEquipment)
                            {
                                form.Close();
                                ts.Commit();
                                break;
                            }
                            if (form.isClose)
                            {
                                ts.Commit();
                                break;
                            }
                            ts.Commit();
                        }
                    }
                }
            }
            // Succeeded is returned on every normal exit, even when no wire was created.
            return Result.Succeeded;
        }
    }
}
