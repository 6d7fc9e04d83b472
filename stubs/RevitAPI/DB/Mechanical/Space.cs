// Stand-in for the CAD program's API: an MEP space, a spatial element whose values are its parameters
// (its boundary: SpatialElement.Boundary).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        /// <summary>
        /// From its level up to its upper limit: the upper limit level's elevation (its own level when
        /// none is given) and the limit offset, less its own level's elevation.
        /// </summary>
        public double UnboundedHeight
        {
            get
            {
                Level upper = Document?.GetElement(get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL)?.AsElementId() ?? ElementId.InvalidElementId) as Level ?? Level;
                double offset = get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET)?.AsDouble() ?? 0;
                return (upper?.Elevation ?? 0) + offset - (Level?.Elevation ?? 0);
            }
        }
        /// <summary>In plan: inside the outer loop.</summary>
        public bool IsPointInSpace(XYZ point)
        {
            IList<IList<BoundarySegment>> loops = GetBoundarySegments(null);
            return loops.Count > 0 && Inside(loops[0], point);
        }
    }
}
