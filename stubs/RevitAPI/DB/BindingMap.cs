// Stand-in for the CAD program's API: bindings of parameter definitions to categories, and the
// document's map of them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CategorySet : IEnumerable
    {
        private readonly List<Category> m_items = new List<Category>();
        public int Size { get { return m_items.Count; } }
        public bool Contains(Category category) { return m_items.Contains(category); }
        public bool Insert(Category category)
        {
            if (m_items.Contains(category)) return false;
            m_items.Add(category);
            return true;
        }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class Binding { }

    public class ElementBinding : Binding
    {
        public CategorySet Categories { get; set; } = new CategorySet();
    }

    public class InstanceBinding : ElementBinding
    {
        public InstanceBinding(CategorySet categories) { Categories = categories; }
    }

    public partial class BindingMap
    {
        private readonly List<KeyValuePair<Definition, Binding>> m_items = new List<KeyValuePair<Definition, Binding>>();

        public int Size { get { return m_items.Count; } }
        public bool Contains(Definition key) { return m_items.Any(kv => kv.Key.Name == key.Name); }
        public Binding get_Item(Definition key) { return m_items.FirstOrDefault(kv => kv.Key.Name == key.Name).Value; }

        /// <summary>False when the definition is bound already.</summary>
        public bool Insert(Definition key, Binding item)
        {
            if (Contains(key)) return false;
            m_items.Add(new KeyValuePair<Definition, Binding>(key, item));
            return true;
        }

        /// <summary>Replaces the binding of a definition that is bound already.</summary>
        public bool ReInsert(Definition key, Binding item)
        {
            if (!Contains(key)) return false;
            m_items.RemoveAll(kv => kv.Key.Name == key.Name);
            m_items.Add(new KeyValuePair<Definition, Binding>(key, item));
            return true;
        }
    }
}
