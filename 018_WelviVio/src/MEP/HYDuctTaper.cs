using System;

namespace WelviVio.MEP
{
    /// <summary>
    /// 侧连接: a branch taken off the side of a duct, kept in the duct's set ordered by its offset
    /// along the duct.
    /// </summary>
    public class HYDuctTaper : HYFitting, IComparable
    {
        public HYDuctTaper()
        {
            this.Name = "侧连接";
        }

        public double Offset { get; set; }

        public int CompareTo(object value)
        {
            HYDuctTaper taper = value as HYDuctTaper;
            if (taper == null)
            {
                return 1;
            }
            return Offset.CompareTo(taper.Offset);
        }
    }
}
