// Stand-in for the CAD program's API: a duct system.
namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalSystem : MEPSystem { }
}
