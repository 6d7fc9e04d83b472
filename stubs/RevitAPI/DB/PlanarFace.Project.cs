// Stand-in for the CAD program's API: a point projected onto a planar face; none when its foot
// falls outside the face's boundary.
namespace Autodesk.Revit.DB
{
    public partial class PlanarFace
    {
        public IntersectionResult Project(XYZ point)
        {
            double distance = Normal.DotProduct(point - Origin);
            XYZ foot = point - Normal * distance;
            if (!Contains(foot)) return null;
            return new IntersectionResult { XYZPoint = foot, Distance = System.Math.Abs(distance) };
        }
    }
}
