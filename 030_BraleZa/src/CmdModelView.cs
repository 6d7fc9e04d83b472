using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace BraleZa
{
    /// <summary>
    /// 模型浏览器: opens DlgModelView beside the host through 025's ShowDlgApp, whose idling
    /// handler carries out the visibility requests of its trees.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdModelView : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            SolsaTo.ShowDlgApp.ThisApp.ShowDlgModelView(commandData.Application);
            return Result.Succeeded;
        }
    }
}
