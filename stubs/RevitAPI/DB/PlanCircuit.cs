// Stand-in for the CAD program's API: a closed region of a plan, bounded by wall location lines
// (its corners in order, counter-clockwise).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class PlanCircuit
    {
        internal PlanCircuit(IList<XYZ> corners, Level level) { Corners = corners; Level = level; }

        internal Level Level { get; }

        /// <summary>Stand-in only: the region's corners.</summary>
        internal IList<XYZ> Corners { get; }

        public double Area
        {
            get
            {
                double twice = 0;
                for (int i = 0; i < Corners.Count; i++)
                {
                    XYZ a = Corners[i], b = Corners[(i + 1) % Corners.Count];
                    twice += a.X * b.Y - b.X * a.Y;
                }
                return twice / 2;
            }
        }

        /// <summary>Stand-in only: the mean of the corners, inside a convex region.</summary>
        internal XYZ Centre
        {
            get { return new XYZ(Corners.Average(p => p.X), Corners.Average(p => p.Y), Corners.Average(p => p.Z)); }
        }

        public bool IsRoomLocated { get; internal set; }
    }

    public class PlanCircuitSet : IEnumerable<PlanCircuit>
    {
        private readonly List<PlanCircuit> m_items;
        internal PlanCircuitSet(List<PlanCircuit> items) { m_items = items; }
        public IEnumerator<PlanCircuit> GetEnumerator() { return m_items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
