/*
 * Runs the power-distribution check for the active plan view through a single dialog kept in the
 * static PanelSystemDetectCommand.dlgViewDetect. 3D views are refused. On a repeat run the
 * existing dialog is refilled here from fresh queries against the active view. On a first run a
 * new dialog is built and shown modelessly, unless its Iszero flag reports nothing to show.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using WelviVio.Revit;
using WelviVio.Revit.Electric.Common;

using Assist;

namespace CalriFen.PowerSystem
{
    /// <summary>
    ///电力系统检查：配电检测（平面视图）
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdPanelSystemDetectByActiveView : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Autodesk.Revit.DB.View view = uiDoc.Document.ActiveView;
            View3D view3D = view as View3D;
            if (view3D != null)
            {
                MessageBox.Show("配电检测功能无法在三维视图中进行，请切换到平面视图下运行命令！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Cancelled;
            }
            if (PanelSystemDetectCommand.dlgViewDetect != null)
            {
                List<ElementId> issueElementId = new List<ElementId>();
                // Both queries are limited to the active view's ID. GetAllInvalidPanel receives
                // the same list before the count is checked, so the empty test sees whatever that
                // call leaves in it.
                issueElementId = PanelSystemDetectCommand.GetAllInvalidEquipment(uiDoc.Document, view.Id);
                PanelSystemDetectCommand.GetAllInvalidPanel(issueElementId, uiDoc.Document, view.Id);
                if (issueElementId.Count == 0)
                {
                    PanelSystemDetectCommand.dlgViewDetect.Close();
                    MessageBox.Show("当前平面视图中未检测到无导线连接或无归属配电系统的用电设备！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Succeeded;
                }
                // The title shows the current view's name, because the reused dialog may have been
                // filled for another view before.
                PanelSystemDetectCommand.dlgViewDetect.Text = "配电检测—" + uiDoc.Document.ActiveView.ViewName;
                PanelSystemDetectCommand.dlgViewDetect.lvwDeviceName.Items.Clear();
                foreach (ElementId eId in issueElementId)
                {
                    ListViewItem item = new ListViewItem();
                    Element ele = uiDoc.Document.GetElementById(eId);
                    // Each ID is treated as a family instance. Its label is the family name, a
                    // colon and the instance name, and the element itself is stored in Tag.
                    FamilyInstance eInstance = ele as FamilyInstance;
                    item.Text = eInstance.Symbol.Family.Name + ":" + eInstance.Name;
                    item.Tag = ele;
                    item.ImageKey = PanelSystemDetectCommand.GetImageByType(ele);
                    PanelSystemDetectCommand.dlgViewDetect.lvwDeviceName.Items.Add(item);
                }
            }
            else
            {
                PanelSystemDetectCommand.dlgViewDetect = new DlgPanelSystemDetectByActiveView(uiDoc);
                // As on a repeat run, an empty result means no dialog, but here the new dialog is
                // discarded before it is ever shown.
                if (PanelSystemDetectCommand.dlgViewDetect.Iszero)
                {
                    PanelSystemDetectCommand.dlgViewDetect = null;
                    MessageBox.Show("当前平面视图中未检测到无导线连接或无归属配电系统的用电设备！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Succeeded;
                }
                PanelSystemDetectCommand.dlgViewDetect.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
            }
            return Result.Succeeded;
        }
    }
}
