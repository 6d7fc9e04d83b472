using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.HCLoad.Import;

namespace WelviVio.HCLoad
{
    /// <summary>
    /// 导入负荷计算结果: shows the import window; its update reads the load calculation's file into
    /// the spaces' parameters and annotates the spaces.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdHcLoadImport : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ImportForm form = new ImportForm(commandData.Application, false);
            return form.ShowDialog() == DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }

    /// <summary>
    /// 标注计算结果: shows the import window in its annotate mode; its update writes the checked
    /// results of each space into a text note beside it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdHcLoadAnnotate : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ImportForm form = new ImportForm(commandData.Application, true);
            return form.ShowDialog() == DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}
