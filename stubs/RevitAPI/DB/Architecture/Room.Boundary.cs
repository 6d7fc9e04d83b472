// Stand-in for the CAD program's API: a room's boundary. The stand-in's way to give a room its
// boundary is BoundaryLoops (closed loops of segments, each with the element that bounds it).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room
    {
        public List<IList<BoundarySegment>> BoundaryLoops { get; } = new List<IList<BoundarySegment>>();

        public double Perimeter { get { return BoundaryLoops.SelectMany(loop => loop).Sum(segment => segment.Curve.Length); } }

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            return BoundaryLoops.ToList();
        }
    }
}
