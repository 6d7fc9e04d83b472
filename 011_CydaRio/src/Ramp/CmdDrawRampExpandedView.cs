using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 坡道展开图: the section of a picked pair of ramps, unfolded and placed in the plan at the picked points (RampManager.DrawExpandedView).
    /// </summary>
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdDrawRampExpandedView : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (DrawExpandedViewForm._hWndRevit == null)
            {
                DrawExpandedViewForm._hWndRevit = new HYTools.WindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
            }
            RampManager manager = new RampManager(commandData);
            manager.DrawExpandedView();
            return Result.Succeeded;
        }
    }
}
