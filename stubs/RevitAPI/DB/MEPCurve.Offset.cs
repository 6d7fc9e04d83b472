// Stand-in for the CAD program's API: setting an MEP curve's offset (a cable tray's bottom elevation
// too, the same height) moves it up or down, so that its start stands that high above its reference level.
namespace Autodesk.Revit.DB
{
    public partial class MEPCurve
    {
        internal override void ParameterChanged(Parameter parameter)
        {
            Curve curve = (Location as LocationCurve)?.Curve;
            BuiltInParameter set = (parameter.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            if (curve == null || Document == null || (set != BuiltInParameter.RBS_OFFSET_PARAM && set != BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM)) return;
            double z = (ReferenceLevel?.Elevation ?? 0) + parameter.AsDouble();
            ((LocationCurve)Location).Curve = curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, z - curve.get_EndPoint(0).Z)));
            get_Parameter(set == BuiltInParameter.RBS_OFFSET_PARAM ? BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM : BuiltInParameter.RBS_OFFSET_PARAM)?.Init(parameter.AsDouble());
        }
    }
}
