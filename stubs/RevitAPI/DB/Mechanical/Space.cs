// Stand-in for the CAD program's API: an MEP space (a spatial element on a level).
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
    }
}
