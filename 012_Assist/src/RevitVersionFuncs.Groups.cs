using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// 创建组: groups the elements of the set.
        /// </summary>
        public static Group NewGroup(Document doc, ElementSet elements)
        {
            List<ElementId> ids = new List<ElementId>();
            foreach (Element element in elements)
            {
                ids.Add(element.Id);
            }
            return doc.Create.NewGroup(ids);
        }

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
