/*
 * Revit command that shows the room-tag creation dialog modally and maps its result to a Revit
 * result. Cancel maps to Cancelled, and every other result maps to Succeeded. The using block
 * disposes the dialog after it closes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;

using WelviVio.Revit.MEP.Calculator;
using System.Windows.Forms;

namespace WelviVio.Revit.MEP.Electric.Calculator.Command
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdCreateRoomTag : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (WelviVio.Revit.MEP.Calculator.DlgCreateRoomTag t = new WelviVio.Revit.MEP.Calculator.DlgCreateRoomTag(cmdData))
            {
                DialogResult r = t.ShowDialog();
                if (r == DialogResult.Cancel)
                    return Result.Cancelled;
                else if (r == DialogResult.OK) { return Result.Succeeded; }
            }
            // Results other than OK or Cancel, such as Abort, also end here as Succeeded.
            return Result.Succeeded;
        }
    }
}
