// Stand-in for the CAD program's API: a text note's leader (end and elbow points) and the list of
// a note's leaders.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Leader
    {
        public XYZ End { get; set; }
        public XYZ Elbow { get; set; }
    }

    public class LeaderArray : IEnumerable
    {
        private readonly List<Leader> m_items = new List<Leader>();
        public int Size { get { return m_items.Count; } }
        public Leader this[int index] { get { return m_items[index]; } }
        public void Append(Leader leader) { m_items.Add(leader); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
