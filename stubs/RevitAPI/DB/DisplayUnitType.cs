// Stand-in for the CAD program's API: the units a value is shown in (the values the project names).
namespace Autodesk.Revit.DB
{
    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_METERS = 0,
        DUT_CENTIMETERS,
        DUT_MILLIMETERS,
        DUT_DECIMAL_FEET,
        DUT_FEET_FRACTIONAL_INCHES,
        DUT_FRACTIONAL_INCHES,
        DUT_DECIMAL_INCHES,
        DUT_METERS_CENTIMETERS,
        DUT_SQUARE_METERS,
        DUT_CUBIC_METERS_PER_SECOND,
        DUT_CUBIC_METERS_PER_HOUR,
        DUT_METERS_PER_SECOND,
        DUT_PASCALS,
        DUT_PASCALS_PER_METER,
        DUT_CELSIUS,
        DUT_WATTS,
        DUT_WATTS_PER_SQUARE_METER
    }
}
