/*
 * Holds one named group of space attributes and converts it to and from an XML element. When
 * loading, DoPropExchange reads the group id, the Chinese and English names and the data category
 * from element attributes, then rebuilds the attribute list from child Item elements. When saving,
 * it writes the same attributes and appends one Item child per attribute. Each child goes through
 * SpaceAttribute.DoPropExchange, and only children it reports as successful are kept or appended.
 * Name picks the English or Chinese name according to HcUtils.IsEnglish.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Xml;
using WelviVio.HCLoad.Utils;

using System.Windows.Forms;

namespace WelviVio.HCLoad.Parameters
{
    /// <summary>
    /// Holds the XML element and attribute names shared by the load and save paths of
    /// DoPropExchange, so both use the same keys.
    /// </summary>
    internal class SpaceAttributeGroupDefines
    {
        public const string sElement_Item = "Item";
        public const string sAttribute_propid = "propid";
        public const string sAttribute_cnname = "cnname";
        public const string sAttribute_enname = "enname";
        public const string sAttribute_datacategory = "datacategory";
    }

    public class SpaceAttributeGroup
    {
        List<SpaceAttribute> m_listAttributes;

        int m_nPropId;
        string m_sCnName;
        string m_sEnName;
        string m_sDataCategory;


        public int PropId
        {
            get { return m_nPropId; }
        }

        public string CnName
        {
            get { return m_sCnName; }
        }

        public string EnName
        {
            get { return m_sEnName; }
        }

        public string DataCategory
        {
            get { return m_sDataCategory; }
        }


        /// <summary>
        /// This list is null until the first load. Saving with a null list writes the group
        /// attributes but no Item children.
        /// </summary>
        public List<SpaceAttribute> Attributes
        {
            get { return m_listAttributes; }
        }

        public string Name
        {
            get
            {
                if (HcUtils.IsEnglish)
                {
                    return this.EnName;
                }
                else
                {
                    return this.CnName;
                }
            }
        }

        /// <summary>
        /// Always returns true; a failing item is only dropped. elem is passed by ref but is never
        /// reassigned here.
        /// </summary>
        public bool DoPropExchange(ref XmlElement elem, bool bLoading)
        {
            if (bLoading)
            {
                string sRelation = elem.GetAttribute(SpaceAttributeGroupDefines.sAttribute_propid);
                m_nPropId = HcUtils.ToInt(sRelation);
                m_sCnName = elem.GetAttribute(SpaceAttributeGroupDefines.sAttribute_cnname);
                m_sEnName = elem.GetAttribute(SpaceAttributeGroupDefines.sAttribute_enname);
                m_sDataCategory = elem.GetAttribute(SpaceAttributeGroupDefines.sAttribute_datacategory);
                // An existing list is cleared and reused, so loading twice replaces the items
                // instead of adding to them.
                if (m_listAttributes != null)
                {
                    m_listAttributes.Clear();
                }
                else
                {
                    m_listAttributes = new List<SpaceAttribute>();
                }

                foreach (XmlNode node in elem.ChildNodes)
                {
                    if (node.Name.CompareTo(SpaceAttributeGroupDefines.sElement_Item) == 0)
                    {
                        XmlElement subElem = node as XmlElement;
                        if (subElem != null)
                        {
                            // Each attribute is created with this group as its owner before it
                            // parses its Item element.
                            SpaceAttribute spAttr = new SpaceAttribute(this);
                            bool bSucceed = spAttr.DoPropExchange(ref subElem, true);
                            if (bSucceed)
                            {
                                m_listAttributes.Add(spAttr);
                            }
                        }
                    }
                }
            }
            else
            {
                // propid is written back so a group saved and then reloaded keeps its id.
                elem.SetAttribute(SpaceAttributeGroupDefines.sAttribute_propid, m_nPropId.ToString());
                elem.SetAttribute(SpaceAttributeGroupDefines.sAttribute_cnname, m_sCnName);
                elem.SetAttribute(SpaceAttributeGroupDefines.sAttribute_enname, m_sEnName);
                elem.SetAttribute(SpaceAttributeGroupDefines.sAttribute_datacategory, m_sDataCategory);

                if (m_listAttributes != null)
                {
                    foreach (SpaceAttribute spAttr in m_listAttributes)
                    {
                        // Children are created from the element's own document, which
                        // XmlNode.AppendChild requires.
                        XmlElement subElem = elem.OwnerDocument.CreateElement(SpaceAttributeGroupDefines.sElement_Item);
                        bool bSucceed = spAttr.DoPropExchange(ref subElem, false);
                        if (bSucceed)
                        {
                            elem.AppendChild(subElem);
                        }
                    }
                }
            }
            return true;
        }

    }
}
