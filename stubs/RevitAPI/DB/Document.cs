// Stand-in for the CAD program's API: the document, held in memory as elements by id.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly SortedDictionary<int, Element> m_elements = new SortedDictionary<int, Element>();
        private int m_nextId = 1;
        private readonly Stack<Tuple<Dictionary<int, Element>, Dictionary<int, Element>, int, Action>> m_saved =
            new Stack<Tuple<Dictionary<int, Element>, Dictionary<int, Element>, int, Action>>();

        /// <summary>Stand-in only: a new, empty document.</summary>
        public Document() { }

        public Autodesk.Revit.ApplicationServices.Application Application { get; set; }
        public string Title { get; set; } = "Project1";
        public string PathName { get; set; } = "";
        public bool IsFamilyDocument { get; set; }
        public bool IsModified { get; internal set; }
        /// <summary>
        /// Always false in this stub, unlike the Revit API, where a document that is read-only
        /// reports true.
        /// </summary>
        public bool IsReadOnly { get { return false; } }
        public View ActiveView { get; set; }
        private Settings m_settings;
        public Settings Settings { get { return m_settings ?? (m_settings = new Settings { Document = this }); } }
        public Autodesk.Revit.Creation.Document Create { get { return new Autodesk.Revit.Creation.Document(this); } }

        /// <summary>The transaction now open on this document, if any.</summary>
        internal Transaction OpenTransaction { get; set; }

        public bool IsModifiable { get { return OpenTransaction != null; } }

        /// <summary>Stand-in only: all the elements that the document holds, by id.</summary>
        public IEnumerable<Element> Elements { get { return m_elements.Values; } }

        /// <summary>Stand-in only: adds an element, giving it the next id (or the id it names when <paramref name="id"/> is set).</summary>
        public Element AddElement(Element element, int id = 0)
        {
            if (id <= 0) id = m_nextId;
            m_nextId = Math.Max(m_nextId, id + 1);
            element.Id = new ElementId(id);
            element.Document = this;
            m_elements[id] = element;
            IsModified = true;
            return element;
        }

        /// <summary>Adds what a creation call makes; only inside a transaction, as the program requires.</summary>
        internal T Add<T>(T element) where T : Element
        {
            CheckModifiable();
            AddElement(element);
            return element;
        }

        internal bool Contains(Element element)
        {
            Element e;
            return m_elements.TryGetValue(element.Id.IntegerValue, out e) && ReferenceEquals(e, element);
        }

        internal void CheckModifiable()
        {
            if (!IsModifiable)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("Attempt to modify the model outside of transaction.");
        }

        public Element GetElement(ElementId id)
        {
            Element e;
            return id != null && m_elements.TryGetValue(id.IntegerValue, out e) ? e : null;
        }

        public Element GetElement(string uniqueId)
        {
            return m_elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        }

        public Element GetElement(Reference reference)
        {
            return reference == null ? null : GetElement(reference.ElementId);
        }

        public ICollection<ElementId> Delete(ElementId id)
        {
            CheckModifiable();
            List<ElementId> deleted = new List<ElementId>();
            Element e;
            if (m_elements.TryGetValue(id.IntegerValue, out e))
            {
                m_elements.Remove(id.IntegerValue);
                deleted.Add(id);
                // What stands on the deleted element goes with it, as in the program, and a group's members with the group.
                foreach (Element dependent in m_elements.Values.Where(x => x.TypeId == id || x.GroupId == id || (x is FamilyInstance fi && fi.HostId == id) || (x is IndependentTag tag && tag.TaggedLocalElementId == id)).ToList())
                    deleted.AddRange(Delete(dependent.Id));
            }
            IsModified = true;
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> ids)
        {
            List<ElementId> deleted = new List<ElementId>();
            foreach (ElementId id in ids.ToList()) deleted.AddRange(Delete(id));
            return deleted;
        }

        public ICollection<ElementId> Delete(Element element) { return Delete(element.Id); }

        /// <summary>
        /// Does nothing in this stub, whereas the Revit API brings the model's geometry and
        /// dependent values up to date; here the values set on elements simply stand as they are.
        /// </summary>
        public void Regenerate() { }

        public bool Save() { ModelFile.Save(this, PathName); IsModified = false; return true; }
        /// <summary>
        /// Closes nothing and ignores saveModified in this stub; in the Revit API the document is
        /// closed, and is saved first when saveModified is true and it has changes.
        /// </summary>
        public bool Close(bool saveModified) { return true; }
        public bool Close() { return true; }

        internal void BeginChanges()
        {
            m_saved.Push(Tuple.Create(new Dictionary<int, Element>(m_elements),
                m_elements.ToDictionary(kv => kv.Key, kv => kv.Value.Snapshot()), m_nextId,
                ConnectorManager.Snapshot(m_elements.Values)));
        }

        internal void RollBackChanges()
        {
            var saved = m_saved.Pop();
            m_elements.Clear();
            foreach (KeyValuePair<int, Element> kv in saved.Item1)
            {
                kv.Value.Restore(saved.Item2[kv.Key]);
                m_elements[kv.Key] = kv.Value;
            }
            m_nextId = saved.Item3;
            saved.Item4();
        }

        internal void KeepChanges() { m_saved.Pop(); }
    }
}
