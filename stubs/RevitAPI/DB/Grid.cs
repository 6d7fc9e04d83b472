// Stand-in for the CAD program's API: grids (axes) and multi-segment grids.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Grid : Element
    {
        public Curve Curve { get { return (Location as LocationCurve)?.Curve; } }
    }

    public partial class MultiSegmentGrid : Element
    {
        /// <summary>Stand-in only: the segments' grid ids, in order.</summary>
        public List<ElementId> SegmentIds { get; } = new List<ElementId>();
        public ICollection<ElementId> GetGridIds() { return SegmentIds; }
    }
}
