/*
 * Socket tagging command: HYExcute sets the electrical-fixture category, the tag type name, the
 * dialog title and the selection prompt on inherited fields. It then hands off to the base
 * equipment-tagging routine, so these fields must be set before the base call.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 插座标注命令类
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    class CmdSocketDim : CmdEquipmentDim
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_eCategory = BuiltInCategory.OST_ElectricalFixtures;

            m_lstElecTagType.Add("插座标记");

            m_dlgText = "设备标注-插座";
            m_prompt = "请选择需要标注的插座设备";
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
