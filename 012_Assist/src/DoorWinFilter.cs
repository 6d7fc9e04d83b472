using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace Assist
{
    /// <summary>
    /// 门窗过滤: lets only doors and windows be picked.
    /// </summary>
    public class DoorWinFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            // Elements without a category are rejected before the category id is read. Only family
            // instances can pass.
            if (!(elem is FamilyInstance) || elem.Category == null)
            {
                return false;
            }
            int category = elem.Category.Id.IntegerValue;
            return category == (int)BuiltInCategory.OST_Doors || category == (int)BuiltInCategory.OST_Windows;
        }

        /// <summary>
        /// No reference is ever allowed, so faces and edges cannot be picked, only whole elements.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
