using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.Utils
{
    /// <summary>
    /// 几何计算 of the wall module: the axis module's comparisons and mid points, with angles,
    /// bulges, 2D bounds and the crossing of two curves.
    /// </summary>
    public class Geometry : CydaRio.AxisModule.Geometry
    {
        private const double Epsilon = 1e-9;

        public static bool LessThan(double value1, double value2)
        {
            return value2 - value1 > Epsilon;
        }

        /// <summary>
        /// 点相对中心的角度, in [0, 2π).
        /// </summary>
        public static double getAngle(XYZ center, XYZ point)
        {
            return Transfer.Utils.Geometry.getAngle(center, point);
        }

        /// <summary>
        /// 两角夹角: the angle between two directions given by their angles, in [0, π].
        /// </summary>
        public static double IntersectionAngle(double angle1, double angle2)
        {
            double angle = Math.Abs(angle1 - angle2) % (2 * Math.PI);
            return angle > Math.PI ? 2 * Math.PI - angle : angle;
        }

        /// <summary>
        /// 由凸度求圆心: the center lies off the chord's middle by half the chord times the
        /// cotangent of half the angle, to the left for a positive bulge.
        /// </summary>
        public static void GetCenterWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref XYZ ptCenter)
        {
            XYZ chord = ptEnd - ptStart;
            XYZ left = new XYZ(-chord.Y, chord.X, 0);
            ptCenter = CalculatMidPoint(ptStart, ptEnd) + left * ((1 - bulge * bulge) / (4 * bulge));
        }

        public static BoundingBoxUV CalculateBoundingBox2D(Line line)
        {
            return BoundingBox2D(new List<XYZ> { line.get_EndPoint(0), line.get_EndPoint(1) });
        }

        /// <summary>
        /// The ends and the circle's outermost points that lie on the arc.
        /// </summary>
        public static BoundingBoxUV CalculateBoundingBox2D(Arc arc)
        {
            List<XYZ> points = new List<XYZ> { arc.get_EndPoint(0), arc.get_EndPoint(1) };
            foreach (XYZ direction in new[] { XYZ.BasisX, XYZ.BasisY, -XYZ.BasisX, -XYZ.BasisY })
            {
                XYZ point = arc.Center + direction * arc.Radius;
                if (arc.Project(point).Distance < 1e-6)
                {
                    points.Add(point);
                }
            }
            return BoundingBox2D(points);
        }

        private static BoundingBoxUV BoundingBox2D(List<XYZ> points)
        {
            double minU = double.MaxValue, minV = double.MaxValue, maxU = double.MinValue, maxV = double.MinValue;
            foreach (XYZ point in points)
            {
                minU = Math.Min(minU, point.X);
                minV = Math.Min(minV, point.Y);
                maxU = Math.Max(maxU, point.X);
                maxV = Math.Max(maxV, point.Y);
            }
            return new BoundingBoxUV(minU, minV, maxU, maxV);
        }

        /// <summary>
        /// 两曲线交点: where the two curves (lines, or arcs taken as their circles when extended)
        /// cross in plan, the crossing nearest to nearPoint; null when they do not cross.
        /// </summary>
        public static XYZ IntersectWithTwoCurves(Curve curve1, Curve curve2, XYZ nearPoint, bool extend1, bool extend2,
            Autodesk.Revit.ApplicationServices.Application app)
        {
            List<XYZ> points = new List<XYZ>();
            Arc arc1 = curve1 as Arc, arc2 = curve2 as Arc;
            if (arc1 == null && arc2 == null)
            {
                XYZ p = curve1.get_EndPoint(0), r = curve1.get_EndPoint(1) - p;
                XYZ q = curve2.get_EndPoint(0), s = curve2.get_EndPoint(1) - q;
                double cross = r.X * s.Y - r.Y * s.X;
                if (IsEqual(cross, 0.0))
                {
                    return null;
                }
                double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / cross;
                points.Add(new XYZ(p.X + r.X * t, p.Y + r.Y * t, p.Z));
            }
            else if (arc1 != null && arc2 != null)
            {
                XYZ d = arc2.Center - arc1.Center;
                double distance = Math.Sqrt(d.X * d.X + d.Y * d.Y);
                if (IsEqual(distance, 0.0) || distance > arc1.Radius + arc2.Radius + 1e-9 || distance < Math.Abs(arc1.Radius - arc2.Radius) - 1e-9)
                {
                    return null;
                }
                double a = (arc1.Radius * arc1.Radius - arc2.Radius * arc2.Radius + distance * distance) / (2 * distance);
                double h = Math.Sqrt(Math.Max(0, arc1.Radius * arc1.Radius - a * a));
                XYZ mid = new XYZ(arc1.Center.X + d.X * a / distance, arc1.Center.Y + d.Y * a / distance, arc1.Center.Z);
                points.Add(new XYZ(mid.X - d.Y * h / distance, mid.Y + d.X * h / distance, mid.Z));
                points.Add(new XYZ(mid.X + d.Y * h / distance, mid.Y - d.X * h / distance, mid.Z));
            }
            else
            {
                Arc arc = arc1 ?? arc2;
                Curve line = arc1 == null ? curve1 : curve2;
                XYZ p = line.get_EndPoint(0), r = (line.get_EndPoint(1) - p).Normalize();
                XYZ f = p - arc.Center;
                double b = f.X * r.X + f.Y * r.Y, c = f.X * f.X + f.Y * f.Y - arc.Radius * arc.Radius;
                double discriminant = b * b - c;
                if (discriminant < 0)
                {
                    return null;
                }
                foreach (double t in new[] { -b - Math.Sqrt(discriminant), -b + Math.Sqrt(discriminant) })
                {
                    points.Add(new XYZ(p.X + r.X * t, p.Y + r.Y * t, p.Z));
                }
            }

            List<XYZ> onCurves = points.FindAll(pt => (extend1 || curve1.Project(pt).Distance < 1e-6) && (extend2 || curve2.Project(pt).Distance < 1e-6));
            XYZ nearest = null;
            foreach (XYZ point in onCurves)
            {
                if (nearest == null || point.DistanceTo(nearPoint) < nearest.DistanceTo(nearPoint))
                {
                    nearest = point;
                }
            }
            return nearest;
        }
    }
}
