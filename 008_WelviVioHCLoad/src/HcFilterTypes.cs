namespace WelviVio.HCLoad
{
    /// <summary>Bit positions of the export dialog's filter check boxes; eFilterCount is their number.</summary>
    public enum EnumFilterChecker
    {
        eName, eArea, eExteriorWall, eInteriorWall, eOpening, eRoof, eCeiling, eFloor, eInteriorFloor, eNumber, eFilterCount
    }

    /// <summary>How a space name is compared with the filter text (the order of the name combo box).</summary>
    public enum StringFilterType { eInclude, eExclude, eEqual }

    /// <summary>Which bounds of a range a value is checked against (the order of the area combo box).</summary>
    public enum RangeFilterType { eGreaterThan, eLessThan, eInRange }

    /// <summary>A range of values, checked against the bounds its type names.</summary>
    public class HcValueRange
    {
        private double m_dMin;
        private double m_dMax;
        private RangeFilterType m_eType;

        public HcValueRange(double dMin, double dMax, RangeFilterType eType)
        {
            m_dMin = dMin;
            m_dMax = dMax;
            m_eType = eType;
        }

        public bool InRange(double dValue)
        {
            switch (m_eType)
            {
                case RangeFilterType.eGreaterThan: return dValue > m_dMin;
                case RangeFilterType.eLessThan: return dValue < m_dMax;
                default: return dValue >= m_dMin && dValue <= m_dMax;
            }
        }
    }
}
