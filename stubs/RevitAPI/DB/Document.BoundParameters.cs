// Stand-in for the CAD program's API: a shared parameter bound to a category is a parameter of
// each element of that category (made, empty, when first asked for).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class BindingMap
    {
        internal Definition FindBound(string name, Category category)
        {
            return m_items.Where(kv => kv.Key.Name == name && kv.Value is ElementBinding binding && category != null
                    && binding.Categories.Cast<Category>().Any(c => c.Id.IntegerValue == category.Id.IntegerValue))
                .Select(kv => kv.Key).FirstOrDefault();
        }
    }

    public partial class Document
    {
        internal Parameter BoundParameter(Element element, string name)
        {
            Definition definition = ParameterBindings.FindBound(name, element.Category);
            if (definition == null) return null;
            switch (definition.ParameterType)
            {
                case ParameterType.Text: return element.AddParameter(name, StorageType.String, "");
                case ParameterType.Integer:
                case ParameterType.YesNo: return element.AddParameter(name, StorageType.Integer, 0);
                default: return element.AddParameter(name, StorageType.Double, 0.0);
            }
        }
    }
}
