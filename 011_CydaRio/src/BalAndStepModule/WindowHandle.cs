/*
 * Wraps a native window handle so Windows Forms code can take it as an IWin32Window owner; the
 * handle is fixed at construction and is only read back through Handle.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;

using System.Windows.Forms;

namespace CydaRio.BalAndStepModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class WindowHandle : IWin32Window
    {
        private readonly IntPtr _hwnd;

        public WindowHandle(IntPtr h)
        {
            _hwnd = h;
        }
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
