// Stand-in for the CAD program's API: an element of a family document that can be combined with others.
namespace Autodesk.Revit.DB
{
    public class CombinableElement : Element
    {
    }
}
