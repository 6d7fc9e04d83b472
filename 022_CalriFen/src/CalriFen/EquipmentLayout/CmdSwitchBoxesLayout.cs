/*
 * Switchboard layout command: HYExcute delegates to CmdEquipmentLayout.LayoutAnyType with the
 * SwitchBoxes equipment type, a dialog title and an equipment name. It then maps the boolean
 * result to Succeeded or Failed for Revit.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// 配电柜布置命令的实现
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSwitchBoxesLayout : global::Assist.HYCommandManual
    {
        /// <summary>
        /// Passed to LayoutAnyType as is; it starts empty and nothing in this class adds to it.
        /// </summary>
        List<string> LayoutType = new List<string>();

        /// <summary>
        /// 类机执行函数
        /// </summary>
        /// <param name="cmdData">Revit系统传入的命令数据参数</param>
        /// <param name="message">用于返回错误信息的字符串</param>
        /// <param name="elements">用于返回错误图元</param>
        /// <returns>命令运行情况</returns>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            CmdEquipmentLayout cll = new CmdEquipmentLayout();
            bool b = cll.LayoutAnyType(cmdData, this.LayoutType, "配电柜布置", "配电柜", EquipmentType.SwitchBoxes);
            if (b == true)
            {
                return Result.Succeeded;
            }
            else
            { 
               return  Result.Failed;
            }

        }

    }
}
