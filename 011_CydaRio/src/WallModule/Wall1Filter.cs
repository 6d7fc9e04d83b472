/*
 * Selection filter that accepts an element only when its runtime type is exactly Wall and rejects
 * all references.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.WallModule
{
    public class Wall1Filter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (typeof(Wall) == elem.GetType())
            {
                return true; 
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ pos)
        {
            return false;
        }
    }
}
