/*
 * Revit external command that builds a StatisticsItems from the command data and hands back
 * whatever result its HYExcute returns.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using DataDefine = TableTools.DataDefine.MaterialProgramInfos._Tag_TemplateType;

namespace CalriFen.MaterialStatistics
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    public class CmdMaterialsStatistics : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            StatisticsItems sts = new StatisticsItems(cmdData);
            // The returned Result, including Failed or Cancelled, passes back to Revit unchanged.
            return sts.HYExcute(ref message, DataDefine.NoExcelTempFile, false);
        }


    }
}
