using System.Xml;

namespace WelviVio.HCLoad.Export
{
    /// <summary>
    /// Base of the objects written to the hcXML file: each fills the element it is given.
    /// </summary>
    public abstract class HcXmlElement
    {
        public virtual bool WriteElementData(ref XmlElement xmlElem)
        {
            return xmlElem != null;
        }

        /// <summary>Appends a child element holding the text.</summary>
        protected static XmlElement AppendTextElement(ref XmlElement xmlParent, string sName, string sText)
        {
            XmlElement child = xmlParent.OwnerDocument.CreateElement(sName);
            child.AppendChild(xmlParent.OwnerDocument.CreateTextNode(sText ?? ""));
            xmlParent.AppendChild(child);
            return child;
        }
    }
}
