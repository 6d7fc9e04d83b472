/*
 * Selection filter for the wall region pick: it admits an element only when its category Id equals
 * the walls category or the literal id written beside it, and it rejects every reference, so only
 * whole elements can be picked.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// 墙体过滤器
    /// </summary>
    public class WallFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (null == elem.Category)
            {
                return false;
            }

            if (null == elem.Category.Id)
            {
                return false;
            }

            if ((int)BuiltInCategory.OST_Walls == elem.Category.Id.IntegerValue ||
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
