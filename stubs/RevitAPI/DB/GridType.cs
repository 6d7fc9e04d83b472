// Stand-in for the CAD program's API: a grid type.
namespace Autodesk.Revit.DB
{
    public class GridType : ElementType { }
}
