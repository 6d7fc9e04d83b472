// Stand-in for the CAD program's API: cable trays, MEP curves of the cable tray domain.
namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTray : MEPCurve
    {
        public CableTray() : base(Domain.DomainCableTrayConduit) { }
    }
}
