// Stand-in for the CAD program's API: a text note type (its size, pen width and leader arrow are
// its parameters, as the model gives them).
namespace Autodesk.Revit.DB
{
    public class TextNoteType : ElementType { }
}
