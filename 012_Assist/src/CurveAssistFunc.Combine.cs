using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Assist
{
    public partial class CurveAssistFunc
    {
        /// <summary>
        /// 合并两条直线: collinear lines that overlap or touch give the line over both, in the first
        /// line's direction; any other pair gives null.
        /// </summary>
        public static Line Combine2Line(UIApplication uiApp, Line line1, Line line2)
        {
            XYZ start = line1.get_EndPoint(0);
            XYZ dir = (line1.get_EndPoint(1) - start).Normalize();
            XYZ start2 = line2.get_EndPoint(0);
            XYZ end2 = line2.get_EndPoint(1);
            // Parallel, and line2's start lies on line1's extended line within 1e-6.
            if (!GeoUtil.IsParallel(dir, end2 - start2) || (start2 - start).CrossProduct(dir).GetLength() > 1e-6)
            {
                return null;
            }
            double[] t1 = { 0, line1.Length };
            // Line2's ends as distances along line1 from its start; a reversed line2 works too.
            double[] t2 = { (start2 - start).DotProduct(dir), (end2 - start).DotProduct(dir) };
            // A gap over 1e-6 gives null; touching ends combine. E.g. 0–10 and 8–15 give 0–15.
            if (t2.Min() > t1.Max() + 1e-6 || t2.Max() < t1.Min() - 1e-6)
            {
                return null;
            }
            double min = Math.Min(t1.Min(), t2.Min());
            double max = Math.Max(t1.Max(), t2.Max());
            // Min can be negative, so the result may start before line1's start, still in line1's
            // direction.
            return uiApp.Application.Create.NewLineBound(start + dir * min, start + dir * max);
        }

        /// <summary>
        /// 合并两条曲线: lines as Combine2Line; arcs of one circle that overlap or meet end to end
        /// give the arc over both; any other pair gives null.
        /// </summary>
        public static Curve Combine2Curve(UIApplication uiApp, Curve curve1, Curve curve2)
        {
            if (curve1 is Line && curve2 is Line)
            {
                return Combine2Line(uiApp, curve1 as Line, curve2 as Line);
            }
            Arc arc1 = curve1 as Arc;
            Arc arc2 = curve2 as Arc;
            if (arc1 == null || arc2 == null || !GeoUtil.IsPointEqual(arc1.Center, arc2.Center) || !GeoUtil.IsEqual(arc1.Radius, arc2.Radius))
            {
                return null;
            }
            // Angles counter-clockwise in plan from the first arc's start.
            XYZ s1 = arc1.Normal.Z < 0 ? arc1.get_EndPoint(1) : arc1.get_EndPoint(0);
            XYZ e1 = arc1.Normal.Z < 0 ? arc1.get_EndPoint(0) : arc1.get_EndPoint(1);
            XYZ s2 = arc2.Normal.Z < 0 ? arc2.get_EndPoint(1) : arc2.get_EndPoint(0);
            XYZ e2 = arc2.Normal.Z < 0 ? arc2.get_EndPoint(0) : arc2.get_EndPoint(1);
            // Angles from s1 about +Z, in [0, 2π).
            Func<XYZ, double> angle = p => (s1 - arc1.Center).AngleOnPlaneTo(p - arc1.Center, XYZ.BasisZ);
            double sweep1 = angle(e1);
            double start2 = angle(s2);
            double end2 = start2 + (s2 - arc1.Center).AngleOnPlaneTo(e2 - arc1.Center, XYZ.BasisZ);
            double from, to;
            // Arc2 starts inside arc1 or at its end: the union starts at s1.
            if (start2 <= sweep1 + 1e-9)
            {
                from = 0;
                to = Math.Max(sweep1, end2);
            }
            else if (end2 >= 2 * Math.PI - 1e-9)
            {
                from = start2 - 2 * Math.PI;
                to = Math.Max(sweep1, end2 - 2 * Math.PI);
            }
            else
            {
                return null;
            }
            // A union of a full turn or more would close the circle, which an arc cannot hold.
            if (to - from >= 2 * Math.PI - 1e-9)
            {
                return null;
            }
            // The axes start at s1 with +Z as normal, so from and to are angles from s1,
            // counter-clockwise.
            XYZ xAxis = (s1 - arc1.Center).Normalize();
            XYZ yAxis = XYZ.BasisZ.CrossProduct(xAxis);
            return uiApp.Application.Create.NewArc(arc1.Center, arc1.Radius, from, to, xAxis, yAxis);
        }
    }
}
