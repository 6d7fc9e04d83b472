// Stand-in for the CAD program's API: a duct system.
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class MechanicalSystem : MEPSystem { }
}
