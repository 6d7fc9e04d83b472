// Stand-in for the CAD program's API: an element drawn as a curve (model and detail lines), the
// curve being its location, drawn in a line style (a graphics style of the lines category).
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        public Curve GeometryCurve
        {
            get { return (Location as LocationCurve)?.Curve; }
            set { Document?.CheckModifiable(); Location = new LocationCurve(value); }
        }

        public Element LineStyle { get; set; }
    }
}
