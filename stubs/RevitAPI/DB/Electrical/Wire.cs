// Stand-in for the CAD program's API: wires, MEP curves of the electrical domain drawn in a view.
namespace Autodesk.Revit.DB.Electrical
{
    public partial class Wire : MEPCurve
    {
        public Wire() : base(Domain.DomainElectrical) { }
    }
}
