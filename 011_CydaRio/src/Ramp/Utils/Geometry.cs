using System;
using Autodesk.Revit.DB;

namespace CydaRio.Ramp.Utils
{
    /// <summary>
    /// 几何计算 of the ramp and footstep kits: the comparisons, mid and foot points and rotation of
    /// CydaRio.AxisModule.Geometry, with arcs given by their bulge (tan of a quarter of the swept
    /// angle, positive counter-clockwise from start to end), angles between and curve intersections.
    /// </summary>
    public class Geometry : CydaRio.AxisModule.Geometry
    {
        private const double Epsilon = 1e-9;

        public static bool LessThan(double value1, double value2)
        {
            return value1 < value2 - Epsilon;
        }

        public static bool Greaterthan_Or_Equal(double value1, double value2)
        {
            return value1 > value2 - Epsilon;
        }

        /// <summary>Bulge of the arc from ptStart to ptEnd about ptCenter, counter-clockwise when isAnticlockwise.</summary>
        public static double GetBulge(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, bool isAnticlockwise)
        {
            double startAngle = Math.Atan2(ptStart.Y - ptCenter.Y, ptStart.X - ptCenter.X);
            double endAngle = Math.Atan2(ptEnd.Y - ptCenter.Y, ptEnd.X - ptCenter.X);
            double angle = isAnticlockwise ? BetweenTheAngles(startAngle, endAngle, true) : BetweenTheAngles(endAngle, startAngle, true);
            double bulge = Math.Tan(angle / 4.0);
            return isAnticlockwise ? bulge : -bulge;
        }

        public static void GetRadiusWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref double radius)
        {
            double halfChord = ptStart.DistanceTo(ptEnd) / 2.0;
            radius = halfChord * (1.0 + bulge * bulge) / (2.0 * Math.Abs(bulge));
        }

        public static void GetCenterWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref XYZ ptCenter)
        {
            // The centre lies on the chord's perpendicular, to the left of start->end for a positive bulge.
            XYZ chord = ptEnd - ptStart;
            XYZ left = new XYZ(-chord.Y, chord.X, 0).Normalize();
            double sagittaToCenter = chord.GetLength() / 2.0 * (1.0 - bulge * bulge) / (2.0 * bulge);
            ptCenter = CalculatMidPoint(ptStart, ptEnd) + left * sagittaToCenter;
        }

        public static void GetArcInfoWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref XYZ ptCenter, ref double radius, ref double startAngle, ref double endAngle)
        {
            GetCenterWithBulge(ptStart, ptEnd, bulge, ref ptCenter);
            GetRadiusWithBulge(ptStart, ptEnd, bulge, ref radius);
            // Angles run counter-clockwise from start to end, so a clockwise arc is taken from its end.
            XYZ from = bulge > 0 ? ptStart : ptEnd;
            XYZ to = bulge > 0 ? ptEnd : ptStart;
            startAngle = Math.Atan2(from.Y - ptCenter.Y, from.X - ptCenter.X);
            endAngle = Math.Atan2(to.Y - ptCenter.Y, to.X - ptCenter.X);
        }

        /// <summary>The angle swept counter-clockwise from startAngle to endAngle, in [0, 2π) (or (0, 2π] when isNotZero).</summary>
        public static double BetweenTheAngles(double startAngle, double endAngle, bool isNotZero)
        {
            double angle = endAngle - startAngle;
            while (angle < 0) angle += 2 * Math.PI;
            while (angle >= 2 * Math.PI) angle -= 2 * Math.PI;
            if (isNotZero && IsEqual(angle, 0)) angle = 2 * Math.PI;
            return angle;
        }

        /// <summary>Whether point lies left of the line from ptStart to ptEnd, seen from above.</summary>
        public static bool PointAtLineLeft(XYZ point, XYZ ptStart, XYZ ptEnd)
        {
            XYZ direction = ptEnd - ptStart;
            XYZ toPoint = point - ptStart;
            return direction.X * toPoint.Y - direction.Y * toPoint.X > Epsilon;
        }

        /// <summary>
        /// The intersection of the two curves nearest to ptReference; each curve is taken unbound when
        /// its flag says so. Null when they do not meet.
        /// </summary>
        public static XYZ IntersectWithTwoCurves(Curve curve1, Curve curve2, XYZ ptReference, bool isUnbound1, bool isUnbound2, Autodesk.Revit.ApplicationServices.Application app)
        {
            Curve first = curve1.Clone();
            Curve second = curve2.Clone();
            if (isUnbound1) first.MakeUnbound();
            if (isUnbound2) second.MakeUnbound();
            IntersectionResultArray results;
            if (first.Intersect(second, out results) != SetComparisonResult.Overlap || results == null)
            {
                return null;
            }
            XYZ nearest = null;
            foreach (IntersectionResult result in results)
            {
                if (nearest == null || result.XYZPoint.DistanceTo(ptReference) < nearest.DistanceTo(ptReference))
                {
                    nearest = result.XYZPoint;
                }
            }
            return nearest;
        }
    }
}
