// Stand-in for the CAD program's API: setting an MEP curve's offset moves it up or down, so that its start
// stands that high above its reference level; setting a cable tray's bottom elevation moves its start to that
// elevation (Z). Either keeps the other: offset = bottom elevation - the level's elevation.
namespace Autodesk.Revit.DB
{
    public partial class MEPCurve
    {
        internal override void ParameterChanged(Parameter parameter)
        {
            Curve curve = (Location as LocationCurve)?.Curve;
            BuiltInParameter set = (parameter.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            if (curve == null || Document == null || (set != BuiltInParameter.RBS_OFFSET_PARAM && set != BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM)) return;
            bool offset = set == BuiltInParameter.RBS_OFFSET_PARAM;
            double level = ReferenceLevel?.Elevation ?? 0, z = parameter.AsDouble() + (offset ? level : 0);
            ((LocationCurve)Location).Curve = curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, z - curve.get_EndPoint(0).Z)));
            get_Parameter(offset ? BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM : BuiltInParameter.RBS_OFFSET_PARAM)?.Init(offset ? z : z - level);
        }
    }
}
