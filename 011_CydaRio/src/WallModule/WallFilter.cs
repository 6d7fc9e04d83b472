/*
 * Selection filter that accepts elements by category id only. It passes the two category ids
 * tested in AllowElement, and it rejects uncategorised elements and all references.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.WallModule
{
    //选择墙体过滤器
    public class WallFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            //检验带拾取图元是否为Wall
            if (elem.Category == null)
                return false;

            if (null == elem.Category.Id)
                return false;

            // Matching uses the raw integer ids only; the element's class is not checked.
            if (-2000011 == elem.Category.Id.IntegerValue ||
                 -2003500 == elem.Category.Id.IntegerValue)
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
