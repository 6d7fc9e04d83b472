/*
 * Revit external command that hands the whole job to DoorWindowDetailedStatementDesigner and
 * returns its result and message. With manual transaction mode, Revit opens no transaction for it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.Designer;

namespace TableTools.Command
{
    /// <summary>
    /// 门窗详表：门窗各类型按楼层统计，绘制到门窗详表绘图视图中或导出到Excel
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdDoorWindowDetailedStatement : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            return new DoorWindowDetailedStatementDesigner(cmdData).Execute(ref message);
        }
    }
}
