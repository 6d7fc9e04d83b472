using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Public
{
    /// <summary>
    /// 启动设置: opens the start-up settings window (product and licence type).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdStartUpSet : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            new StartUpSetForm().ShowDialog();
            return Result.Succeeded;
        }
    }
}
