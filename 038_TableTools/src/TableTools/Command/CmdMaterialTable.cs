using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;
using TableTools.Forms;

namespace TableTools.Command
{
    /// <summary>
    /// 材料表：在材料表方案窗口中选方案（可增、改、删），按方案的表头把统计数据绘制到材料表绘图视图中
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdMaterialTable : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (TestMaterialInterfaceForm form = new TestMaterialInterfaceForm(cmdData, MaterialProgramInfos._Tag_TemplateType._Tag_Revit))
            {
                form.ShowDialog();
                if (form.TheTableInfos == null)
                {
                    return Result.Cancelled;
                }
                return TableInterface.DrawMaterialTable(cmdData, form.ProgramName(), form.ProgramId(), form.TheTableInfos, ref message);
            }
        }
    }
}
