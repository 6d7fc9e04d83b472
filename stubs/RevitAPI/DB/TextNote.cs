// Stand-in for the CAD program's API: text notes, placed at a point of one view, with their
// text, width, type and leaders.
namespace Autodesk.Revit.DB
{
    public class TextElement : Element
    {
        private string m_text = "";
        private double m_width;

        public string Text
        {
            get { return m_text; }
            set { Document?.CheckModifiable(); m_text = value; }
        }

        /// <summary>The insertion point: the note's location.</summary>
        public XYZ Coord
        {
            get { return (Location as LocationPoint)?.Point; }
            set { Document?.CheckModifiable(); Location = new LocationPoint(value); }
        }

        public double Width
        {
            get { return m_width; }
            set { Document?.CheckModifiable(); m_width = value; }
        }
    }

    public partial class TextNote : TextElement
    {
        public TextNoteType TextNoteType
        {
            get { return Document?.GetElement(TypeId) as TextNoteType; }
            set { Document?.CheckModifiable(); TypeId = value.Id; }
        }

        public LeaderArray Leaders { get; } = new LeaderArray();
    }
}
