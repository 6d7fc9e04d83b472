/*
 * A pick filter that admits an element only when its category is electrical equipment. Elements
 * with no category are refused, and every reference is refused.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 选择过滤：only 配电箱柜 can be picked.
    /// </summary>
    public class ElectricEquipmentFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
