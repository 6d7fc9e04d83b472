using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class ElementFiltering
    {
        /// <summary>
        /// 查找族类型: the type of the class and category, of the named family and type; null if
        /// there is none.
        /// </summary>
        public static ElementType FindElementType(Document doc, Type targetType, string familyName, string typeName, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(targetType).OfCategory(category).Cast<ElementType>()
                .FirstOrDefault(t => t.Name == typeName && (t as FamilySymbol)?.Family?.Name == familyName);
        }
    }
}
