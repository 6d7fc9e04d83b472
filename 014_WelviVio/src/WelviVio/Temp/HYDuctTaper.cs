/*
 * A duct fitting that can be sorted by its Offset and has an empty coefficient step.
 */
using System;

namespace WelviVio.Temp
{
    /// <summary>
    /// 侧连接
    /// </summary>
    public class HYDuctTaper:HYDuctFitting,IComparable,IHYXmlSerial
    {
        public HYDuctTaper()
        {
            this.Name = "侧连接";
        }
        public double Offset
        { get; set; }
        /// <summary>
        /// Values that are not tapers, null included, sort before this object because the result is
        /// 1.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value is HYDuctTaper)
                return CompareTo(value as HYDuctTaper);
            return 1;
        }
        public int CompareTo(HYDuctTaper value)
        {
            return Compare(this, value);
        }
        /// <summary>
        /// Uses an exact double comparison: offsets 1.0 and 2.0 give -1, and equal offsets give 0.
        /// </summary>
        public static int Compare(HYDuctTaper t1, HYDuctTaper t2)
        {
            if (t1.Offset == t2.Offset)
                return 0;
            return t1.Offset > t2.Offset ? 1 : -1;
        }

        public override void CalCoefficient()
        {
        }
    }
}
