/*
 * Configures the shared tagging loop for electrical fixtures: the category chooses the socket pick
 * filter and fixture tag lookup, two tag type names are offered to the dialog, and the dialog text
 * and pick prompt are set before the base command runs.
 */
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using Assist;
using CalriFen;
using CalriFen.Dimension;
using WelviVio.Revit.Electric.Common;

namespace CalriFen.Dimension
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    class CmdFixturesSwitchDim : CmdEquipmentDim
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_eCategory = BuiltInCategory.OST_ElectricalFixtures;
            m_lstElecTagType.Add("开关标记");
            m_lstElecTagType.Add("电气装置开关"); 
            m_dlgText = "设备标注-动力开关";
            m_prompt = "请选择需要标注的动力开关设备";
            // Fields must be set before this call because the base command checks the type list
            // first and builds its dialog and filter from them.
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
