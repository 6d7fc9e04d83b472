/*
 * Writes one FamilyInstance as an opening XML element, with id and openingType attributes and a
 * Name child. HcXmlWindowType has no members.
 */
using System.Xml;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Export
{
    class HcXmlWindowType
    {

    }

    public class HcXmlOpening : HcXmlElement
    {
        private FamilyInstance m_familyInstance;
        private bool bWindow;//当前Opening是否为窗，如果不是则是Door
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="f"></param>
        public HcXmlOpening(FamilyInstance f)
        {
            m_familyInstance = f;
        }
        /// <summary>
        /// 生成Opening数据
        /// </summary>
        /// <param name="xmlelem_Opening">xmlDoc</param>
        /// <returns>bool</returns>
        public override bool WriteElementData(ref XmlElement xmlelem_Opening)
        {
            // The base class writes first; if it fails, nothing of this instance is added and
            // false is returned.
            if (!base.WriteElementData(ref xmlelem_Opening))
            {
                return false;
            }

            //1.属性
            xmlelem_Opening.SetAttribute("id", m_familyInstance.Id.ToString());
            // openingType is whatever GetObjectTypeString returns for the instance.
            xmlelem_Opening.SetAttribute("openingType", m_familyInstance.GetObjectTypeString());
            //2.子元素
            AppendTextElement(ref xmlelem_Opening, "Name", m_familyInstance.Name);
            return true;
        }
    }
}
