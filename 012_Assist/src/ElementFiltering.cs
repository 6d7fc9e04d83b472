using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// Finds elements of the document.
    /// </summary>
    public partial class ElementFiltering
    {
        /// <summary>
        /// The family of the given name, or null.
        /// </summary>
        public static Family FindFamily(Document doc, string familyName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == familyName);
        }
    }
}
