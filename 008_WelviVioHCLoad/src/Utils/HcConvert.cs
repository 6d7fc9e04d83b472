/*
 * Converts ints to the two filter enums, and strings to doubles; null, empty or any string that is
 * not all digits, such as "12.5" or "-3", gives 0.0.
 */
using System;

namespace WelviVio.HCLoad.Utils
{
    public static class HcConvert
    {
        /// <summary>
        /// Enum.ToObject does not validate, so an int with no matching member gives an unnamed enum
        /// value.
        /// </summary>
        public static StringFilterType ToStringFilterType(int i) { return (StringFilterType)Enum.ToObject(typeof(StringFilterType), i); }
        public static RangeFilterType ToRangeFilterType(int i) { return (RangeFilterType)Enum.ToObject(typeof(RangeFilterType), i); }
        public static double ToDouble(this string str)
        {
            if (str == null || string.Empty == str) { return 0.0; }
            if (HcUtils.IsNum(str))
            { return Convert.ToDouble(str); }

            return 0.0;
        }
    }
}
