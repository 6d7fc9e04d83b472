// Stand-in for the CAD program's API: a dimension along a line of a view, measuring between the
// references it is given.
namespace Autodesk.Revit.DB
{
    public class Dimension : Element
    {
        public Curve Curve { get { return (Location as LocationCurve)?.Curve; } }
        public ReferenceArray References { get; internal set; } = new ReferenceArray();
    }
}
