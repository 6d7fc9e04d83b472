using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 编辑坡道: a pair of grouped ramps picked, changed in the ramp window and made anew (RampManager.Edit).
    /// </summary>
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdEditRamp : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            RampManager manager = new RampManager(commandData);
            // Nothing made (cancelled, or refused with a message): the host rolls back what was done.
            return manager.Edit() ? Result.Succeeded : Result.Cancelled;
        }
    }
}
