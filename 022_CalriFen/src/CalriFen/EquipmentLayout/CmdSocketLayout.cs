/*
 * Starts the socket layout by passing CmdEquipmentLayout.LayoutAnyType the command data, a
 * one-entry type list holding "Any", two caption strings and EquipmentType.Socket. The boolean it
 * returns is mapped to Succeeded or Failed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using WelviVio.Revit;

using Assist;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// 插座布置
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSocketLayout : HYCommandManual
    {
        private List<string> LayoutType = new List<string>();

        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            CmdEquipmentLayout cmd = new CmdEquipmentLayout();
            // LayoutType is an instance field, so "Any" is appended again each time this method
            // runs on the same instance.
            LayoutType.Add("Any");
            bool layWindowResult = cmd.LayoutAnyType(cmdData, LayoutType, "插座布置", "插座", EquipmentType.Socket); //打开布置对话框
            if (layWindowResult)
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Failed;
            }
        }
    }
}
