// Stand-in for the CAD program's API: elements whose geometry meets the given element's. Solids are
// not rebuilt, so the elements' bounding boxes are compared; boxes that only touch (elements meeting
// face to face) do not meet, as solids that share only a face do not intersect. Two floors made from
// a profile meet only where their outlines share some of their inside in plan (the halves of a ramp
// that turns share only an edge, though their boxes overlap).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element m_element;
        private readonly bool m_inverted;

        public ElementIntersectsElementFilter(Element element) : this(element, false) { }

        public ElementIntersectsElementFilter(Element element, bool inverted)
        {
            m_element = element;
            m_inverted = inverted;
        }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ a = m_element.get_BoundingBox(null), b = element.get_BoundingBox(null);
            bool meets = a != null && b != null
                && a.Min.X < b.Max.X && b.Min.X < a.Max.X
                && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y
                && a.Min.Z < b.Max.Z && b.Min.Z < a.Max.Z;
            Floor f = m_element as Floor, g = element as Floor;
            if (meets && f?.Profile != null && g?.Profile != null) meets = Overlap(Outline(f), Outline(g));
            return meets != m_inverted;
        }

        private static List<XYZ> Outline(Floor floor)
        {
            return floor.Profile.Cast<Curve>().Select(c => c.get_EndPoint(0)).ToList();
        }

        /// <summary>
        /// An edge of one crosses an edge of the other, or a point just beside the middle of an edge
        /// lies inside both (one outline within the other, or along it).
        /// </summary>
        private static bool Overlap(List<XYZ> a, List<XYZ> b)
        {
            for (int i = 0; i < a.Count; i++)
                for (int j = 0; j < b.Count; j++)
                    if (Crosses(a[i], a[(i + 1) % a.Count], b[j], b[(j + 1) % b.Count])) return true;
            return Beside(a).Concat(Beside(b)).Any(p => Inside(a, p) && Inside(b, p));
        }

        /// <summary>The points a hair's breadth either side of the middle of each edge.</summary>
        private static IEnumerable<XYZ> Beside(List<XYZ> outline)
        {
            for (int i = 0; i < outline.Count; i++)
            {
                XYZ s = outline[i], e = outline[(i + 1) % outline.Count];
                XYZ middle = new XYZ((s.X + e.X) / 2, (s.Y + e.Y) / 2, 0), across = new XYZ(s.Y - e.Y, e.X - s.X, 0);
                if (across.GetLength() < 1e-9) continue;
                across = across.Normalize() * 1e-4;
                yield return middle + across;
                yield return middle - across;
            }
        }

        /// <summary>Twice the signed area of the triangle o, p, q in plan (positive when it turns left).</summary>
        private static double Turn(XYZ o, XYZ p, XYZ q)
        {
            return (p.X - o.X) * (q.Y - o.Y) - (p.Y - o.Y) * (q.X - o.X);
        }

        /// <summary>The two edges cross at a point inside both (not at an end, nor along each other).</summary>
        private static bool Crosses(XYZ a, XYZ b, XYZ c, XYZ d)
        {
            return Turn(a, b, c) * Turn(a, b, d) < -1e-9 && Turn(c, d, a) * Turn(c, d, b) < -1e-9;
        }

        /// <summary>Strictly inside the outline in plan: a point on an edge is not.</summary>
        private static bool Inside(List<XYZ> outline, XYZ p)
        {
            bool inside = false;
            for (int i = 0, j = outline.Count - 1; i < outline.Count; j = i++)
            {
                XYZ s = outline[j], e = outline[i];
                if (System.Math.Abs(Turn(s, e, p)) < 1e-6 && (s.X - p.X) * (e.X - p.X) + (s.Y - p.Y) * (e.Y - p.Y) <= 1e-9) return false;
                if ((e.Y > p.Y) != (s.Y > p.Y) && p.X < (s.X - e.X) * (p.Y - e.Y) / (s.Y - e.Y) + e.X) inside = !inside;
            }
            return inside;
        }
    }
}
