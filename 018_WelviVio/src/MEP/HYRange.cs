/*
 * Holds a closed interval of doubles, kept ordered so Min is never above Max, with queries for
 * where a value falls and how far it lies outside. Test classifies a value as above, below or
 * inside, and GetMinDistance turns that into a gap. WriteXml and ReadXml share the "Min" and "Max"
 * attribute names.
 */
using System;
using System.Xml.Linq;

namespace WelviVio.MEP
{
    public struct HYRange
    {
        static double Prec5 = 1e-5;

        private double m_Max;
        public double Max { get { return m_Max; } }

        private double m_Min;
        public double Min { get { return m_Min; } }

        /// <summary>
        /// Only a range lying within 1e-5 of [0,0], such as default(HYRange), counts as invalid; a
        /// zero-width range elsewhere stays valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (Math.Abs(Min) < Prec5 && Math.Abs(Max - Min) < Prec5)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Reversed bounds are swapped, so new HYRange(5, 2) gives [2,5].
        /// </summary>
        public HYRange(double min = double.MinValue, double max = double.MaxValue)
        {
            if (min > max)
            {
                m_Max = min;
                m_Min = max;
            }
            else
            {
                m_Max = max;
                m_Min = min;
            }
        }

        public double GetMinDistance(double value)
        {
            int n = Test(value);
            switch (n)
            {
                case 1:
                    return value - Max;
                case -1:
                    return Min - value;
                default:
                    return 0;
            }
        }

        public int Test(double v)
        {
            // Because invalid ranges report every value as inside, GetMinDistance returns 0 for
            // them.
            if (!IsValid) return 0;

            if (v > Max) return 1;
            else if (v < Min) return -1;
            else return 0;
        }

        public HYRange Inflation(double x)
        {
            double dx = Math.Abs(x);
            return new HYRange(m_Min - dx, m_Max + dx);
        }

        public HYRange Deflation(double x)
        {
            double dx = Math.Abs(x);
            // Shrinking past the midpoint crosses the bounds, and the constructor swaps them back:
            // [0,4] deflated by 3 becomes [1,3].
            return new HYRange(m_Min + dx, m_Max - dx);
        }

        public void WriteXml(XElement xe)
        {
            try
            {
                xe.SetAttributeValue("Min", m_Min);
                xe.SetAttributeValue("Max", m_Max);
            }
            catch
            {
            }
        }

        public void ReadXml(XElement xe)
        {
            try
            {
                // If reading Max fails after Min succeeds, the new Min is kept alongside the old
                // Max, and no reordering is done.
                m_Min = (double)xe.Attribute("Min");
                m_Max = (double)xe.Attribute("Max");
            }
            catch
            {
            }
        }
    }
}
