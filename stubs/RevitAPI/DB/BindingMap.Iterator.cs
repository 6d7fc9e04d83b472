// Stand-in for the CAD program's API: bindings under a parameter group, and walking the map.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class BindingMap
    {
        internal IEnumerable<Definition> Definitions { get { return m_items.Select(kv => kv.Key).ToList(); } }

        /// <summary>
        /// These overloads ignore the group in this stub, unlike the program, which shows the bound
        /// parameter under that group.
        /// </summary>
        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup) { return Insert(key, item); }

        public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup) { return ReInsert(key, item); }

        public DefinitionBindingMapIterator ForwardIterator() { return new DefinitionBindingMapIterator(m_items.ToList()); }
    }

    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> m_items;
        private int m_index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public Definition Key { get { return m_items[m_index].Key; } }
        public Binding Current { get { return m_items[m_index].Value; } }
    }
}
