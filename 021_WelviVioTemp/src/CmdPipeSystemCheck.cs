using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Temp
{
    /// <summary>
    /// 水管水力计算: the pipe tables are put in the user's data folder, the user picks the far
    /// end of a branch's first pipe, the branch is searched and shown in the main window.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdPipeSystemCheck : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HYDataAccess.DataFolder = LIB.Product.UserDataLocation;
            Directory.CreateDirectory(HYDataAccess.DataFolder);
            HYDataAccess.Init();

            Helper helper = new Helper { CommandData = commandData };
            if (!helper.SearchBranch())
            {
                return Result.Cancelled;
            }
            helper.ShowMainForm();
            return Result.Succeeded;
        }
    }
}
