// Stand-in for the CAD program's API: rooms.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement
    {
        public double Volume { get; set; }
        public double UnboundedHeight { get; set; }
        public bool IsPointInRoom(XYZ point)
        {
            BoundingBoxXYZ box = get_BoundingBox(null);
            return box != null && point.X >= box.Min.X && point.X <= box.Max.X && point.Y >= box.Min.Y && point.Y <= box.Max.Y;
        }
    }
}
