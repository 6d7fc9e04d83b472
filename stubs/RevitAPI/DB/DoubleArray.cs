// Stand-in for the CAD program's API: an array of numbers.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DoubleArray : IEnumerable
    {
        private readonly List<double> m_items = new List<double>();
        public void Append(ref double item) { m_items.Add(item); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
