using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// Lets the user pick only opening tags: family instances of the wall or floor tag type.
    /// </summary>
    public class OpeningTagFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            FamilyInstance tag = e as FamilyInstance;
            return tag != null && (tag.Symbol.Name == DbOpeningBase.WallTagName || tag.Symbol.Name == DbOpeningBase.FloorTagName);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }
}
