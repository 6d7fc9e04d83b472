// Stand-in for the CAD program's API: an element that is a curve (model and detail lines); the
// curve is the element's location.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element { }
}
