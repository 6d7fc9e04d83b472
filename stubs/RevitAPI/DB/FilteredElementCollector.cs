// Stand-in for the CAD program's API: the collector filters what the document holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
        public bool PassesFilter(Document document, ElementId id) { return PassesFilter(document.GetElement(id)); }
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId m_category;
        private readonly bool m_inverted;
        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) { m_category = categoryId; m_inverted = inverted; }
        public override bool PassesFilter(Element element) { return (element.Category != null && element.Category.Id == m_category) != m_inverted; }
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type m_type;
        private readonly bool m_inverted;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) { m_type = type; m_inverted = inverted; }
        public override bool PassesFilter(Element element) { return m_type.IsInstanceOfType(element) != m_inverted; }
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool m_inverted;
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) { m_inverted = inverted; }
        public override bool PassesFilter(Element element) { return (element is ElementType) != m_inverted; }
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> m_filters;
        public LogicalOrFilter(ElementFilter a, ElementFilter b) { m_filters = new List<ElementFilter> { a, b }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { m_filters = new List<ElementFilter>(filters); }
        public override bool PassesFilter(Element element) { return m_filters.Any(f => f.PassesFilter(element)); }
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly List<ElementFilter> m_filters;
        public LogicalAndFilter(ElementFilter a, ElementFilter b) { m_filters = new List<ElementFilter> { a, b }; }
        public LogicalAndFilter(IList<ElementFilter> filters) { m_filters = new List<ElementFilter>(filters); }
        public override bool PassesFilter(Element element) { return m_filters.All(f => f.PassesFilter(element)); }
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document m_doc;
        private IEnumerable<Element> m_items;

        public FilteredElementCollector(Document document)
        {
            m_doc = document;
            m_items = document.Elements;
        }

        /// <summary>The elements visible in a view: here, those of its level or of none.</summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            View view = document.GetElement(viewId) as View;
            m_items = m_items.Where(e => !(e is ElementType) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId));
            if (view?.GenLevel != null)
                m_items = m_items.Where(e => e.LevelId == ElementId.InvalidElementId || e.LevelId == view.GenLevel.Id);
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> ids) : this(document)
        {
            HashSet<int> set = new HashSet<int>(ids.Select(i => i.IntegerValue));
            m_items = m_items.Where(e => set.Contains(e.Id.IntegerValue));
        }

        private FilteredElementCollector Where(Func<Element, bool> pass)
        {
            m_items = m_items.Where(pass).ToList();
            return this;
        }

        /// <summary>
        /// Any class matches here; Revit's OfClass and ElementClassFilter throw instead for some
        /// API classes that are not native element classes, such as Room, which must be collected
        /// through their native base class.
        /// </summary>
        public FilteredElementCollector OfClass(Type type) { return Where(e => type.IsInstanceOfType(e)); }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { return OfCategoryId(new ElementId(category)); }
        public FilteredElementCollector OfCategoryId(ElementId id) { return Where(e => e.Category != null && e.Category.Id == id); }
        public FilteredElementCollector WherePasses(ElementFilter filter) { return Where(filter.PassesFilter); }
        public FilteredElementCollector WhereElementIsElementType() { return Where(e => e is ElementType); }
        public FilteredElementCollector WhereElementIsNotElementType() { return Where(e => !(e is ElementType)); }
        public FilteredElementCollector Excluding(ICollection<ElementId> ids) { return Where(e => !ids.Contains(e.Id)); }

        /// <summary>
        /// With no filter applied this stub gives every element of the document, unlike Revit,
        /// which throws when a collector is read before any filter has been applied.
        /// </summary>
        public IList<Element> ToElements() { return m_items.ToList(); }
        public ICollection<ElementId> ToElementIds() { return m_items.Select(e => e.Id).ToList(); }
        public Element FirstElement() { return m_items.FirstOrDefault(); }
        public ElementId FirstElementId() { return m_items.FirstOrDefault()?.Id ?? ElementId.InvalidElementId; }
        public int GetElementCount() { return m_items.Count(); }

        public IEnumerator<Element> GetEnumerator() { return m_items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class ElementSet : IEnumerable
    {
        private readonly List<Element> m_items = new List<Element>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public bool Insert(Element element)
        {
            if (m_items.Contains(element)) return false;
            m_items.Add(element);
            return true;
        }
        public bool Erase(Element element) { return m_items.Remove(element); }
        public bool Contains(Element element) { return m_items.Contains(element); }
        public void Clear() { m_items.Clear(); }
        public IEnumerator GetEnumerator() { return m_items.ToList().GetEnumerator(); }
        public ElementSetIterator ForwardIterator() { return new ElementSetIterator(m_items); }
    }

    public class ElementSetIterator
    {
        private readonly List<Element> m_items;
        private int m_index = -1;
        internal ElementSetIterator(List<Element> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public object Current { get { return m_items[m_index]; } }
    }
}
