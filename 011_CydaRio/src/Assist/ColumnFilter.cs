using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 柱子选择过滤器: architectural and structural columns.
    /// </summary>
    public class ColumnFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem.Category == null)
                return false;
            return elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns
                || elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
