using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 轴线和墙体选择过滤器: grids and walls.
    /// </summary>
    public class AxisAndWallFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Grid || elem is Wall;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
