/*
 * A pick filter that admits elements by their .NET type, Wire, rather than by category, and
 * refuses every reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit
{
    /// <summary>
    /// 导线选择过滤：only wires can be picked.
    /// </summary>
    public class WireFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Wire;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
