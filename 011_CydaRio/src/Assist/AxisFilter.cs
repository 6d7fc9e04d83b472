using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 轴线选择过滤器: grids and multi-segment grids.
    /// </summary>
    public class AxisFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Grid || elem is MultiSegmentGrid;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
