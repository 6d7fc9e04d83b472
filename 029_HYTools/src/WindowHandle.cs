/*
 * Wraps a raw window handle as an IWin32Window; AutoSaveApp keeps Revit's main window in one.
 */
using System;
using System.Windows.Forms;

namespace HYTools
{
    public class WindowHandle : IWin32Window
    {
        IntPtr _hwnd;

        public WindowHandle(IntPtr h)
        {
            _hwnd = h;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }
}
