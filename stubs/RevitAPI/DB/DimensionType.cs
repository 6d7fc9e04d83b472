// Stand-in for the CAD program's API: a dimension type.
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType { }
}
