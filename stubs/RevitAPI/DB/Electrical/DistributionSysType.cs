// Stand-in for the CAD program's API: a distribution system type (phases and voltages as its parameters).
namespace Autodesk.Revit.DB.Electrical
{
    public class DistributionSysType : ElementType
    {
    }
}
