using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// Finds elements of the document.
    /// </summary>
    public class ElementFiltering
    {
        /// <summary>
        /// The family of the given name, or null.
        /// </summary>
        public static Family FindFamily(Document doc, string familyName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == familyName);
        }

        /// <summary>
        /// The elements of the class and category.
        /// </summary>
        public static System.Collections.Generic.IList<Element> FindSpecialElements(Document doc, System.Type type, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(type).OfCategory(category).ToElements();
        }
    }
}
