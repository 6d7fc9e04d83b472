using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class ElementFiltering
    {
        /// <summary>
        /// The document's elements of the class in the category.
        /// </summary>
        public static IList<Element> FindSpecialElements(Document doc, Type targetType, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(targetType).OfCategory(category).ToElements();
        }
    }
}
