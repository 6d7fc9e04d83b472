using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Temp
{
    /// <summary>
    /// 风管水力计算: the duct tables are put in the user's data folder, the user picks the far
    /// end of a branch's first duct, the branch is searched and shown in the main window.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdDuctSystemCheck : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HYDataAccess.DataFolder = LIB.Product.UserDataLocation;
            Directory.CreateDirectory(HYDataAccess.DataFolder);
            HYDataAccess.Init();
            // The calculation options are kept in the user's config file, which the document reads.
            LIB.Product.CreateUserConfigFile();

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
