// Stand-in for the CAD program's API: a text note in a view, and how its text is aligned.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        private string m_text = "";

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
    }
}
