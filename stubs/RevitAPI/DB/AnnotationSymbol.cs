// Stand-in for the CAD program's API: a generic annotation placed in a view (its family
// instance), and its type.
namespace Autodesk.Revit.DB
{
    public class AnnotationSymbol : FamilyInstance
    {
    }

    public class AnnotationSymbolType : FamilySymbol
    {
    }
}
