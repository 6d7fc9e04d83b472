// Stand-in for the CAD program's API: a voltage type (its range as its parameters).
namespace Autodesk.Revit.DB.Electrical
{
    public class VoltageType : ElementType
    {
    }
}
