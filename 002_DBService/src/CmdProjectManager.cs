using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DBService
{
    /// <summary>
    /// 项目管理: shows the project-manager window, one window however often it is started.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdProjectManager : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            DlgPM.GetInstance().Show();
            return Result.Succeeded;
        }
    }
}
