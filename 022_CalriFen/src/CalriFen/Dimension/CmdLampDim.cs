/*
 * Lighting-fixture version of the equipment tagging command. It sets the category, the tag type
 * name, the dialog caption and the selection prompt, then passes control to the base command's
 * HYExcute.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.Attributes;

namespace CalriFen.Dimension
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLampDim : CmdEquipmentDim
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_eCategory = BuiltInCategory.OST_LightingFixtures;
            m_lstElecTagType.Add("灯具标记");
            m_dlgText = "设备标注-灯具";
            m_prompt = "请选择需要标注的灯具设备";
            return base.HYExcute(cmdData, ref message, elements);
        }

    }
}
