// Stand-in for the CAD program's API: duplicating an element type under a new name.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementType
    {
        /// <summary>A copy of the type, with its parameters, under the new name (unique among the types of its class).</summary>
        public virtual ElementType Duplicate(string name)
        {
            if (Document.Elements.OfType<ElementType>().Any(t => t.GetType() == GetType() && t.Name == name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name is already in use.");
            ElementType copy = (ElementType)Duplicate();
            copy.Name = name;
            return Document.Add(copy);
        }
    }
}
