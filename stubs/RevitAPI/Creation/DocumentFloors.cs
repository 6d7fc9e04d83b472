// Stand-in for the CAD program's API: a floor made with the normal of its profile's plane; the
// stand-in's floors lie on their level, facing up.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural, XYZ normal)
        {
            return NewFloor(profile, floorType, level, structural);
        }
    }
}
