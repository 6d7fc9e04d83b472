// Stand-in for the CAD program's API: one segment of a space's or room's boundary.
namespace Autodesk.Revit.DB
{
    public class BoundarySegment
    {
        public BoundarySegment(Element element, Curve curve)
        {
            Element = element;
            Curve = curve;
        }

        public Element Element { get; private set; }

        public Curve Curve { get; private set; }
    }
}
