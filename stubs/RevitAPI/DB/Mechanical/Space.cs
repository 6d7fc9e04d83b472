// Stand-in for the CAD program's API: an MEP space, a spatial element whose values are its parameters
// (its boundary: SpatialElement.Boundary).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        /// <summary>In plan: inside the outer loop.</summary>
        public bool IsPointInSpace(XYZ point)
        {
            IList<IList<BoundarySegment>> loops = GetBoundarySegments(null);
            return loops.Count > 0 && Inside(loops[0], point);
        }
    }
}
