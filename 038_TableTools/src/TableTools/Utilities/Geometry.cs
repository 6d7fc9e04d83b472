/*
 * Compares doubles within 1e-9 and works out 2D bounding boxes of lines and arcs in the XY plane.
 * An arc's box starts from its two endpoints and grows by each axis point (0, π/2, π, …) that lies
 * strictly inside the arc's counter-clockwise sweep. GetArcAngles supplies that sweep as a start
 * angle in [0, 2π) and a larger end angle.
 */
using System;
using Autodesk.Revit.DB;

namespace TableTools.Utilities
{
    /// <summary>
    /// 带容差的数值比较；平面（XOY）上曲线的包围盒与圆弧的起止角
    /// </summary>
    public class Geometry
    {
        private const double _epsDouble = 1.0e-9;

        public static bool IsEqual(double val1, double val2)
        {
            return !LessThan(val1, val2) && !LessThan(val2, val1);
        }

        public static bool LessThan(double val1, double val2)
        {
            // Only this test uses the tolerance, and the other comparisons are built from it, so
            // IsEqual(1, 1 + 1e-10) is true.
            return val1 - val2 < -_epsDouble;
        }

        public static bool Lessthan_Or_Equal(double val1, double val2)
        {
            return !LessThan(val2, val1);
        }

        public static bool Greaterthan_Or_Equal(double val1, double val2)
        {
            return !LessThan(val1, val2);
        }
    
        public static BoundingBoxUV CalculateBoundingBox2D(Line line)
        {
            // Z is dropped; only X and Y go into the box.
            XYZ start = line.get_EndPoint(0), end = line.get_EndPoint(1);
            return new BoundingBoxUV(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
        }

        /// <summary>
        /// 圆弧的包围盒：两端点，及圆弧经过的上下左右四个象限点
        /// </summary>
        public static BoundingBoxUV CalculateBoundingBox2D(Arc arc)
        {
            double startAngle = 0, endAngle = 0;
            GetArcAngles(arc, ref startAngle, ref endAngle);
            XYZ start = arc.get_EndPoint(0), end = arc.get_EndPoint(1);
            BoundingBoxUV box = new BoundingBoxUV(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            // Eight steps reach 7π/2 because the end angle can pass 2π. For a start of 3π/2 and an
            // end of 5π/2, step 4 (2π, the +X point) is inside the sweep and is added.
            for (int quadrant = 0; quadrant < 8; quadrant++)
            {
                double angle = quadrant * Math.PI / 2;
                // The comparisons are strict, so an axis point that falls on an endpoint is
                // skipped; the endpoints are already in the box.
                if (angle > startAngle && angle < endAngle)
                {
                    double x = arc.Center.X + arc.Radius * Math.Cos(angle), y = arc.Center.Y + arc.Radius * Math.Sin(angle);
                    box = BoundingBoxesMerge(box, new BoundingBoxUV(x, y, x, y));
                }
            }
            return box;
        }

        public static BoundingBoxUV BoundingBoxesMerge(BoundingBoxUV box1, BoundingBoxUV box2)
        {
            return new BoundingBoxUV(Math.Min(box1.Min.U, box2.Min.U), Math.Min(box1.Min.V, box2.Min.V),
                Math.Max(box1.Max.U, box2.Max.U), Math.Max(box1.Max.V, box2.Max.V));
        }

        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            return transform.OfPoint(point);
        }

        /// <summary>
        /// 圆弧在XOY平面上逆时针的起止角（弧度，起角在[0, 2π)，止角大于起角）
        /// </summary>
        public static void GetArcAngles(Arc arc, ref double startAngle, ref double endAngle)
        {
            XYZ start = arc.get_EndPoint(0) - arc.Center, end = arc.get_EndPoint(1) - arc.Center;
            // An arc whose normal points down is read from its end to its start, so the sweep is
            // always counter-clockwise.
            if (arc.Normal.Z < 0)
            {
                XYZ swap = start;
                start = end;
                end = swap;
            }
            startAngle = Math.Atan2(start.Y, start.X);
            if (startAngle < 0) startAngle += 2 * Math.PI;
            // The end is raised by 2π until it passes the start: a start of 3π/2 and an end at π/2
            // give an end of 5π/2. Equal angles become a full 2π sweep.
            endAngle = Math.Atan2(end.Y, end.X);
            while (endAngle <= startAngle) endAngle += 2 * Math.PI;
        }
    }
}
