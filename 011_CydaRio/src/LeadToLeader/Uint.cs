/*
 * Static helpers that convert lengths between Revit's internal feet and a display unit. FeetTomm
 * multiplies a feet value by the number of display units per foot that ImperialDutRatio returns.
 * mmToFeet divides a millimetre value by 304.8, the number of millimetres in one foot.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace CydaRio.LeadToLeader
{
	[Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public static class Uint
    {
        //Length unit transform
        public static double FeetTomm(DisplayUnitType to, double value)
        {
            // Example: 2 feet with DUT_MILLIMETERS gives 2 × 304.8 = 609.6; with
            // DUT_DECIMAL_INCHES it gives 2 × 12 = 24.
            return value = value * ImperialDutRatio(to);
        }
        public static double mmToFeet(double value, DisplayUnitType from)
        {
            // Example: 609.6 becomes 609.6 / 304.8 = 2.
            return value = value / 304.8;
        }
        /// <summary>
        /// Returns how many units of dut make one foot: feet-based formats give 1, inch-based
        /// formats give 12, and metres-and-centimetres uses the metre ratio.
        /// </summary>
        private static double ImperialDutRatio(DisplayUnitType dut)
        {
            switch (dut)
            {
                    case DisplayUnitType.DUT_DECIMAL_FEET:
                        {
                            return 1;
                        }
                    case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                        {
                            return 1;
                        }
                    case DisplayUnitType.DUT_DECIMAL_INCHES:
                        {
                            return 12;
                        }
                    case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                        {
                            return 12;
                        }
                    case DisplayUnitType.DUT_METERS:
                        {
                            return 0.3048;
                        }
                    case DisplayUnitType.DUT_CENTIMETERS:
                        {
                            return 30.48;
                        }
                    case DisplayUnitType.DUT_MILLIMETERS:
                        {
                            return 304.8;
                        }
                    case DisplayUnitType.DUT_METERS_CENTIMETERS:
                        {
                            return 0.3048;
                        }
                    // Any unit not listed returns 1, so the value stays in feet.
                    default:
                        {
                            return 1;
                        }
                }
        	}
    	}
}
