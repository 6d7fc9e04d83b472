// Stand-in for the CAD program's API: a room's boundary. The stand-in's ways to give a room its
// boundary are BoundaryLoops (closed loops of segments, each with the element that bounds it) and,
// when it has none, its corners (SpatialElement.Boundary).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room
    {
        public List<IList<BoundarySegment>> BoundaryLoops { get; } = new List<IList<BoundarySegment>>();

        public double Perimeter { get { return GetBoundarySegments(null).SelectMany(loop => loop).Sum(segment => segment.Curve.Length); } }

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            return (BoundaryLoops.Count > 0 ? BoundaryLoops : CornerLoops()).ToList();
        }
    }
}
