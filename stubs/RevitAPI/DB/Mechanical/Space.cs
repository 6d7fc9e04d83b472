// Stand-in for the CAD program's API: an MEP space, a spatial element whose values are its parameters.
// The stand-in's way to give a space its boundary is BoundaryLoops (closed loops of segments, each
// with the element that bounds it).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        public List<IList<BoundarySegment>> BoundaryLoops { get; } = new List<IList<BoundarySegment>>();

        public double Perimeter { get { return BoundaryLoops.SelectMany(loop => loop).Sum(segment => segment.Curve.Length); } }

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            return BoundaryLoops.ToList();
        }

        /// <summary>In plan: inside the outer loop (ray crossing on the segments' end points).</summary>
        public bool IsPointInSpace(XYZ point)
        {
            if (BoundaryLoops.Count == 0) return false;
            List<XYZ> polygon = BoundaryLoops[0].Select(segment => segment.Curve.GetEndPoint(0)).ToList();
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                if ((polygon[i].Y > point.Y) != (polygon[j].Y > point.Y) &&
                    point.X < (polygon[j].X - polygon[i].X) * (point.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
