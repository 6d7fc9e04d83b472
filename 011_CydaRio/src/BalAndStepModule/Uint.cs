/*
 * Converts lengths between Revit's internal feet and display units. FeetTomm multiplies by the
 * ratio for the given unit, so its result is in that unit rather than always millimetres. mmToFeet
 * always divides by 304.8, the number of millimetres in a foot, whatever unit is passed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;


namespace CydaRio.BalAndStepModule
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    public static class Uint
    {
        /// <summary>
        /// For example, 2 feet with DUT_CENTIMETERS gives 2 × 30.48 = 60.96.
        /// </summary>
        public static double FeetTomm(DisplayUnitType to, double value)
        {
            return value = value * ImperialDutRatio(to);
        }

        public static double mmToFeet(double value, DisplayUnitType from)
        {
            return value = value / 304.8;
        }

        /// <summary>
        /// Each ratio is how many target units make one foot. Meters-centimeters shares the meters
        /// ratio, and any unit not listed falls back to 1.0, which leaves the value in feet.
        /// </summary>
        private static double ImperialDutRatio(DisplayUnitType dut)
        {
            switch (dut)
            {
                case DisplayUnitType.DUT_DECIMAL_FEET:
                    return 1.0;
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                    return 1.0;
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                    return 12;
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    return 12;
                case DisplayUnitType.DUT_METERS:
                    return 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS:
                    return 30.48;
                case DisplayUnitType.DUT_MILLIMETERS:
                    return 304.8;
                case DisplayUnitType.DUT_METERS_CENTIMETERS:
                    return 0.3048;
                default:
                    return 1.0;
            }
        }
        //end function
    }
}
