using System.Diagnostics;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYTools;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 墙角设置: opens the corner window (chamfer distances or fillet radius) over the host's
    /// window; the window keeps its values for the next time.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWallCornerSet : IExternalCommand
    {
        public static WindowHandle _hWndRevit = null;

        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            if (_hWndRevit == null)
            {
                _hWndRevit = new WindowHandle(Process.GetCurrentProcess().MainWindowHandle);
            }
            DlgResetCorner dlg = new DlgResetCorner();
            dlg.Show(_hWndRevit);
            return Result.Succeeded;
        }
    }
}
