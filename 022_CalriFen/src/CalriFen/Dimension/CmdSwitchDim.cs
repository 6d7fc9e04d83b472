/*
 * Configures the inherited equipment-dimension command for lighting-device elements, with two tag
 * type names, a dialog title and a selection prompt, then hands control to the base command.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalriFen.Dimension
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    class CmdSwitchDim:CmdEquipmentDim
    {
        override protected Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_eCategory = BuiltInCategory.OST_LightingDevices;
            m_lstElecTagType.Add("开关标记");
            m_lstElecTagType.Add("灯具开关");
            m_dlgText = "设备标注-照明开关";
            m_prompt = "请选择需要标注的照明开关设备";

            // All fields are assigned before this call, so the base run sees this configuration.
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
