// Stand-in for the CAD program's API: whether a curve crosses a face, without the crossing points.
namespace Autodesk.Revit.DB
{
    public partial class Face
    {
        public SetComparisonResult Intersect(Curve curve)
        {
            IntersectionResultArray results;
            return Intersect(curve, out results);
        }
    }
}
