using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 创建坡道: the ramp along the picked model or detail lines, set in the ramp window (RampManager.Create).
    /// </summary>
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdCreateRamp : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            RampManager manager = new RampManager(commandData);
            // Nothing made (cancelled, or refused with a message): the host rolls back what was done.
            return manager.Create() ? Result.Succeeded : Result.Cancelled;
        }
    }
}
