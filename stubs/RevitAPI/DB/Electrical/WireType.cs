// Stand-in for the CAD program's API: a wire type.
namespace Autodesk.Revit.DB.Electrical
{
    public class WireType : ElementType
    {
    }
}
