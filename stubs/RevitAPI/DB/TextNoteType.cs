// Stand-in for the CAD program's API: a text type (its font, size and width scale are parameters:
// TEXT_FONT, TEXT_SIZE, TEXT_WIDTH_SCALE).
namespace Autodesk.Revit.DB
{
    public class TextNoteType : ElementType
    {
    }
}
