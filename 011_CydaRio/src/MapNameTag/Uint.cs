/*
 * Converts lengths between Revit's internal feet and display units. FeetTomm multiplies a feet
 * value by a per-unit ratio from ImperialDutRatio. mmToFeet always divides by 304.8 and does not
 * read its unit argument.
 */
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
namespace CydaRio.MapNameTag
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]


    /******************
     * 功能： 常用单位，和计算方式
     * 
     * 说明： 目前未做兼容计算，在使用过程中注意单位
     * 
     * 小结： 只能去返回常用，其他不保证计算准确
     * ***************/
    public static class Uint
    {
        /// <summary>
        /// 英尺 转 毫米
        /// </summary>
        /// <param name="to"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double FeetTomm(DisplayUnitType to, double value)
        {
            // The result is the feet value times the ratio for the target unit. For example, 2
            // feet with DUT_MILLIMETERS gives 2 × 304.8 = 609.6, and with DUT_DECIMAL_INCHES gives
            // 24.
            return value = value*ImperialDutRatio(to);
        }

        /// <summary>
        /// 毫米 转 英尺
        /// </summary>
        /// <param name="value"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        public static double mmToFeet(double value, DisplayUnitType from)
        {
            // The value is always treated as millimetres and the from argument is not read. For
            // example, 609.6 becomes 2.0.
            return value = value/304.8;
        }



        /// <summary>
        /// Returns how many target units make one foot. The two feet-based units give 1, the inch
        /// units give 12 and the metric units give their metres, centimetres or millimetres per
        /// foot. Any other unit also falls back to 1.
        /// </summary>
        private static double ImperialDutRatio(DisplayUnitType dut)
        {
            switch (dut)
            {
                case DisplayUnitType.DUT_DECIMAL_FEET:
                    return 1;

                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                    return 1;



                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    return 12;

                case DisplayUnitType.DUT_DECIMAL_INCHES:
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
                    return 1;
            }
        }



    }
}
