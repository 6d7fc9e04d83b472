// Stand-in for the CAD program's API: picking takes the next item from a queue that the host
// fills; an empty queue throws OperationCanceledException, as the user's Esc would. A picked
// element carries the point where it was picked (given, or else its location).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    /// <summary>
    /// Each pick takes the next entry of the shared Picks queue in order, ignoring object type,
    /// prompt and snap settings; the selection is a plain list of ids that SetElementIds replaces
    /// and the Elements set edits.
    /// </summary>
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement, Subelement }
    public enum ObjectSnapTypes { None = 0, Endpoints = 1, Midpoints = 2, Nearest = 4, WorkPlaneGrid = 8, Intersections = 16, Centers = 32, Perpendicular = 64, Tangents = 128, Quadrants = 256, Points = 512 }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public partial class Selection
    {
        /// <summary>Stand-in only: what the user will pick next, in order (element ids, points, or lists of element ids).</summary>
        public static readonly Queue<object> Picks = new Queue<object>();

        private readonly Document m_doc;
        private readonly List<ElementId> m_selected = new List<ElementId>();

        public Selection(Document document) { m_doc = document; }

        private object Next()
        {
            if (Picks.Count == 0) throw new Autodesk.Revit.Exceptions.OperationCanceledException();
            return Picks.Dequeue();
        }

        private Reference NextReference(ISelectionFilter filter)
        {
            object item = Next();
            Reference r = item as Reference ?? Picked(m_doc.GetElement((ElementId)item));
            Element e = m_doc.GetElement(r.ElementId);
            // A disallowed element ends the pick with a cancel here, where the program refuses it
            // and lets the user keep picking.
            if (filter != null && !filter.AllowElement(e))
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The picked element is not allowed.");
            return r;
        }

        private IList<Reference> NextReferences(ISelectionFilter filter)
        {
            object item = Next();
            IEnumerable<ElementId> ids = item as IEnumerable<ElementId> ?? new[] { (ElementId)item };
            // Elements the filter refuses are dropped from the result without a throw.
            return ids.Select(id => m_doc.GetElement(id))
                .Where(e => filter == null || filter.AllowElement(e))
                .Select(Picked).ToList();
        }

        /// <summary>An element picked by id alone: picked at its location (its point, or its curve's middle).</summary>
        private static Reference Picked(Element e)
        {
            Location location = e.Location;
            return new Reference(e) { GlobalPoint = location is LocationPoint lp ? lp.Point : location is LocationCurve lc ? lc.Curve.Evaluate(0.5, true) : null };
        }

        public Reference PickObject(ObjectType type) { return NextReference(null); }
        public Reference PickObject(ObjectType type, string prompt) { return NextReference(null); }
        public Reference PickObject(ObjectType type, ISelectionFilter filter) { return NextReference(filter); }
        public Reference PickObject(ObjectType type, ISelectionFilter filter, string prompt) { return NextReference(filter); }

        public IList<Reference> PickObjects(ObjectType type) { return NextReferences(null); }
        public IList<Reference> PickObjects(ObjectType type, string prompt) { return NextReferences(null); }
        public IList<Reference> PickObjects(ObjectType type, ISelectionFilter filter) { return NextReferences(filter); }
        public IList<Reference> PickObjects(ObjectType type, ISelectionFilter filter, string prompt) { return NextReferences(filter); }

        public IList<Element> PickElementsByRectangle() { return NextReferences(null).Select(r => m_doc.GetElement(r)).ToList(); }
        public IList<Element> PickElementsByRectangle(string prompt) { return PickElementsByRectangle(); }
        public IList<Element> PickElementsByRectangle(ISelectionFilter filter) { return NextReferences(filter).Select(r => m_doc.GetElement(r)).ToList(); }
        public IList<Element> PickElementsByRectangle(ISelectionFilter filter, string prompt) { return PickElementsByRectangle(filter); }

        public XYZ PickPoint() { return (XYZ)Next(); }
        public XYZ PickPoint(string prompt) { return (XYZ)Next(); }
        public XYZ PickPoint(ObjectSnapTypes snapSettings) { return (XYZ)Next(); }
        public XYZ PickPoint(ObjectSnapTypes snapSettings, string prompt) { return (XYZ)Next(); }

        /// <summary>The elements now selected (the older interface's set).</summary>
        public SelElementSet Elements
        {
            get
            {
                SelElementSet set = new SelElementSet(m_selected);
                foreach (ElementId id in m_selected) set.Insert(m_doc.GetElement(id));
                return set;
            }
        }

        public ICollection<ElementId> GetElementIds() { return m_selected.ToList(); }

        public void SetElementIds(ICollection<ElementId> ids)
        {
            m_selected.Clear();
            m_selected.AddRange(ids);
        }
    }
}
