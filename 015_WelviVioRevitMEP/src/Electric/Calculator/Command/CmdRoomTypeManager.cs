/*
 * Revit command that opens the room-type management dialog modally, passing an empty string to its
 * constructor. Cancel maps to Cancelled, and OK or any other result maps to Succeeded.
 */
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using WelviVio.Revit.MEP.Calculator;

namespace WelviVio.Revit.MEP.Electric.Calculator.Command
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdRoomTypeManager : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (CaculatRoomTypeManage t = new CaculatRoomTypeManage(""))
            {
                DialogResult r = t.ShowDialog();

                if (r == DialogResult.Cancel)
                    return Result.Cancelled;
                else if (r == DialogResult.OK)
                { return Result.Succeeded; }
            }
            return Result.Succeeded;
        }
    }
}
