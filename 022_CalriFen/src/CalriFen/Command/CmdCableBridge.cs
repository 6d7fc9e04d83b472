/*
 * Revit command that does its work by sending keystrokes rather than editing the model directly.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using WelviVio.Revit.Electric.Common;

namespace CalriFen.Command
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdCableBridge : global::Assist.HYCommandManual
    {
        override protected Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            // Queues the key sequence "CT" through Press.Keys, then reports success without
            // waiting for any outcome.
            Press.Keys("CT");
            return Result.Succeeded;
        }
    }
}
