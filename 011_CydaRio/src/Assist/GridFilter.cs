using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 单段轴线选择过滤器: grids only.
    /// </summary>
    public class GridFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Grid;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
