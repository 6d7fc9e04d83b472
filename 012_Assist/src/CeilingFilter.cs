using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace Assist
{
    /// <summary>
    /// Lets only ceilings and floors be picked.
    /// </summary>
    public class CeilingFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is CeilingAndFloor;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
