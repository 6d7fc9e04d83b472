// Stand-in for the CAD program's API: an MEP space, a spatial element whose values are its parameters.
// The stand-in's ways to give a space its boundary are BoundaryLoops (closed loops of segments, each
// with the element that bounds it) and, when it has none, its corners (SpatialElement.Boundary).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        public List<IList<BoundarySegment>> BoundaryLoops { get; } = new List<IList<BoundarySegment>>();

        public double Perimeter { get { return GetBoundarySegments(null).SelectMany(loop => loop).Sum(segment => segment.Curve.Length); } }

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options)
        {
            return (BoundaryLoops.Count > 0 ? BoundaryLoops : CornerLoops()).ToList();
        }

        /// <summary>In plan: inside the outer loop.</summary>
        public bool IsPointInSpace(XYZ point)
        {
            IList<IList<BoundarySegment>> loops = GetBoundarySegments(null);
            return loops.Count > 0 && Inside(loops[0], point);
        }
    }
}
