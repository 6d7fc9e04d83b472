using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 主窗口：the host program's main window, the owner of the commands' modeless dialogs, and
    /// giving it the focus back so that picking goes on there.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// The host's main window; none (null) when the host shows no window.
        /// </summary>
        public static IWin32Window HWndRevit
        {
            get
            {
                IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
                return handle == IntPtr.Zero ? null : Control.FromHandle(handle);
            }
        }

        public static void SendMessageToWndRevit()
        {
            Control window = HWndRevit as Control;
            if (window != null)
            {
                window.Focus();
            }
        }
    }
}
