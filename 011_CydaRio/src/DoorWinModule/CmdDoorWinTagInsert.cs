using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// 门窗编号: opens the door and window tag window.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CmdDoorWinTagInsert : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (DlgDoorWinTagInsert dlg = new DlgDoorWinTagInsert(cmdData.Application))
            {
                dlg.ShowDialog();
            }
            return Result.Succeeded;
        }
    }
}
