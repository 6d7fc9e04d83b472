// Stand-in for the CAD program's API: creating a piping system type.
namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystemType
    {
        public static PipingSystemType Create(Document ADoc, MEPSystemClassification systemClassification, string name)
        {
            return Create<PipingSystemType>(ADoc, systemClassification, name, new[]
            {
                MEPSystemClassification.SupplyHydronic, MEPSystemClassification.ReturnHydronic, MEPSystemClassification.DomesticHotWater,
                MEPSystemClassification.DomesticColdWater, MEPSystemClassification.Sanitary, MEPSystemClassification.Vent, MEPSystemClassification.Storm,
                MEPSystemClassification.OtherPipe, MEPSystemClassification.FireProtectWet, MEPSystemClassification.FireProtectDry,
                MEPSystemClassification.FireProtectPreaction, MEPSystemClassification.FireProtectOther
            });
        }
    }
}
