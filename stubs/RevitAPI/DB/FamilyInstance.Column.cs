// Stand-in for the CAD program's API: a rectangular column's body. Solids are not rebuilt: a column
// whose type gives its width and depth (宽度/Width, 深度/Depth) is a box of that section about its
// point, turned with it, from its level up to its top level, given as its twelve edges.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        private List<XYZ> ColumnCorners()
        {
            if (Category == null || (Category.Id.IntegerValue != (int)BuiltInCategory.OST_Columns && Category.Id.IntegerValue != (int)BuiltInCategory.OST_StructuralColumns))
                return null;
            FamilySymbol symbol = Symbol;
            Parameter width = symbol?.get_Parameter("宽度") ?? symbol?.get_Parameter("Width");
            Parameter depth = symbol?.get_Parameter("深度") ?? symbol?.get_Parameter("Depth");
            if (width == null || depth == null || !(Location is LocationPoint)) return null;
            double bottom = Level?.Elevation ?? 0;
            // Base and top offsets are ignored here, so the box runs from level to level, unlike
            // Revit, where a column's body also moves by its base and top offset parameters.
            double top = (Document?.GetElement(get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM)?.AsElementId() ?? ElementId.InvalidElementId) as Level)?.Elevation ?? bottom;
            Transform t = GetTransform();
            double w = width.AsDouble() / 2, d = depth.AsDouble() / 2;
            List<XYZ> corners = new List<XYZ>();
            foreach (double z in new[] { bottom, top })
                foreach (XYZ c in new[] { new XYZ(-w, -d, 0), new XYZ(w, -d, 0), new XYZ(w, d, 0), new XYZ(-w, d, 0) })
                {
                    XYZ p = t.OfPoint(c);
                    corners.Add(new XYZ(p.X, p.Y, z));
                }
            return corners;
        }

        public override GeometryElement get_Geometry(Options options)
        {
            List<XYZ> c = ColumnCorners();
            if (c == null) return base.get_Geometry(options);
            // This stub's solid holds edges only, with no faces or volume, unlike a Revit solid.
            Solid solid = new Solid();
            for (int i = 0; i < 4; i++)
            {
                solid.Edges.Append(new Edge(Line.get_Bound(c[i], c[(i + 1) % 4])));
                solid.Edges.Append(new Edge(Line.get_Bound(c[4 + i], c[4 + (i + 1) % 4])));
                if (!c[i].IsAlmostEqualTo(c[4 + i])) solid.Edges.Append(new Edge(Line.get_Bound(c[i], c[4 + i])));
            }
            GeometryElement g = new GeometryElement();
            g.Add(solid);
            return g;
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            List<XYZ> c = ColumnCorners();
            if (c == null) return DoorWindowBox() ?? base.get_BoundingBox(view);
            XYZ min = c[0], max = c[0];
            foreach (XYZ p in c)
            {
                min = new XYZ(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y), System.Math.Min(min.Z, p.Z));
                max = new XYZ(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y), System.Math.Max(max.Z, p.Z));
            }
            return new BoundingBoxXYZ { Min = min, Max = max };
        }
    }
}
