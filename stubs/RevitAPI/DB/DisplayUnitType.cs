// Stand-in for the CAD program's API: the units a value is shown in.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnitType
    {
        DUT_MILLIMETERS, DUT_CUBIC_METERS_PER_HOUR, DUT_METERS_PER_SECOND, DUT_PASCALS_PER_METER, DUT_PASCALS
    }
}
