// Stand-in for the CAD program's API: a new type copied from a type; a family type's preview image.
using System.Drawing;

namespace Autodesk.Revit.DB
{
    public partial class ElementType
    {
        /// <summary>A copy of this type with its parameters, under the new name, added to the document.</summary>
        public ElementType Duplicate(string name)
        {
            Document.CheckModifiable();
            ElementType copy = (ElementType)Duplicate();
            copy.Name = name;
            return Document.Add(copy);
        }
    }

    public partial class FamilySymbol
    {
        /// <summary>Nothing is rendered: a blank image of the size asked.</summary>
        public Bitmap GetPreviewImage(Size size)
        {
            return new Bitmap(size.Width, size.Height);
        }
    }
}
