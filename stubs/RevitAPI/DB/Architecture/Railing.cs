// Stand-in for the CAD program's API: a railing.
namespace Autodesk.Revit.DB.Architecture
{
    public class Railing : Element { }
}
