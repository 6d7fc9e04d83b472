// Stand-in for the CAD program's API: an MEP space, a spatial element whose values are its parameters.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
    }
}
