// Stand-in for the CAD program's API: rooms.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement
    {
        /// <summary>The room's name is its name parameter: one value.</summary>
        public override string Name
        {
            get { return get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString() ?? base.Name; }
            set { (get_Parameter(BuiltInParameter.ROOM_NAME) ?? AddParameter("Name", StorageType.String, null, BuiltInParameter.ROOM_NAME)).Set(value); }
        }

        public double Volume { get; set; }
        public double UnboundedHeight { get; set; }
        /// <summary>In plan: inside the outer loop of its boundary.</summary>
        public bool IsPointInRoom(XYZ point)
        {
            IList<IList<BoundarySegment>> loops = GetBoundarySegments(null);
            return loops.Count > 0 && Inside(loops[0], point);
        }
    }
}
