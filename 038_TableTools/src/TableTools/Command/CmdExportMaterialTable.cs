using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;
using TableTools.Forms;

namespace TableTools.Command
{
    /// <summary>
    /// 导出材料表：在材料表方案窗口中选Excel方案，按方案的表头把统计数据导出到Excel
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdExportMaterialTable : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (TestMaterialInterfaceForm form = new TestMaterialInterfaceForm(cmdData, MaterialProgramInfos._Tag_TemplateType.TT_EXCEL))
            {
                form.ShowDialog();
                if (form.TheTableInfos == null)
                {
                    return Result.Cancelled;
                }
                return TableInterface.ExportMaterialTable(cmdData, form.ProgramName(), form.ProgramId(), form.TheTableInfos, ref message);
            }
        }
    }
}
