// Stand-in for the CAD program's API: a conduit, an MEP curve of the cable tray and conduit domain.
namespace Autodesk.Revit.DB.Electrical
{
    public class Conduit : MEPCurve
    {
        public Conduit() : base(Domain.DomainCableTrayConduit) { }
    }
}
