using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 单位转换: between the program's internal units and the units a value is shown in.
    /// </summary>
    public class UnitConvert
    {
        public static double CovertFromAPI(DisplayUnitType to, double value)
        {
            return UnitUtils.ConvertFromInternalUnits(value, to);
        }

        public static double CovertToAPI(double value, DisplayUnitType from)
        {
            return UnitUtils.ConvertToInternalUnits(value, from);
        }

        /// <summary>
        /// A length in metres in the program's internal unit (feet).
        /// </summary>
        public static double LengthToStd(double value)
        {
            return CovertToAPI(value, DisplayUnitType.DUT_METERS);
        }
    }
}
