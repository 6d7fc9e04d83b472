// Stand-in for the CAD program's API: the document's text note types and dimension types, and a
// dimension type's styles.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class TextNoteTypeSet : IEnumerable
    {
        private readonly List<TextNoteType> m_items;
        internal TextNoteTypeSet(IEnumerable<TextNoteType> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class DimensionTypeSet : IEnumerable
    {
        private readonly List<DimensionType> m_items;
        internal DimensionTypeSet(IEnumerable<DimensionType> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, LinearFixed, SpotElevation, SpotCoordinate, Diameter, SpotSlope, AlignmentStationLabel }

    public partial class Document
    {
        public TextNoteTypeSet TextNoteTypes { get { return new TextNoteTypeSet(Elements.OfType<TextNoteType>()); } }
        public DimensionTypeSet DimensionTypes { get { return new DimensionTypeSet(Elements.OfType<DimensionType>()); } }
    }
}
