// Stand-in for the CAD program's API: the document's text types.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public TextNoteTypeSet TextNoteTypes
        {
            get
            {
                TextNoteTypeSet set = new TextNoteTypeSet();
                foreach (TextNoteType type in Elements.OfType<TextNoteType>()) set.Insert(type);
                return set;
            }
        }
    }
}
