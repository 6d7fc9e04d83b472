/*
 * Gives the factor that turns a length in Revit's internal feet into a display unit by
 * multiplication.
 */
using Autodesk.Revit.DB;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 单位换算：内部单位（英尺）与显示单位之间的比值。
    /// </summary>
    public static class UnitConvertC
    {
        /// <summary>
        /// 一英尺合多少显示单位；未列出的单位为 1
        /// </summary>
        public static double ImperialDutRatio(DisplayUnitType dut)
        {
            // Example: 2 ft shown in millimetres is 2 × 304.8 = 609.6. Metres and
            // metres-centimetres share one factor, and any unit not listed returns 1, so the value
            // passes through unchanged.
            switch (dut)
            {
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    return 12;
                case DisplayUnitType.DUT_METERS:
                case DisplayUnitType.DUT_METERS_CENTIMETERS:
                    return 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS:
                    return 30.48;
                case DisplayUnitType.DUT_MILLIMETERS:
                    return 304.8;
                default:
                    return 1;
            }
        }
    }
}
