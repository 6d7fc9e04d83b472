// Stand-in for the CAD program's API: creation of text notes in a view, of the document's first
// text note type (the default one).
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public TextNote NewTextNote(View view, XYZ origin, XYZ baseVec, XYZ upVec, double lineWidth, TextAlignFlags textAlign, string strText)
        {
            // This stub ignores the base and up vectors and the alignment, which the program uses
            // to orient and align the note.
            TextNote note = new TextNote
            {
                Location = new LocationPoint(origin),
                OwnerViewId = view.Id,
                TypeId = Doc.Elements.OfType<TextNoteType>().Select(t => t.Id).FirstOrDefault() ?? ElementId.InvalidElementId
            };
            note.Text = strText;
            note.Width = lineWidth;
            return Doc.Add(note);
        }

        public TextNote NewTextNote(View view, XYZ origin, XYZ baseVec, XYZ upVec, double lineWidth, TextAlignFlags textAlign,
            TextNoteLeaderTypes leaderType, TextNoteLeaderStyles leaderStyle, XYZ leaderEnd, XYZ leaderElbow, string strText)
        {
            TextNote note = NewTextNote(view, origin, baseVec, upVec, lineWidth, textAlign, strText);
            note.Leaders.Append(new Leader { End = leaderEnd, Elbow = leaderElbow });
            return note;
        }
    }
}
