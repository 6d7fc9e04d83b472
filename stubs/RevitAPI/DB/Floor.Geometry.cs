// Stand-in for the CAD program's API: a floor's box and geometry, from the profile it was made with,
// its level, its height above the level and its type's "Default Thickness"; the solid holds its top and
// bottom faces and their edges.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Floor
    {
        public Level Level
        {
            get { return Document?.GetElement(LevelId) as Level; }
        }

        /// <summary>Stand-in only: the boundary the floor was created with.</summary>
        internal CurveArray Profile { get; set; }

        private List<XYZ> Corners(bool top)
        {
            double z = ((Document?.GetElement(LevelId) as Level)?.Elevation ?? 0) + (get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)?.AsDouble() ?? 0);
            if (!top) z -= FloorType?.get_Parameter("Default Thickness")?.AsDouble() ?? 0;
            List<XYZ> corners = new List<XYZ>();
            foreach (Curve c in Profile) corners.Add(new XYZ(c.get_EndPoint(0).X, c.get_EndPoint(0).Y, z));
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
            solid.Faces.Append(new PlanarFace(XYZ.BasisZ, Corners(true)));
            solid.Faces.Append(new PlanarFace(XYZ.BasisZ.Negate(), Corners(false)));
            // The solid's edges are its faces' boundary edges.
            foreach (Face face in solid.Faces)
                foreach (EdgeArray loop in face.EdgeLoops)
                    foreach (Edge edge in loop) solid.Edges.Append(edge);
            GeometryElement g = new GeometryElement();
            g.Add(solid);
            return g;
        }
    }
}
