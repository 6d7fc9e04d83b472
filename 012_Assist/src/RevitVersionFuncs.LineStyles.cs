using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// 线样式: the line styles a curve can take, the graphics styles of the subcategories of the
        /// lines category.
        /// </summary>
        public static ElementArray LineStyles(Document doc, CurveElement curve)
        {
            ElementArray styles = new ElementArray();
            foreach (GraphicsStyle style in new FilteredElementCollector(doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>())
            {
                Category parent = style.GraphicsStyleCategory?.Parent;
                if (parent != null && parent.Id.IntegerValue == (int)BuiltInCategory.OST_Lines)
                {
                    styles.Append(style);
                }
            }
            return styles;
        }
    }
}
