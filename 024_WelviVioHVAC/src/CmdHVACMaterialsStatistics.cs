using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 暖通材料统计: counts the HVAC and plumbing elements into a material table drawn in the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdHVACMaterialsStatistics : Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            StatisticsItems sts = new StatisticsItems(cmdData);
            return sts.HYExcute(ref message, MaterialProgramInfos._Tag_TemplateType._Tag_Revit, false);
        }
    }
}
