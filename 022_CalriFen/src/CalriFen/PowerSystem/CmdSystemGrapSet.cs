/*
 * Adds a native window wrapper that hides the horizontal scroll bar of the window whose messages
 * it receives, and a Revit command that opens the system graph settings dialog modally. On OK the
 * command shows a confirmation box and succeeds, on Cancel it returns Cancelled.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using WelviVio.Revit;
using Assist;
using System.Runtime.InteropServices;
namespace CalriFen.PowerSystem
{
    public class SubWindow : NativeWindow
    {
        // Consts
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;

        [DllImport("user32.dll", EntryPoint = "ShowScrollBar")]
        public static extern int ShowScrollBar(IntPtr hWnd, int iBar, int bShow);

        /// <summary>
        /// The scroll bar is hidden again on every message before base handling, so it stays hidden
        /// even if the window shows it later.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //隐藏水平滚动条
            ShowScrollBar(m.HWnd, SB_HORZ, 0);
            //调用此方法窗口类才能接受消息
            base.WndProc(ref m);
        }
    }
    [RegenerationAttribute(RegenerationOption.Manual)]
    [TransactionAttribute(TransactionMode.Manual)]
    public class CmdSystemGrapSet : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (CSystemGraphSetDlg dlg = new CSystemGraphSetDlg())
            {
                DialogResult rst = dlg.ShowDialog();
                if (rst == DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }
                else if (rst == DialogResult.OK)
                {
                    MessageBox.Show("设置成功！", "鸿业提示");
                    return Result.Succeeded;
                }
            }
            // Reached for any dialog result other than OK or Cancel, which is still reported as
            // success without a message.
            return Result.Succeeded;
        }

    }
}
