// Stand-in for the CAD program's API: whether a curve is periodic (an arc is), and the references
// of its ends (a bare curve, as Curve.Reference, has none).
namespace Autodesk.Revit.DB
{
    public abstract partial class Curve
    {
        public bool IsCyclic { get { return this is Arc; } }

        public Reference get_EndPointReference(int index) { return Reference; }
    }
}
