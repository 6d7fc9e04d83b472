// Stand-in for the CAD program's API: an element's analytical model.
namespace Autodesk.Revit.DB.Structure
{
    public class AnalyticalModel : Element { }
}
