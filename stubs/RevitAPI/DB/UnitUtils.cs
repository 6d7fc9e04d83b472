// Stand-in for the CAD program's API: converts between the internal units (feet, cubic feet per
// second, feet per second, kg/(ft*s^2) for pressure, kg*ft^2/s^3 for power, kelvin) and the units
// a value is shown in.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class UnitUtils
    {
        private const double Foot = 0.3048;

        /// <summary>How many display units one internal unit is.</summary>
        private static readonly Dictionary<DisplayUnitType, double> s_perInternal = new Dictionary<DisplayUnitType, double>
        {
            { DisplayUnitType.DUT_MILLIMETERS, Foot * 1000 },
            { DisplayUnitType.DUT_CUBIC_METERS_PER_HOUR, Foot * Foot * Foot * 3600 },
            { DisplayUnitType.DUT_METERS_PER_SECOND, Foot },
            { DisplayUnitType.DUT_PASCALS, 1 / Foot },
            { DisplayUnitType.DUT_PASCALS_PER_METER, 1 / (Foot * Foot) },
            { DisplayUnitType.DUT_METERS, Foot },
            { DisplayUnitType.DUT_CUBIC_METERS_PER_SECOND, Foot * Foot * Foot },
            { DisplayUnitType.DUT_WATTS, Foot * Foot },
            { DisplayUnitType.DUT_WATTS_PER_SQUARE_METER, 1 },
            { DisplayUnitType.DUT_CELSIUS, 1 },
        };

        /// <summary>Celsius starts at 273.15 kelvin; the other units at zero.</summary>
        private static double Zero(DisplayUnitType displayUnit) { return displayUnit == DisplayUnitType.DUT_CELSIUS ? 273.15 : 0; }

        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit)
        {
            return (value - Zero(displayUnit)) * s_perInternal[displayUnit];
        }

        public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit)
        {
            return value / s_perInternal[displayUnit] + Zero(displayUnit);
        }
    }
}
