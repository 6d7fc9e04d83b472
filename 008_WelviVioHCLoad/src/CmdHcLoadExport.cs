using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.HCLoad.Export;

namespace WelviVio.HCLoad
{
    /// <summary>
    /// 导出负荷计算数据: shows the export window over the active document's levels and spaces; its
    /// export writes the hcXML file.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdHcLoadExport : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HcDataManager dataManager = new HcDataManager(commandData.Application.ActiveUIDocument.Document);
            ExportForm form = new ExportForm(dataManager);
            return form.ShowDialog() == DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}
