/*
 * Loads a property file, creating a SpaceAttributeGroup for each top-level "Group" element, and
 * saves the groups back into the same document and path. Load must come before Save, which writes
 * through the document and elements that Load kept. Save rebuilds each kept element from its group
 * and writes the whole document out, so any other content of the file stays as it was read.
 */
using System.Collections.Generic;
using System.Xml;

namespace WelviVio.HCLoad.Parameters
{
    /// <summary>
    /// The file of space properties ("Group" elements of "Item"s under the root): which room
    /// results are copied into space parameters and which are annotated. Save writes the groups
    /// back into the file they were loaded from.
    /// </summary>
    public class SpaceAttributeFile
    {
        private const string sElement_Group = "Group";

        private string m_sFileName;
        private XmlDocument m_xmlDoc;
        private List<SpaceAttributeGroup> m_listGroups = new List<SpaceAttributeGroup>();
        /// <summary>
        /// Parallel to m_listGroups: index i holds the element that group i was read from, which is
        /// how Save knows where each group goes back.
        /// </summary>
        private List<XmlElement> m_listGroupElements = new List<XmlElement>();

        public List<SpaceAttributeGroup> Groups
        {
            get { return m_listGroups; }
        }

        public bool Load(string sFileName)
        {
            m_sFileName = sFileName;
            m_listGroups.Clear();
            m_listGroupElements.Clear();
            m_xmlDoc = new XmlDocument();
            // A missing or malformed file throws here, after both lists have been cleared, so a
            // failed load leaves no groups; true is returned only once the whole file has been
            // read.
            m_xmlDoc.Load(sFileName);
            foreach (XmlNode node in m_xmlDoc.DocumentElement.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                // Only direct children of the root named "Group" are read; every other node stays
                // in the document untouched and is saved unchanged.
                if (elem == null || elem.Name != sElement_Group)
                {
                    continue;
                }

                SpaceAttributeGroup group = new SpaceAttributeGroup();
                group.DoPropExchange(ref elem, true);
                m_listGroups.Add(group);
                m_listGroupElements.Add(elem);
            }
            return true;
        }

        public bool Save()
        {
            for (int i = 0; i < m_listGroups.Count; i++)
            {
                XmlElement elem = m_listGroupElements[i];
                // The element's old Item children are dropped before the group writes itself into
                // the same element.
                foreach (XmlNode item in elem.SelectNodes(SpaceAttributeGroupDefines.sElement_Item))
                {
                    elem.RemoveChild(item);
                }
                m_listGroups[i].DoPropExchange(ref elem, false);
            }
            m_xmlDoc.Save(m_sFileName);
            return true;
        }

        /// <summary>
        /// True as soon as any attribute of any group is checked; false when there are no groups or
        /// nothing is checked.
        /// </summary>
        public bool IsAnyItemChecked()
        {
            foreach (SpaceAttributeGroup group in m_listGroups)
            {
                foreach (SpaceAttribute attribute in group.Attributes)
                {
                    if (attribute.Cheked) return true;
                }
            }
            return false;
        }
    }
}
