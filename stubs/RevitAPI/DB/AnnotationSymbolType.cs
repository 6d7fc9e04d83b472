// Stand-in for the CAD program's API: the type of an annotation (legend) symbol, a family type.
namespace Autodesk.Revit.DB
{
    public class AnnotationSymbolType : FamilySymbol
    {
    }
}
