/*
 * Selection filter for Revit picks that accepts only Floor elements and refuses every reference,
 * such as a face or edge.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 楼板过滤器: only floors can be picked.
    /// </summary>
    public class FloorFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Floor;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // Returning false for every reference means a face or edge pick made with this filter
            // accepts nothing.
            return false;
        }
    }
}
