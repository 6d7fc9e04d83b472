// Stand-in for the CAD program's API: options of a boundary query (the stand-in's boundaries have none).
namespace Autodesk.Revit.DB
{
    public class SpatialElementBoundaryOptions
    {
    }
}
