using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 主窗口：the host program's main window, owner of the modeless windows (none when the host
    /// shows no window).
    /// </summary>
    public static class WindowHelper
    {
        public static IWin32Window HWndRevit
        {
            get
            {
                IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
                return handle == IntPtr.Zero ? null : new NativeWindowHandle(handle);
            }
        }

        /// <summary>
        /// Gives the focus back to the host's main window, so that picking goes on there.
        /// </summary>
        public static void SendMessageToWndRevit()
        {
            Control window = HWndRevit == null ? null : Control.FromHandle(HWndRevit.Handle);
            if (window != null)
            {
                window.Focus();
            }
        }

        private class NativeWindowHandle : IWin32Window
        {
            public NativeWindowHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
