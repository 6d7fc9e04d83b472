// Stand-in for the CAD program's API: a floor's box and geometry, from the profile it was made with,
// its level, its height above the level, its type's "Default Thickness" and the points of its shape
// (a point drawn at a corner raises the top there by its Z); the solid holds its top and bottom faces,
// a side face on each straight edge of the profile, and their edges.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Floor
    {
        public Level Level
        {
            get { return Document?.GetElement(LevelId) as Level; }
        }

        /// <summary>Stand-in only: the boundary the floor was created with.</summary>
        public CurveArray Profile { get; set; }

        private List<XYZ> Corners(bool top)
        {
            double z = ((Document?.GetElement(LevelId) as Level)?.Elevation ?? 0) + (get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)?.AsDouble() ?? 0);
            if (!top) z -= FloorType?.get_Parameter("Default Thickness")?.AsDouble() ?? 0;
            List<XYZ> corners = new List<XYZ>();
            foreach (Curve c in Profile)
            {
                XYZ p = c.get_EndPoint(0);
                SlabShapeVertex shaped = top ? m_slabShapeEditor?.Vertices.LastOrDefault(v => new XYZ(v.Position.X - p.X, v.Position.Y - p.Y, 0).GetLength() < 1e-6) : null;
                corners.Add(new XYZ(p.X, p.Y, z + (shaped?.Position.Z ?? 0)));
            }
            return corners;
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (Profile == null) return base.get_BoundingBox(view);
            List<XYZ> points = Corners(false);
            points.AddRange(Corners(true));
            XYZ min = points[0], max = points[0];
            foreach (XYZ p in points)
            {
                min = new XYZ(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y), System.Math.Min(min.Z, p.Z));
                max = new XYZ(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y), System.Math.Max(max.Z, p.Z));
            }
            return new BoundingBoxXYZ { Min = min, Max = max };
        }

        public override GeometryElement get_Geometry(Options options)
        {
            if (Profile == null) return base.get_Geometry(options);
            Solid solid = new Solid();
            List<XYZ> top = Corners(true), bottom = Corners(false);
            solid.Faces.Append(new PlanarFace(XYZ.BasisZ, top));
            solid.Faces.Append(new PlanarFace(XYZ.BasisZ.Negate(), bottom));
            // The solid's edges are its faces' boundary edges: the top's, the bottom's and each side's upright edge.
            foreach (Face face in solid.Faces)
                foreach (EdgeArray loop in face.EdgeLoops)
                    foreach (Edge edge in loop) solid.Edges.Append(edge);
            // A side's outward normal is its edge's direction turned right when the profile runs anticlockwise.
            double twiceArea = 0;
            for (int i = 0; i < bottom.Count; i++) twiceArea += bottom[i].X * bottom[(i + 1) % bottom.Count].Y - bottom[(i + 1) % bottom.Count].X * bottom[i].Y;
            int n = 0;
            foreach (Curve c in Profile)
            {
                int i = n++, j = n % bottom.Count;
                if (!(c is Line) || bottom[i].IsAlmostEqualTo(bottom[j]) || top[i].Z - bottom[i].Z < 1e-9 || top[j].Z - bottom[j].Z < 1e-9) continue;
                XYZ outward = (bottom[j] - bottom[i]).CrossProduct(XYZ.BasisZ);
                PlanarFace side = new PlanarFace(twiceArea > 0 ? outward : outward.Negate(), new List<XYZ> { bottom[i], bottom[j], top[j], top[i] });
                solid.Faces.Append(side);
                solid.Edges.Append(side.EdgeLoops[0][3]);
            }
            GeometryElement g = new GeometryElement();
            g.Add(solid);
            return g;
        }
    }
}
