// Stand-in for the CAD program's API: a straight wall's box, from its location line, width, level,
// base offset and unconnected height; its geometry is a solid with its two side faces (an arc wall's:
// cylinders about its centre) and their lower and upper edges.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Wall
    {
        public Level Level
        {
            get { return Document?.GetElement(LevelId) as Level; }
        }

        /// <summary>The four lower and upper corners of the wall's two sides: exterior side first.</summary>
        private List<XYZ[]> Sides()
        {
            Curve c = (Location as LocationCurve)?.Curve;
            if (c == null) return null;
            double bottom = ((Document?.GetElement(LevelId) as Level)?.Elevation ?? 0) + (get_Parameter("Base Offset")?.AsDouble() ?? 0);
            double height = get_Parameter("Unconnected Height")?.AsDouble() ?? 0;
            XYZ up = new XYZ(0, 0, bottom), top = new XYZ(0, 0, bottom + height);
            XYZ a = new XYZ(c.get_EndPoint(0).X, c.get_EndPoint(0).Y, 0), b = new XYZ(c.get_EndPoint(1).X, c.get_EndPoint(1).Y, 0);
            List<XYZ[]> sides = new List<XYZ[]>();
            foreach (double side in new[] { 0.5, -0.5 })
            {
                XYZ offset = Orientation * (Width * side);
                sides.Add(new[] { a + offset + up, b + offset + up, b + offset + top, a + offset + top });
            }
            return sides;
        }

        /// <summary>
        /// The box spans only the location line's two end points, offset across the width, so an
        /// arc wall's bulge lies outside it; the view argument is used only when there is no
        /// location curve.
        /// </summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            List<XYZ[]> sides = Sides();
            if (sides == null) return base.get_BoundingBox(view);
            XYZ min = sides[0][0], max = sides[0][0];
            foreach (XYZ[] side in sides)
                foreach (XYZ p in side)
                {
                    min = new XYZ(System.Math.Min(min.X, p.X), System.Math.Min(min.Y, p.Y), System.Math.Min(min.Z, p.Z));
                    max = new XYZ(System.Math.Max(max.X, p.X), System.Math.Max(max.Y, p.Y), System.Math.Max(max.Z, p.Z));
                }
            return new BoundingBoxXYZ { Min = min, Max = max };
        }

        public override GeometryElement get_Geometry(Options options)
        {
            List<XYZ[]> sides = Sides();
            if (sides == null) return base.get_Geometry(options);
            Solid solid = new Solid();
            Arc arc = ((LocationCurve)Location).Curve as Arc;
            if (arc != null)
                foreach (double side in new[] { 0.5, -0.5 })
                    solid.Faces.Append(new CylindricalFace(Arc.Create(new XYZ(arc.Center.X, arc.Center.Y, sides[0][0].Z), arc.Radius + Width * side,
                        arc.get_EndParameter(0), arc.get_EndParameter(1), arc.XDirection, arc.YDirection), sides[0][3].Z - sides[0][0].Z));
            else
            {
                solid.Faces.Append(new PlanarFace(Orientation, sides[0]));
                solid.Faces.Append(new PlanarFace(Orientation.Negate(), sides[1]));
            }
            foreach (XYZ[] side in sides)
            {
                solid.Edges.Append(new Edge(Line.get_Bound(side[0], side[1])));
                solid.Edges.Append(new Edge(Line.get_Bound(side[3], side[2])));
            }
            GeometryElement g = new GeometryElement();
            g.Add(solid);
            return g;
        }
    }
}
