/*
 * Holds one link between a library family, identified by name and GUID, and the name of the legend
 * drawn for it.
 */
namespace SystemDiagram.SystemDiagramLegend.DataDefine
{
    /// <summary>
    /// 族与系统图图例的映射：族库中的族（名称、GUID）对应的图例名称。
    /// </summary>
    public class MappingData
    {
        private string m_FamilyName;
        private string m_FamilyGUID;
        private string m_LegendName;

        public MappingData(string familyName, string familyGUID, string legendName)
        {
            m_FamilyName = familyName;
            m_FamilyGUID = familyGUID;
            m_LegendName = legendName;
        }

        public string FamilyName
        {
            get { return m_FamilyName; }
        }

        public string FamilyGUID
        {
            get { return m_FamilyGUID; }
        }

        public string LegendName
        {
            get { return m_LegendName; }
            // Only the legend name can change after construction, so a mapping can be pointed at
            // another legend while its family stays fixed.
            set { m_LegendName = value; }
        }
    }
}
