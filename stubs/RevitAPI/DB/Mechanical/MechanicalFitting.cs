// Stand-in for the CAD program's API: the MEP model of a fitting family instance.
namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalFitting : MEPModel
    {
        public MechanicalFitting(Element owner) : base(owner) { }

        public PartType PartType { get; set; }
    }
}
