// Stand-in for the CAD program's API: an annotation (legend) symbol placed in one view.
namespace Autodesk.Revit.DB
{
    public class AnnotationSymbol : FamilyInstance
    {
    }
}
