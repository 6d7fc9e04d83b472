// Stand-in for the CAD program's API: the MEP model of an equipment family instance.
namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalEquipment : MEPModel
    {
        public MechanicalEquipment(Element owner) : base(owner) { }
    }
}
