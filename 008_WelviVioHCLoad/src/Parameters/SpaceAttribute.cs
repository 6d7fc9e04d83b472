using System.Xml;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Parameters
{
    /// <summary>
    /// One space property of a group: the room result it takes (propid), its names, the GUID of
    /// the shared parameter that holds it on a space, its data type and whether it is annotated.
    /// </summary>
    public class SpaceAttribute
    {
        private SpaceAttributeGroup m_group;

        public SpaceAttribute(SpaceAttributeGroup group)
        {
            m_group = group;
        }

        public SpaceAttributeGroup Group { get { return m_group; } }
        public int PropId { get; private set; }
        public string CnName { get; private set; }
        public string EnName { get; private set; }
        public string GUID { get; private set; }
        public string DataType { get; private set; }
        public bool Cheked { get; set; }

        public string Name
        {
            get { return HcUtils.IsEnglish ? EnName : CnName; }
        }

        /// <summary>Loads from elem when bLoading is true, otherwise writes into elem.</summary>
        public bool DoPropExchange(ref XmlElement elem, bool bLoading)
        {
            if (bLoading)
            {
                PropId = HcUtils.ToInt(elem.GetAttribute("propid"));
                CnName = elem.GetAttribute("cnname");
                EnName = elem.GetAttribute("enname");
                GUID = elem.GetAttribute("guid");
                DataType = elem.GetAttribute("datatype");
                Cheked = elem.GetAttribute("checked") == "1";
            }
            else
            {
                elem.SetAttribute("propid", PropId.ToString());
                elem.SetAttribute("cnname", CnName);
                elem.SetAttribute("enname", EnName);
                elem.SetAttribute("guid", GUID);
                elem.SetAttribute("datatype", DataType);
                elem.SetAttribute("checked", Cheked ? "1" : "0");
            }
            return true;
        }
    }
}
