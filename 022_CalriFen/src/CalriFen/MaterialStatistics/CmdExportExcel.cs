/*
 * Runs the material statistics workflow in automatic Excel export mode by building a
 * StatisticsItems from the command data and returning the result of its run with the auto-export
 * template tag.
 */
#pragma warning disable 1591

namespace CalriFen.MaterialStatistics
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.Attributes;

    using Assist;
    using TableTools.DataDefine;

    /// <summary>
    /// 自动导出Excel  
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdExportExcel : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            StatisticsItems item = new StatisticsItems(cmdData);
            // The true flag and the auto-export tag are passed straight through, so this command's
            // behaviour is whatever StatisticsItems.HYExcute does for that template type.
            return item.HYExcute(ref message, MaterialProgramInfos._Tag_TemplateType.AutoExport, true);
        }
    }
}
