/*
 * A selection filter that accepts only Space elements. AllowReference always returns false, so no
 * face or edge can be picked.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;

namespace Assist
{
    /// <summary>
    /// 空间选择过滤：only spaces can be picked.
    /// </summary>
    public class SpaceFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Space;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
