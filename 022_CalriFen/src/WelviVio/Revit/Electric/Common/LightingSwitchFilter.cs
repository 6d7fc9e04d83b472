/*
 * A pick filter that admits an element only when its category is lighting devices. Elements with
 * no category are refused, and every reference is refused.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 选择过滤：only 照明开关（照明设备） can be picked.
    /// </summary>
    public class LightingSwitchFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_LightingDevices;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
