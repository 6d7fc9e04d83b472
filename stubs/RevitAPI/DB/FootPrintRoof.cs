// Stand-in for the CAD program's API: a roof made by footprint.
namespace Autodesk.Revit.DB
{
    public class FootPrintRoof : HostObject { }
}
