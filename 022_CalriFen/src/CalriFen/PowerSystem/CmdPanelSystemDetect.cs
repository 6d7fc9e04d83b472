/*
 * Runs the project-wide power-distribution check through a single dialog kept in the static
 * PanelSystemDetectCommand.dlgDetect. 3D views are refused. An existing dialog has its two lists
 * cleared and refilled through ShowViewName; otherwise a new dialog is built. If Iszero is then
 * set, a message is shown instead. Otherwise a new dialog is shown modelessly, so it stays open
 * after the command returns.
 */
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
    /// 电力系统检查：配电检测（项目中设备检查）
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdPanelSystemDetect : HYCommandAuto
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
            if (PanelSystemDetectCommand.dlgDetect != null)
            {
                PanelSystemDetectCommand.dlgDetect.lvwViewName.Items.Clear();
                PanelSystemDetectCommand.dlgDetect.lvwDeviceName.Items.Clear();
                PanelSystemDetectCommand.dlgDetect.ShowViewName();
                if (PanelSystemDetectCommand.dlgDetect.Iszero)
                {
                    PanelSystemDetectCommand.dlgDetect.Close();
                    MessageBox.Show("当前项目中未检测到无导线连接或无归属配电系统的用电设备！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Succeeded;
                }
            }
            else
            {
                // Iszero is read straight after construction with no call in between. On an empty
                // result the reference is dropped and the window is never shown.
                PanelSystemDetectCommand.dlgDetect = new DlgPanelSystemDetect(uiDoc);
                if (PanelSystemDetectCommand.dlgDetect.Iszero)
                {
                    PanelSystemDetectCommand.dlgDetect = null;
                    MessageBox.Show("当前项目中未检测到无导线连接或无归属配电系统的用电设备！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Succeeded;
                }
                PanelSystemDetectCommand.dlgDetect.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
            }
            return Result.Succeeded;
        }
    }
}
