// Stand-in for the CAD program's API: lines and arcs that compute (ends, length, evaluation,
// projection, intersection, transforms).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Lines and arcs compute their own geometry here. Each curve keeps raw start and end
    /// parameters: length along a line, angle on an arc. The shared Curve methods evaluate, project
    /// and intersect through each type's PointAt and ParameterOf. Intersection is worked out only
    /// for line–line, line–arc and arc–arc pairs, and any other pair gives Disjoint with a null
    /// result array.
    /// </summary>
    public enum SetComparisonResult { Disjoint, Overlap, Equal, Subset, Superset, BothEmpty, LeftEmpty, RightEmpty }

    public class GeometryObject
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
    }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public UV UVPoint { get; set; }
        public double Parameter { get; set; }
        public double Distance { get; set; }
    }

    public class IntersectionResultArray : System.Collections.IEnumerable
    {
        private readonly List<IntersectionResult> m_items = new List<IntersectionResult>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IntersectionResult get_Item(int index) { return m_items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public IntersectionResult this[int index] { get { return m_items[index]; } }
        public void Append(IntersectionResult item) { m_items.Add(item); }
        public System.Collections.IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public abstract partial class Curve : GeometryObject
    {
        protected const double Tolerance = 1e-9;
        protected double m_start, m_end;

        public bool IsBound { get; protected set; } = true;
        public Reference Reference { get { return null; } }

        /// <summary>The point at a raw parameter.</summary>
        protected abstract XYZ PointAt(double parameter);
        /// <summary>The raw parameter of the point nearest to <paramref name="point"/>, unclamped for unbound curves.</summary>
        protected abstract double ParameterOf(XYZ point);
        protected abstract Curve Copy();
        public abstract Curve get_Transformed(Transform transform);

        public XYZ get_EndPoint(int index) { return PointAt(index == 0 ? m_start : m_end); }
        public XYZ GetEndPoint(int index) { return get_EndPoint(index); }
        public double get_EndParameter(int index) { return index == 0 ? m_start : m_end; }
        public double GetEndParameter(int index) { return get_EndParameter(index); }
        public virtual double Length { get { return IsBound ? ArcLength(m_start, m_end) : double.PositiveInfinity; } }
        public double ApproximateLength { get { return Length; } }
        protected abstract double ArcLength(double from, double to);

        public XYZ Evaluate(double parameter, bool normalized)
        {
            return PointAt(normalized ? m_start + parameter * (m_end - m_start) : parameter);
        }

        public double ComputeNormalizedParameter(double rawParameter) { return (rawParameter - m_start) / (m_end - m_start); }
        public double ComputeRawParameter(double normalizedParameter) { return m_start + normalizedParameter * (m_end - m_start); }

        public IntersectionResult Project(XYZ point)
        {
            double t = ParameterOf(point);
            if (IsBound && !Within(t))
                t = PointAt(m_start).DistanceTo(point) <= PointAt(m_end).DistanceTo(point) ? m_start : m_end;
            XYZ p = PointAt(t);
            return new IntersectionResult { XYZPoint = p, Parameter = t, Distance = p.DistanceTo(point) };
        }

        public double Distance(XYZ point) { return Project(point).Distance; }

        public bool IsInside(double parameter) { return !IsBound || Within(parameter); }

        protected virtual bool Within(double t)
        {
            double lo = Math.Min(m_start, m_end), hi = Math.Max(m_start, m_end);
            return t >= lo - 1e-9 && t <= hi + 1e-9;
        }

        public void MakeBound(double start, double end) { m_start = start; m_end = end; IsBound = true; }
        public void MakeUnbound() { IsBound = false; }
        public Curve Clone() { return Copy(); }
        public Curve CreateTransformed(Transform transform) { return get_Transformed(transform); }

        public IList<XYZ> Tessellate()
        {
            // Arcs always give 25 evenly spaced points here, whatever their radius or sweep, where
            // Revit picks the point count from its own tessellation tolerance.
            int n = this is Line ? 1 : 24;
            List<XYZ> points = new List<XYZ>();
            for (int i = 0; i <= n; i++) points.Add(Evaluate((double)i / n, true));
            return points;
        }

        public SetComparisonResult Intersect(Curve other)
        {
            IntersectionResultArray results;
            return Intersect(other, out results);
        }

        /// <summary>As in the program, <paramref name="resultArray"/> is null where the curves do not meet.</summary>
        public SetComparisonResult Intersect(Curve other, out IntersectionResultArray resultArray)
        {
            SetComparisonResult r = IntersectInto(other, out resultArray);
            if (resultArray.IsEmpty) resultArray = null;
            return r;
        }

        private SetComparisonResult IntersectInto(Curve other, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            if (this is Line a && other is Line b) return IntersectLines(a, b, results);
            List<XYZ> candidates = new List<XYZ>();
            if (this is Arc arc1 && other is Line line1) candidates = arc1.CrossPoints(line1);
            else if (this is Line line2 && other is Arc arc2) candidates = arc2.CrossPoints(line2);
            else if (this is Arc x && other is Arc y)
            {
                if (x.Center.IsAlmostEqualTo(y.Center, 1e-9) && Math.Abs(x.Radius - y.Radius) < 1e-9) return SetComparisonResult.Overlap;
                candidates = x.CrossPoints(y);
            }
            foreach (XYZ p in candidates)
            {
                if (Distance(p) < 1e-6 && other.Distance(p) < 1e-6)
                    results.Append(new IntersectionResult { XYZPoint = p, Parameter = ParameterOf(p) });
            }
            return results.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }

        private static SetComparisonResult IntersectLines(Line a, Line b, IntersectionResultArray results)
        {
            XYZ d1 = a.Direction, d2 = b.Direction, w = b.Origin - a.Origin;
            XYZ n = d1.CrossProduct(d2);
            if (n.GetLength() < 1e-9)
            {
                // Parallel: collinear lines overlap where their parameter ranges do.
                if (w.CrossProduct(d1).GetLength() > 1e-6) return SetComparisonResult.Disjoint;
                if (!a.IsBound || !b.IsBound) return SetComparisonResult.Overlap;
                double s0 = a.ParameterOf(b.get_EndPoint(0)), s1 = a.ParameterOf(b.get_EndPoint(1));
                double lo = Math.Min(s0, s1), hi = Math.Max(s0, s1), alo = a.m_start, ahi = a.m_end;
                if (hi < alo - 1e-9 || lo > ahi + 1e-9) return SetComparisonResult.Disjoint;
                if (Math.Abs(hi - alo) < 1e-9 || Math.Abs(lo - ahi) < 1e-9)
                {
                    XYZ touch = a.PointAt(Math.Abs(hi - alo) < 1e-9 ? alo : ahi);
                    results.Append(new IntersectionResult { XYZPoint = touch, Parameter = a.ParameterOf(touch) });
                    return SetComparisonResult.Overlap;
                }
                if (Math.Abs(lo - alo) < 1e-9 && Math.Abs(hi - ahi) < 1e-9) return SetComparisonResult.Equal;
                if (lo >= alo - 1e-9 && hi <= ahi + 1e-9) return SetComparisonResult.Superset;
                if (lo <= alo + 1e-9 && hi >= ahi - 1e-9) return SetComparisonResult.Subset;
                return SetComparisonResult.Overlap;
            }
            if (Math.Abs(w.DotProduct(n)) > 1e-6 * n.GetLength()) return SetComparisonResult.Disjoint;
            double t = w.CrossProduct(d2).DotProduct(n) / n.DotProduct(n);
            XYZ p = a.Origin + d1 * t;
            double u = b.ParameterOf(p);
            if (!a.IsInside(t) || !b.IsInside(u)) return SetComparisonResult.Disjoint;
            results.Append(new IntersectionResult { XYZPoint = p, Parameter = t });
            return SetComparisonResult.Overlap;
        }
    }

    public class Line : Curve
    {
        private Line(XYZ origin, XYZ direction, double start, double end, bool bound)
        {
            Origin = origin; Direction = direction.Normalize(); m_start = start; m_end = end; IsBound = bound;
        }

        public XYZ Origin { get; }
        public XYZ Direction { get; }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            // Only lines shorter than 1e-9 are refused here, while Revit refuses any line shorter
            // than its short curve tolerance, which is far larger, so very short lines that Revit
            // would reject are built without error in this stub.
            if (start.DistanceTo(end) < 1e-9)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The curve is too short.");
            return new Line(start, end - start, 0, start.DistanceTo(end), true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) { return new Line(origin, direction, 0, 0, false); }
        public static Line get_Bound(XYZ start, XYZ end) { return CreateBound(start, end); }
        public static Line get_Unbound(XYZ origin, XYZ direction) { return CreateUnbound(origin, direction); }

        protected override XYZ PointAt(double parameter) { return Origin + Direction * parameter; }
        protected override double ParameterOf(XYZ point) { return (point - Origin).DotProduct(Direction); }
        protected override double ArcLength(double from, double to) { return Math.Abs(to - from); }
        protected override Curve Copy() { return new Line(Origin, Direction, m_start, m_end, IsBound); }

        public override Curve get_Transformed(Transform transform)
        {
            return new Line(transform.OfPoint(Origin), transform.OfVector(Direction), m_start * transform.Scale, m_end * transform.Scale, IsBound);
        }
    }

    public class Arc : Curve
    {
        private Arc(XYZ center, double radius, double start, double end, XYZ xAxis, XYZ yAxis)
        {
            Center = center; Radius = radius; XDirection = xAxis.Normalize(); YDirection = yAxis.Normalize();
            m_start = start; m_end = end;
        }

        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal { get { return XDirection.CrossProduct(YDirection); } }

        /// <summary>
        /// This stub checks nothing and builds the arc as given, where Revit throws when the radius
        /// is not positive or the end angle is not greater than the start angle.
        /// </summary>
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            return new Arc(center, radius, startAngle, endAngle, xAxis, yAxis);
        }

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            return new Arc(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);
        }

        /// <summary>The arc from one end through a point on it to the other end.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = pointOnArc - end0, b = end1 - end0;
            XYZ n = a.CrossProduct(b);
            if (n.GetLength() < 1e-12) throw new Autodesk.Revit.Exceptions.ArgumentException("The points are collinear.");
            XYZ center = end0 + (n.CrossProduct(a) * b.DotProduct(b) + b.CrossProduct(n) * a.DotProduct(a)) / (2 * n.DotProduct(n));
            double radius = center.DistanceTo(end0);
            XYZ normal = n.Normalize();
            XYZ x = (end0 - center).Normalize();
            XYZ y = normal.CrossProduct(x);
            Arc arc = new Arc(center, radius, 0, 0, x, y);
            double mid = arc.ParameterOf(pointOnArc), end = arc.ParameterOf(end1);
            if (mid > end)
            {
                // Pass the other way round: flip the normal.
                y = y.Negate();
                arc = new Arc(center, radius, 0, 0, x, y);
                end = arc.ParameterOf(end1);
            }
            arc.m_end = end;
            return arc;
        }

        protected override XYZ PointAt(double angle) { return Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle)); }

        protected override double ParameterOf(XYZ point)
        {
            XYZ v = point - Center;
            double angle = Math.Atan2(v.DotProduct(YDirection), v.DotProduct(XDirection));
            if (angle < m_start - 1e-9) angle += 2 * Math.PI;
            return angle;
        }

        protected override double ArcLength(double from, double to) { return Math.Abs(to - from) * Radius; }
        protected override Curve Copy() { return new Arc(Center, Radius, m_start, m_end, XDirection, YDirection) { IsBound = IsBound }; }

        public override Curve get_Transformed(Transform transform)
        {
            return new Arc(transform.OfPoint(Center), Radius * transform.Scale, m_start, m_end, transform.OfVector(XDirection), transform.OfVector(YDirection)) { IsBound = IsBound };
        }

        internal List<XYZ> CrossPoints(Line line)
        {
            // In the arc's plane: solve |o + d t - c| = r.
            List<XYZ> result = new List<XYZ>();
            XYZ o = line.Origin - Center, d = line.Direction;
            double b = 2 * o.DotProduct(d), c = o.DotProduct(o) - Radius * Radius, disc = b * b - 4 * c;
            if (disc < -1e-9) return result;
            disc = Math.Sqrt(Math.Max(0, disc));
            foreach (double t in disc < 1e-9 ? new[] { -b / 2 } : new[] { (-b - disc) / 2, (-b + disc) / 2 })
                result.Add(line.Origin + d * t);
            return result;
        }

        internal List<XYZ> CrossPoints(Arc other)
        {
            List<XYZ> result = new List<XYZ>();
            XYZ d = other.Center - Center;
            double dist = d.GetLength();
            if (dist < 1e-12 || dist > Radius + other.Radius + 1e-9 || dist < Math.Abs(Radius - other.Radius) - 1e-9) return result;
            double a = (Radius * Radius - other.Radius * other.Radius + dist * dist) / (2 * dist);
            double h = Math.Sqrt(Math.Max(0, Radius * Radius - a * a));
            XYZ u = d / dist, mid = Center + u * a, perp = Normal.CrossProduct(u);
            result.Add(mid + perp * h);
            if (h > 1e-9) result.Add(mid - perp * h);
            return result;
        }
    }
}
