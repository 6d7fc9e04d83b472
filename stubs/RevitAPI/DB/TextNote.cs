// Stand-in for the CAD program's API: a text note in a view, and how its text is aligned.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        private string m_text = "";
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

        public double Width { get; set; }
        public TextAlignFlags Alignment { get; set; }
    }

    [System.Flags]
    public enum TextAlignFlags
    {
        TEF_ALIGN_LEFT = 0, TEF_ALIGN_TOP = 0, TEF_ALIGN_RIGHT = 0x2, TEF_ALIGN_CENTER = 0x4, TEF_ALIGN_BOTTOM = 0x8, TEF_ALIGN_MIDDLE = 0x10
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
