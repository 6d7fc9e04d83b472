// Stand-in for the CAD program's API: creating a text note in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public TextNote NewTextNote(View view, XYZ origin, XYZ baseVec, XYZ upVec, double lineWidth, TextAlignFlags textAlign, string strText)
        {
            TextNote note = Doc.Add(new TextNote { OwnerViewId = view.Id, Location = new LocationPoint(origin), Width = lineWidth, Alignment = textAlign });
            note.Text = strText;
            return note;
        }
    }
}
