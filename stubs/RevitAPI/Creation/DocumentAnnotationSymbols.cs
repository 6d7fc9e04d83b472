// Stand-in for the CAD program's API: placing an annotation symbol at a point of a view; it is of its
// type's category and named by its type, as a placed family instance is.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public AnnotationSymbol NewAnnotationSymbol(XYZ location, AnnotationSymbolType annotationSymbolType, View specView)
        {
            return Doc.Add(WithFamilyParameters(new AnnotationSymbol
            {
                Location = new LocationPoint(location),
                TypeId = annotationSymbolType.Id,
                Category = annotationSymbolType.Category,
                Name = annotationSymbolType.Name,
                OwnerViewId = specView.Id
            }, annotationSymbolType));
        }
    }
}
