using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.Ramp.Utils
{
    /// <summary>
    /// 双线: offsets a chain of centre curves (lines and arcs, end to end) by a left and a right
    /// width each, and clips neighbouring edges at their intersections so that the edges stay joined.
    /// </summary>
    public class DoubleLineCliper
    {
        private Autodesk.Revit.ApplicationServices.Application m_App;

        public DoubleLineCliper(Autodesk.Revit.ApplicationServices.Application app)
        {
            m_App = app;
        }

        public List<ThreeLine> CalculaterDoubleLine(List<Curve> curves, List<double> leftWidths, List<double> rightWidths)
        {
            List<XYZ[]> lefts = new List<XYZ[]>();
            List<XYZ[]> rights = new List<XYZ[]>();
            for (int i = 0; i < curves.Count; i++)
            {
                lefts.Add(OffsetPoints(curves[i], leftWidths[i]));
                rights.Add(OffsetPoints(curves[i], -rightWidths[i]));
            }
            for (int i = 1; i < curves.Count; i++)
            {
                Clip(curves[i - 1], curves[i], lefts[i - 1], lefts[i]);
                Clip(curves[i - 1], curves[i], rights[i - 1], rights[i]);
            }
            List<ThreeLine> thrLines = new List<ThreeLine>();
            for (int i = 0; i < curves.Count; i++)
            {
                thrLines.Add(new ThreeLine(MakeCurve(curves[i], lefts[i]), curves[i], MakeCurve(curves[i], rights[i]), i));
            }
            return thrLines;
        }

        /// <summary>The start, end and middle of the curve moved to its left by offset (to its right when negative).</summary>
        private XYZ[] OffsetPoints(Curve curve, double offset)
        {
            return new XYZ[] { OffsetPoint(curve, 0.0, offset), OffsetPoint(curve, 1.0, offset), OffsetPoint(curve, 0.5, offset) };
        }

        private XYZ OffsetPoint(Curve curve, double parameter, double offset)
        {
            XYZ point = curve.Evaluate(parameter, true);
            XYZ tangent = curve.Evaluate(System.Math.Min(parameter + 1e-4, 1.0), true) - curve.Evaluate(System.Math.Max(parameter - 1e-4, 0.0), true);
            XYZ left = XYZ.BasisZ.CrossProduct(new XYZ(tangent.X, tangent.Y, 0)).Normalize();
            return point + left * offset;
        }

        /// <summary>Moves the shared end of two neighbouring edges to where the edges (extended) meet.</summary>
        private void Clip(Curve curve1, Curve curve2, XYZ[] edge1, XYZ[] edge2)
        {
            Curve c1 = MakeCurve(curve1, edge1);
            Curve c2 = MakeCurve(curve2, edge2);
            XYZ joint = Geometry.CalculatMidPoint(edge1[1], edge2[0]);
            XYZ intersect = Geometry.IntersectWithTwoCurves(c1, c2, joint, true, true, m_App);
            if (intersect == null)
            {
                return;
            }
            edge1[1] = intersect;
            edge2[0] = intersect;
        }

        private Curve MakeCurve(Curve centerCurve, XYZ[] points)
        {
            if (centerCurve is Arc)
            {
                return m_App.Create.NewArc(points[0], points[1], points[2]);
            }
            return m_App.Create.NewLineBound(points[0], points[1]);
        }
    }
}
