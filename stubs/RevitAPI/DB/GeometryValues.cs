// Stand-in for the CAD program's API: planes, boxes, curve collections and geometry containers.
// Solids and faces are not rebuilt.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Plane : GeometryObject
    {
        public Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize();
            Origin = origin;
            XYZ helper = System.Math.Abs(Normal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            XVec = helper.CrossProduct(Normal).Normalize();
            if (Normal.IsAlmostEqualTo(XYZ.BasisZ)) XVec = XYZ.BasisX;
            YVec = Normal.CrossProduct(XVec);
        }

        public Plane(XYZ xVec, XYZ yVec, XYZ origin)
        {
            XVec = xVec.Normalize(); YVec = yVec.Normalize(); Origin = origin; Normal = XVec.CrossProduct(YVec).Normalize();
        }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) { return new Plane(normal, origin); }

        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
        public XYZ get_Bounds(int index) { return index == 0 ? Min : Max; }
    }

    public partial class CurveArray : IEnumerable
    {
        private readonly List<Curve> m_items = new List<Curve>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Append(Curve curve) { m_items.Add(curve); }
        public Curve get_Item(int index) { return m_items[index]; }
        public void Clear() { m_items.Clear(); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> m_items = new List<CurveArray>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Append(CurveArray array) { m_items.Add(array); }
        public CurveArray get_Item(int index) { return m_items[index]; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_items = new List<Curve>();
        public static CurveLoop Create(IList<Curve> curves)
        {
            CurveLoop loop = new CurveLoop();
            foreach (Curve c in curves) loop.Append(c);
            return loop;
        }
        /// <summary>
        /// Curves are kept as given, with no check that each starts where the last one ended,
        /// unlike Revit, which throws when a curve appended to a loop is not contiguous.
        /// </summary>
        public void Append(Curve curve) { m_items.Add(curve); }
        public int NumberOfCurves() { return m_items.Count; }
        public bool IsOpen()
        {
            return m_items.Count == 0 || !m_items.Last().get_EndPoint(1).IsAlmostEqualTo(m_items[0].get_EndPoint(0), 1e-6);
        }
        public double GetExactLength() { return m_items.Sum(c => c.Length); }
        public IEnumerator<Curve> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_items = new List<GeometryObject>();
        internal void Add(GeometryObject item) { m_items.Add(item); }
        public IEnumerator<GeometryObject> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public GeometryElement GetTransformed(Transform transform)
        {
            GeometryElement g = new GeometryElement();
            // Only curves are moved; solids, points and other objects are kept as they are, unlike
            // Revit, which transforms every object of the element.
            foreach (GeometryObject o in m_items) g.Add(o is Curve c ? c.get_Transformed(transform) : o);
            return g;
        }
    }
}
