// Stand-in for the CAD program's API: a structural support condition.
namespace Autodesk.Revit.DB.Structure
{
    public class BoundaryConditions : Element { }
}
