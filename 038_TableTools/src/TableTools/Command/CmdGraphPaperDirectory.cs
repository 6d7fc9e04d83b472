/*
 * Revit external command that hands its command data to GraphPaperDirectoryDesigner and returns
 * whatever result that designer's Execute gives, passing the message reference through.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.Designer;

namespace TableTools.Command
{
    /// <summary>
    /// 图纸目录：选图纸与表头，绘制到图纸目录绘图视图中或导出到Excel
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdGraphPaperDirectory : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            return new GraphPaperDirectoryDesigner(cmdData).Execute(ref message);
        }
    }
}
