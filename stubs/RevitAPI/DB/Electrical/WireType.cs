// Stand-in for the CAD program's API: a wire type, found by name in the electrical settings.
namespace Autodesk.Revit.DB.Electrical
{
    public class WireType : ElementType
    {
    }
}
