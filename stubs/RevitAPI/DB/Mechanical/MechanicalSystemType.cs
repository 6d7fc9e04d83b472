// Stand-in for the CAD program's API: creating a duct system type.
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class MechanicalSystemType
    {
        public static MechanicalSystemType Create(Document ADoc, MEPSystemClassification systemClassification, string name)
        {
            return Create<MechanicalSystemType>(ADoc, systemClassification, name, new[]
            {
                MEPSystemClassification.SupplyAir, MEPSystemClassification.ReturnAir, MEPSystemClassification.ExhaustAir, MEPSystemClassification.OtherAir
            });
        }
    }
}
