namespace CydaRio.ColumnModule.DataDefine
{
    /// <summary>
    /// 柱的族类型: its name and the section region it is made from
    /// </summary>
    public class ColumnSymbol
    {
        private readonly string m_Name;
        /// <summary>
        /// 族类型名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        private readonly SectionRegion m_Region;
        /// <summary>
        /// 截面
        /// </summary>
        public SectionRegion Region
        {
            get { return m_Region; }
        }

        public ColumnSymbol(string name, SectionRegion region)
        {
            m_Name = name;
            m_Region = region;
        }
    }
}
