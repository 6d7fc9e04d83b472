using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 元素过滤: the document's elements of a class and category.
    /// </summary>
    public partial class HYElementFilter
    {
        public static IList<Element> GetElementByCategory(Document doc, Type type, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(type).OfCategory(category).ToElements();
        }

        /// <summary>
        /// The document's elements of the category, instances and types alike.
        /// </summary>
        public static IList<Element> GetElementByCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfCategory(category).ToElements();
        }
    }
}
