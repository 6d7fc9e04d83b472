// Stand-in for the CAD program's API: the analytical model of a wall or floor.
namespace Autodesk.Revit.DB.Structure
{
    public class AnalyticalModelSurface : AnalyticalModel { }
}
