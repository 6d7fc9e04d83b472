using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// 房间参数: shows the window of room uses and their design parameters and schedules.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdShowInfo : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmShowInfo form = new FrmShowInfo();
            form.ShowDialog();
            return Result.Succeeded;
        }
    }
}
