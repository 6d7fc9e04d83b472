/*
 * A numeric interval in which a bound whose absolute value is 0.001 or less counts as open, so 0
 * means no limit on that side. Set stores the bounds and swaps them when both are active and given
 * in reverse order. Contains and GetMinDistance honour the open flags. The XML form stores both
 * bounds as attributes, and reading rebuilds the flags through Set.
 */
namespace WelviVio.Temp {
    using System;
    using System.Xml.Linq;

    public class Range : IHYXmlSerial {
        private double m_Max;

        public double Max {
            get {
                return m_Max;
            }
        }

        private double m_Min;

        public double Min {
            get {
                return m_Min;
            }
        }

        private bool m_ControlMin = true;
        private bool m_ControlMax = true;

        public Range(double min,double max) {
            Set( min,max );
        }

        public void Set(double min,double max) {
            m_Min = min;
            m_Max = max;
            // Example: Set(0, 500) leaves the minimum open, so Contains accepts any value up to
            // 500.
            m_ControlMin = Math.Abs( min ) > 0.001;
            m_ControlMax = Math.Abs( max ) > 0.001;
            // When either bound is open no swap happens, so Range(100, 0) keeps Min 100 with no
            // upper limit; Range(500, 100) becomes 100 to 500.
            if(m_ControlMax && m_ControlMin && min > max) {
                m_Max = min;
                m_Min = max;
            }
        }

        public bool Contains(double value) {
            // Both active bounds are inclusive.
            bool bMinCondition = m_ControlMin == false || value >= this.Min;
            bool bMaxCondition = m_ControlMax == false || value <= this.Max;

            if(bMinCondition == false)
                return false;

            return bMaxCondition;
        }

        /// <summary>
        /// An open bound takes no part in the distance; for example, Range(100, 0) and the value
        /// 10 gives 90.
        /// </summary>
        public double GetMinDistance(double value) {
            if(Contains( value ))
                return 0.0;

            // An open side yields double.MaxValue so that Math.Min picks the active side. When
            // both sides are open, Contains is always true and this line is not reached.
            double toMin = m_ControlMin ? Math.Abs( m_Min - value ) : double.MaxValue;
            double toMax = m_ControlMax ? Math.Abs( value - m_Max ) : double.MaxValue;

            return Math.Min( toMin,toMax );
        }

        public bool IsGreaterThan(double value) {
            // This compares the stored minimum with no open-bound check, so a range with Min 0 is
            // greater than any negative value.
            return m_Min > value;
        }

        public bool IsLessThan(double value) {
            // An open maximum is never less than any value.
            return m_ControlMax && m_Max < value;
        }

        public void WriteXml(XElement xe) {
            // Open bounds are written as their stored near-zero values, and ReadXml's call to Set
            // turns them back into open bounds.
            xe.SetAttributeValue( "Min",Min );
            xe.SetAttributeValue( "Max",Max );
        }

        public void ReadXml(XElement xe) {
            // Both attributes are required, because a missing one makes the cast throw.
            double min = ( double )( double )xe.Attribute( "Min" );
            double max = ( double )( double )xe.Attribute( "Max" );
            Set( min,max );
        }
    }
}
