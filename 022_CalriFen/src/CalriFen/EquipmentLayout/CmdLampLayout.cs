using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using Assist;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// 灯具布置：the lamp dialog offers its layouts by the lamp's mounting subject (free, arc,
    /// rectangle and drag line for ceiling and unmounted lamps).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLampLayout : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            bool layWindowResult = new CmdEquipmentLayout().LayoutAnyType(cmdData, new List<string>(), "灯具布置", "灯具", EquipmentType.Lamp); //打开布置对话框
            return layWindowResult ? Result.Succeeded : Result.Failed;
        }
    }
}
