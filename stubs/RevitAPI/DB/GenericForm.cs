// Stand-in for the CAD program's API: a solid or void form of a family document.
namespace Autodesk.Revit.DB
{
    public class GenericForm : CombinableElement
    {
    }
}
