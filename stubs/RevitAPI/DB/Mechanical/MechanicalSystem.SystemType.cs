// Stand-in for the CAD program's API: the kind of air a duct system carries.
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class MechanicalSystem
    {
        public DuctSystemType SystemType { get; set; }
    }
}
