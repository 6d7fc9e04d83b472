// Stand-in for the CAD program's API: where an element stands, a point or a curve.
namespace Autodesk.Revit.DB
{
    public class Location
    {
        public virtual bool Move(XYZ translation) { return false; }
        public virtual bool Rotate(Line axis, double angle) { return false; }
        internal virtual Location Copy() { return (Location)MemberwiseClone(); }
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point, double rotation = 0) { Point = point; Rotation = rotation; }
        public XYZ Point { get; set; }
        public double Rotation { get; set; }

        public override bool Move(XYZ translation) { Point = Point + translation; return true; }

        public override bool Rotate(Line axis, double angle)
        {
            Point = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin).OfPoint(Point);
            Rotation += angle;
            return true;
        }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }

        public override bool Move(XYZ translation)
        {
            Curve = Curve.get_Transformed(Transform.CreateTranslation(translation));
            return true;
        }

        public override bool Rotate(Line axis, double angle)
        {
            Curve = Curve.get_Transformed(Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin));
            return true;
        }
    }
}
