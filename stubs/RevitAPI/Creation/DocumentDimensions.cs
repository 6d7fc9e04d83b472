// Stand-in for the CAD program's API: creation of dimensions in a view.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            // Takes the first dimension type in the document, or none, where the program uses its
            // default dimension style.
            DimensionType type = Doc.Elements.OfType<DimensionType>().FirstOrDefault();
            return NewDimension(view, line, references, type);
        }

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            if (references.Size < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("A dimension needs two references at least.");
            Dimension dimension = new Dimension
            {
                Location = new LocationCurve(line),
                OwnerViewId = view.Id,
                References = references,
                TypeId = dimensionType?.Id ?? ElementId.InvalidElementId
            };
            return Doc.Add(dimension);
        }
    }
}
