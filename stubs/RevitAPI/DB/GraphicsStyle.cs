// Stand-in for the CAD program's API: a graphics style (a line style is one, of a subcategory of
// the lines category).
namespace Autodesk.Revit.DB
{
    public class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory { get; set; }
    }
}
