// Stand-in for the CAD program's API: a wire's conductor counts.
namespace Autodesk.Revit.DB.Electrical
{
    public partial class Wire
    {
        public int HotConductorNum { get; set; }
        public int NeutralConductorNum { get; set; }
        public int GroundConductorNum { get; set; }
    }
}
