using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 导出并打开: exports the current view to ACS behind the export progress window, which starts
    /// ACS on the exported file when the export ends.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class DWGExportAndOpen : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ExportProgressBar progressBar = new ExportProgressBar(new DWGExportForm(commandData.Application.ActiveUIDocument.Document));
            progressBar.ShowDialog();
            return Result.Succeeded;
        }
    }
}
