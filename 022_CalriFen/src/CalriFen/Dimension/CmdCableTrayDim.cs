/*
 * Configures the shared equipment-annotation command for cable trays. It sets the target category,
 * appends the tag type name, and sets the dialog caption and pick prompt on inherited fields, all
 * before delegating to the base command.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using Assist;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 电缆桥架标注
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    class CmdCableTrayDim : CmdEquipmentDim
    {
        protected override Autodesk.Revit.UI.Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_eCategory = BuiltInCategory.OST_CableTray;
            m_lstElecTagType.Add("电缆桥架标记");
            m_dlgText = "桥架标注";
            m_prompt = "请选择需要标注的桥架";

            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
