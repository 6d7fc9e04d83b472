// Stand-in for the CAD program's API: a door's or window's box. Solids are not rebuilt: one whose
// type gives its width and height (DOOR_WIDTH, DOOR_HEIGHT) fills that width of its host wall
// along its hand, through the wall's thickness, that height up from its point; a door's leaf swings
// its width out on its facing side.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        private BoundingBoxXYZ DoorWindowBox()
        {
            Parameter width = Symbol?.get_Parameter(BuiltInParameter.DOOR_WIDTH), height = Symbol?.get_Parameter(BuiltInParameter.DOOR_HEIGHT);
            if (width == null || height == null || !(Location is LocationPoint lp)) return null;
            double depth = ((Host as Wall)?.Width ?? 0) / 2;
            double swing = Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Doors ? System.Math.Max(depth, width.AsDouble()) : depth;
            List<XYZ> corners = new List<XYZ>();
            foreach (double along in new[] { -width.AsDouble() / 2, width.AsDouble() / 2 })
                foreach (double across in new[] { -depth, swing })
                    corners.Add(lp.Point + HandOrientation * along + FacingOrientation * across);
            return new BoundingBoxXYZ
            {
                Min = new XYZ(corners.Min(p => p.X), corners.Min(p => p.Y), lp.Point.Z),
                Max = new XYZ(corners.Max(p => p.X), corners.Max(p => p.Y), lp.Point.Z + height.AsDouble())
            };
        }
    }
}
