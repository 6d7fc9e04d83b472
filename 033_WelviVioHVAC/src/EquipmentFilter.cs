using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Only mechanical equipment (radiators, fan coils) can be picked; picks by reference are refused.
    /// </summary>
    public class EquipmentFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is FamilyInstance && elem.Category != null
                && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipment;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
