using System;
using Autodesk.Revit.DB;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 几何计算: comparisons with a tolerance, mid and foot points, rotation, and the merging of
    /// two collinear segments or of two arcs of one circle.
    /// </summary>
    public partial class Geometry
    {
        private const double Epsilon = 1e-9;

        /// <summary>
        /// How two pieces lie: apart, the same, one holding the other, overlapping in part, or
        /// meeting end to end.
        /// </summary>
        public enum OverlapType
        {
            _OT_None,
            _OT_Equality,
            _OT_FirstIncludeSecond,
            _OT_SecondIncludeFirst,
            _OT_Part,
            _OT_Linked
        }

        public static bool IsEqual(double value1, double value2)
        {
            return IsEqual(value1, value2, Epsilon);
        }

        public static bool IsEqual(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) <= tolerance;
        }

        public static bool GreaterThan(double value1, double value2)
        {
            return value1 - value2 > Epsilon;
        }

        public static bool Lessthan_Or_Equal(double value1, double value2)
        {
            return !GreaterThan(value1, value2);
        }

        /// <summary>
        /// Unit vectors pointing the same way.
        /// </summary>
        public static bool IsParallel(XYZ vector1, XYZ vector2)
        {
            return vector1.Normalize().IsAlmostEqualTo(vector2.Normalize(), 1e-6);
        }

        public static bool Is_Points_Collinear(XYZ pt1, XYZ pt2, XYZ pt3)
        {
            return (pt2 - pt1).CrossProduct(pt3 - pt1).GetLength() < 1e-6;
        }

        public static XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd)
        {
            return (ptStart + ptEnd) / 2;
        }

        /// <summary>
        /// Mid point of the arc about the centre from start to end, counter-clockwise about the
        /// normal.
        /// </summary>
        public static XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, XYZ normal)
        {
            XYZ startDir = ptStart - ptCenter;
            double sweep = startDir.AngleOnPlaneTo(ptEnd - ptCenter, normal);
            return ptCenter + RotateTo(startDir, sweep / 2, normal);
        }

        public static XYZ RotateTo(XYZ vector, double angle, XYZ axis)
        {
            return Transform.CreateRotation(axis, angle).OfVector(vector);
        }

        /// <summary>
        /// Foot of the perpendicular from the point on the infinite line through start and end.
        /// </summary>
        public static XYZ CalculateFootPoint(XYZ ptStart, XYZ ptEnd, XYZ point)
        {
            XYZ dir = (ptEnd - ptStart).Normalize();
            return ptStart + dir * (point - ptStart).DotProduct(dir);
        }

        /// <summary>
        /// Two segments on one line: how they lie, and (when one more than holds the other, or they
        /// overlap or meet) the segment over both, in the first one's direction.
        /// </summary>
        public static OverlapType MergerOfTwoLine(XYZ sp1, XYZ ep1, XYZ sp2, XYZ ep2, ref XYZ sp3, ref XYZ ep3)
        {
            if (!Is_Points_Collinear(sp1, ep1, sp2) || !Is_Points_Collinear(sp1, ep1, ep2))
            {
                return OverlapType._OT_None;
            }
            XYZ dir = (ep1 - sp1).Normalize();
            double length1 = sp1.DistanceTo(ep1);
            double a = (sp2 - sp1).DotProduct(dir);
            double b = (ep2 - sp1).DotProduct(dir);
            double min2 = Math.Min(a, b);
            double max2 = Math.Max(a, b);
            return Merge(0, length1, min2, max2, t => sp1 + dir * t, ref sp3, ref ep3);
        }

        /// <summary>
        /// Two arcs about one centre, each counter-clockwise from start to end: how they lie, and
        /// the arc over both as MergerOfTwoLine gives it. Arcs of other radii lie apart.
        /// </summary>
        public static OverlapType MergerOfTwoArc(XYZ sp1, XYZ ep1, XYZ ct1, XYZ sp2, XYZ ep2, XYZ ct2, ref XYZ sp3, ref XYZ ep3)
        {
            double radius = ct1.DistanceTo(sp1);
            if (!IsEqual(radius, ct2.DistanceTo(sp2), 1e-6))
            {
                return OverlapType._OT_None;
            }
            XYZ startDir = sp1 - ct1;
            double sweep1 = startDir.AngleOnPlaneTo(ep1 - ct1, XYZ.BasisZ);
            double start2 = startDir.AngleOnPlaneTo(sp2 - ct1, XYZ.BasisZ);
            double sweep2 = (sp2 - ct1).AngleOnPlaneTo(ep2 - ct1, XYZ.BasisZ);
            // The second arc as an interval from the first one's start; taken a turn back when it
            // runs over the first one's start.
            if (start2 > sweep1 + 1e-6 && start2 + sweep2 >= 2 * Math.PI - 1e-6)
            {
                start2 -= 2 * Math.PI;
            }
            if (IsEqual(start2, 2 * Math.PI, 1e-6))
            {
                start2 = 0;
            }
            return Merge(0, sweep1, start2, start2 + sweep2, t => ct1 + RotateTo(startDir, t, XYZ.BasisZ), ref sp3, ref ep3);
        }

        private static OverlapType Merge(double min1, double max1, double min2, double max2, Func<double, XYZ> point, ref XYZ sp3, ref XYZ ep3)
        {
            const double tolerance = 1e-6;
            if (min2 > max1 + tolerance || max2 < min1 - tolerance)
            {
                return OverlapType._OT_None;
            }
            sp3 = point(Math.Min(min1, min2));
            ep3 = point(Math.Max(max1, max2));
            if (IsEqual(min1, min2, tolerance) && IsEqual(max1, max2, tolerance))
            {
                return OverlapType._OT_Equality;
            }
            if (min2 >= min1 - tolerance && max2 <= max1 + tolerance)
            {
                return OverlapType._OT_FirstIncludeSecond;
            }
            if (min1 >= min2 - tolerance && max1 <= max2 + tolerance)
            {
                return OverlapType._OT_SecondIncludeFirst;
            }
            if (IsEqual(min2, max1, tolerance) || IsEqual(max2, min1, tolerance))
            {
                return OverlapType._OT_Linked;
            }
            return OverlapType._OT_Part;
        }
    }
}
