// Stand-in for the CAD program's API: setting an MEP curve's offset moves it up or down, so that its
// start stands that high above its reference level.
namespace Autodesk.Revit.DB
{
    public partial class MEPCurve
    {
        internal override void ParameterChanged(Parameter parameter)
        {
            Curve curve = (Location as LocationCurve)?.Curve;
            if (curve == null || Document == null || (parameter.Definition as InternalDefinition)?.BuiltInParameter != BuiltInParameter.RBS_OFFSET_PARAM) return;
            double z = (ReferenceLevel?.Elevation ?? 0) + parameter.AsDouble();
            ((LocationCurve)Location).Curve = curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, z - curve.get_EndPoint(0).Z)));
        }
    }
}
