/*
 * Command entry whose only work is to construct a DoorWinSchedule from the command data. The new
 * object is not kept after construction.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using MessageBox = System.Windows.Forms.MessageBox;
using DialogResult = System.Windows.Forms.DialogResult;
using View = Autodesk.Revit.DB.View;
using Assist;


namespace CydaRio.DoorWinModule
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CmdDoorWinSchedule : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIApplication revit = cmdData.Application;
            UIDocument document = revit.ActiveUIDocument;
            CydaRio.DoorWinModule.DoorWinSchedule doorWinScheduleWin = new CydaRio.DoorWinModule.DoorWinSchedule(cmdData);
            // Succeeded is returned whatever the construction did, unless it throws.
            return Result.Succeeded;
        }
    }
}
