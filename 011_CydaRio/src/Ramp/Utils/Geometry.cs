using System;
using Autodesk.Revit.DB;

namespace CydaRio.Ramp.Utils
{
    /// <summary>
    /// 几何计算 of the ramp and footstep kits: CydaRio.AxisModule.Geometry (comparisons, mid and foot
    /// points, rotation, arcs by their bulge), with an arc's radius and angles from its bulge, the
    /// side of a line a point lies on and curve intersections.
    /// </summary>
    public class Geometry : CydaRio.AxisModule.Geometry
    {
        private const double Epsilon = 1e-9;

        public static void GetRadiusWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref double radius)
        {
            double halfChord = ptStart.DistanceTo(ptEnd) / 2.0;
            radius = halfChord * (1.0 + bulge * bulge) / (2.0 * Math.Abs(bulge));
        }

        public static void GetArcInfoWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref XYZ ptCenter, ref double radius, ref double startAngle, ref double endAngle)
        {
            GetCenterWithBulge(ptStart, ptEnd, bulge, ref ptCenter);
            GetRadiusWithBulge(ptStart, ptEnd, bulge, ref radius);
            // Angles run counter-clockwise from start to end, so a clockwise arc is taken from its end.
            XYZ from = bulge > 0 ? ptStart : ptEnd;
            XYZ to = bulge > 0 ? ptEnd : ptStart;
            startAngle = getAngle(ptCenter, from);
            endAngle = getAngle(ptCenter, to);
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
