/*
 * Fills an existing XML export template with HVAC items and writes it back to the path it was read
 * from. The constructor loads the file and keeps the parsed document, the path and the first
 * system node. Each AddElement overload walks the system nodes from that first one to find the
 * node whose type attribute equals the item's System_type. It then builds a detached "Element"
 * subtree from the item's string fields and appends it to that node. The overloads differ only in
 * which child tags they write and in what order. Changes stay in memory until SaveFile runs, so
 * the required order is: construct, call AddElement any number of times, then call SaveFile.
 */
using System.Linq;
using System.Xml;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Holds one loaded document for its whole life. No method removes nodes or reloads the file,
    /// so repeated AddElement calls only accumulate, and each SaveFile call writes everything added
    /// so far.
    /// </summary>
    public class XMLDataFile
    {
        /// <summary>
        /// Shared by every method. All new nodes are created through this document because
        /// XmlNode.AppendChild rejects a node that was created by a different XmlDocument.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Path the template was read from. SaveFile writes back to this same path, so the template
        /// on disk is replaced by the filled-in tree.
        /// </summary>
        private string filePath;
        /// <summary>
        /// First child of the document element, taken as the first system node; every lookup starts
        /// here and follows NextSibling. New Elements go beneath system nodes, never beside them,
        /// so this sibling chain stays the same across AddElement calls.
        /// </summary>
        private XmlNode xmlNodeRoot;

        public XMLDataFile(string xmlFilePath)
        {
            xmlDoc = new XmlDocument();
            // Load reads and parses the whole file at once. A missing file or malformed XML throws
            // here, before any field is assigned.
            xmlDoc.Load(xmlFilePath);
            // Skips the document's first node, which in the expected layout is the XML
            // declaration, to reach the document element, then takes that element's first child.
            // For <?xml ...?><Root><System type="A"/>...</Root> this yields the System node with
            // type A. If the root element is itself the document's first node, NextSibling is null
            // and this line throws.
            this.xmlNodeRoot = (this.xmlDoc.FirstChild.NextSibling).FirstChild;
            this.filePath = xmlFilePath;
        }

        /// <summary>
        /// 添加导出风管信息元素
        /// /// <param name="ductParam">导出风管信息</param>
        /// </summary>
        public void AddElement(DataFileDuctParam ductParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Linear scan over the system nodes, repeated on every call. Its cost grows with the
            // number of systems, not with the number of Elements already added.
            for(;xmlnodeSystem != null;xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                // Ordinal, case-sensitive string comparison. Every sibling checked before the
                // match must be an element with a type attribute; otherwise there is nothing to
                // read InnerText from and the call throws. When several systems share a type
                // value, the first one in document order wins.
                if(xmlnodeSystem.Attributes["type"].InnerText == ductParam.DataTitle.System_type)
                {
                    // On a match the loop stops with xmlnodeSystem on that node. With no match the
                    // loop runs out and leaves it null, and the append at the end of the method
                    // then throws, after all the child nodes have already been built.
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = ductParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = ductParam.DataTitle.Element_id;

            // The type and id attributes both come from DataTitle. Appending type first fixes
            // their order in the saved tag, as in <Element type="..." id="...">.
            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlName = xmlDoc.CreateElement("name");
            xmlName.InnerText = ductParam.DataTitle.ElementName;

            // For ducts, the connector system type goes under "systemtype" and
            // DataTitle.SystemType goes under "systemclassic". The terminal, accessory, fitting
            // and coil overloads instead put DataTitle.SystemType under "systemtype", so a reader
            // must know the element kind before interpreting that tag.
            XmlElement xmlConnSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlConnSystemType.InnerText = ductParam.ConnSystemType;

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemclassic");
            xmlSystemType.InnerText = ductParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = ductParam.DataTitle.SystemName;

            // The start point is DataTitle.Point, the same point that the single-position kinds
            // write as "locationpoint". Only the end point comes from a duct-specific field.
            XmlElement xmlStartPoint = this.xmlDoc.CreateElement("startpoint");
            XmlElement xmlStartPointX = this.xmlDoc.CreateElement("x");
            // Coordinates are written as the strings the caller supplied, with no formatting or
            // unit conversion, so they appear in the file exactly as produced upstream.
            xmlStartPointX.InnerText = ductParam.DataTitle.Point.X;
            xmlStartPoint.AppendChild(xmlStartPointX);
            XmlElement xmlStartPointY = this.xmlDoc.CreateElement("y");
            xmlStartPointY.InnerText = ductParam.DataTitle.Point.Y;
            xmlStartPoint.AppendChild(xmlStartPointY);
            XmlElement xmlStartPointZ = this.xmlDoc.CreateElement("z");
            xmlStartPointZ.InnerText = ductParam.DataTitle.Point.Z;
            xmlStartPoint.AppendChild(xmlStartPointZ);

            XmlElement xmlEndPoint = this.xmlDoc.CreateElement("endpoint");
            XmlElement xmlEndPointX = this.xmlDoc.CreateElement("x");
            xmlEndPointX.InnerText = ductParam.EndPoint.X;
            xmlEndPoint.AppendChild(xmlEndPointX);
            XmlElement xmlEndPointY = this.xmlDoc.CreateElement("y");
            xmlEndPointY.InnerText = ductParam.EndPoint.Y;
            xmlEndPoint.AppendChild(xmlEndPointY);
            XmlElement xmlEndPointZ = this.xmlDoc.CreateElement("z");
            xmlEndPointZ.InnerText = ductParam.EndPoint.Z;
            xmlEndPoint.AppendChild(xmlEndPointZ);

            // Section, sizes, offset, airflow, velocity and pressure drop are also copied as plain
            // text. Width, height and diameter are all written whatever the section value, so
            // every duct Element carries all three tags.
            XmlElement xmlSection = this.xmlDoc.CreateElement("section");
            xmlSection.InnerText = ductParam.Section;

            XmlElement xmlWidth = this.xmlDoc.CreateElement("width");
            xmlWidth.InnerText = ductParam.Width;

            XmlElement xmlHeight = this.xmlDoc.CreateElement("height");
            xmlHeight.InnerText = ductParam.Height;

            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = ductParam.Diameter;

            XmlElement xmlOffset = this.xmlDoc.CreateElement("offset");
            xmlOffset.InnerText = ductParam.Offset;

            XmlElement xmlAirFlow = this.xmlDoc.CreateElement("airflow");
            xmlAirFlow.InnerText = ductParam.AirFlow;

            XmlElement xmlVelocity = this.xmlDoc.CreateElement("velocity");
            xmlVelocity.InnerText = ductParam.Velocity;

            XmlElement xmlPressureDrop = this.xmlDoc.CreateElement("pressuredrop");
            xmlPressureDrop.InnerText = ductParam.PressureDrop;

            // The order of these AppendChild calls is the order the children appear in the saved
            // file. For ducts, name comes first, before the system tags. A node that is created
            // but never appended is simply dropped.
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlConnSystemType);
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlStartPoint);
            xmlElement.AppendChild(xmlEndPoint);
            xmlElement.AppendChild(xmlSection);
            xmlElement.AppendChild(xmlWidth);
            xmlElement.AppendChild(xmlHeight);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlOffset);
            xmlElement.AppendChild(xmlAirFlow);
            xmlElement.AppendChild(xmlVelocity);
            xmlElement.AppendChild(xmlPressureDrop);
            // Attaching the subtree to the found system node is the only step that changes the
            // document. Everything earlier in the method builds nodes that are not yet part of the
            // tree.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出风口信息元素
        /// /// <param name="terminalParam">导出风口信息</param>
        /// </summary>
        public void AddElement(DataFileTerminalParam terminalParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same sibling walk as in the duct overload, keyed on the terminal's System_type. A
            // terminal and a duct with equal System_type values end up side by side under the same
            // system node, told apart only by their type attribute.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == terminalParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = terminalParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = terminalParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            // Here "systemtype" holds DataTitle.SystemType, and no "systemclassic" tag is written.
            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = terminalParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = terminalParam.DataTitle.SystemName;

            // A terminal has a single position, written as "locationpoint" with x, y and z
            // children built the same way as a duct's start point.
            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = terminalParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = terminalParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = terminalParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            XmlElement xmlSection = this.xmlDoc.CreateElement("section");
            xmlSection.InnerText = terminalParam.Section;

            // Terminal sizes and duct-side sizes go to separate tags. All five size tags are
            // written for every terminal, regardless of the section text.
            XmlElement xmlTerminalWidth = this.xmlDoc.CreateElement("terminalwidth");
            xmlTerminalWidth.InnerText = terminalParam.TerminalWidth;
            XmlElement xmlTerminalHeight = this.xmlDoc.CreateElement("terminalheight");
            xmlTerminalHeight.InnerText = terminalParam.TerminalHeight;

            XmlElement xmlDuctWidth = this.xmlDoc.CreateElement("ductwidth");
            xmlDuctWidth.InnerText = terminalParam.DuctWidth;
            XmlElement xmlDuctHeight = this.xmlDoc.CreateElement("ductheight");
            xmlDuctHeight.InnerText = terminalParam.DuctHeight;
            XmlElement xmlDuctDiameter = this.xmlDoc.CreateElement("ductdiameter");
            xmlDuctDiameter.InnerText = terminalParam.DuctDiameter;

            XmlElement xmlName = xmlDoc.CreateElement("name");
            xmlName.InnerText = terminalParam.DataTitle.ElementName;

            XmlElement xmlAirFlow = this.xmlDoc.CreateElement("airflow");
            xmlAirFlow.InnerText = terminalParam.AirFlow;

            XmlElement xmlPressureDrop = this.xmlDoc.CreateElement("pressuredrop");
            xmlPressureDrop.InnerText = terminalParam.PressureDrop;

            // In this layout, name is appended after the duct sizes rather than first. Anything
            // that reads children by position must follow this order, not the duct order.
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlSection);
            xmlElement.AppendChild(xmlTerminalWidth);
            xmlElement.AppendChild(xmlTerminalHeight);
            xmlElement.AppendChild(xmlDuctWidth);
            xmlElement.AppendChild(xmlDuctHeight);
            xmlElement.AppendChild(xmlDuctDiameter);
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlAirFlow);
            xmlElement.AppendChild(xmlPressureDrop);
            // Same final step as for ducts: the Element joins the found system node, or the call
            // throws if no system matched.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出管件信息元素
        /// /// <param name="accessoryParam">导出管件信息</param>
        /// </summary>
        public void AddElement(DataFileAccessoryParam accessoryParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnode_system = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the accessory's System_type.
            for (; xmlnode_system != null; xmlnode_system = xmlnode_system.NextSibling)
            {
                if (xmlnode_system.Attributes["type"].InnerText == accessoryParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = accessoryParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = accessoryParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = accessoryParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = accessoryParam.DataTitle.SystemName;

            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = accessoryParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = accessoryParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = accessoryParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            // An accessory writes section, width, height and diameter, with losscoefficient as its
            // only performance value. It has no flow, velocity or pressure drop tags.
            XmlElement xmlSection = this.xmlDoc.CreateElement("section");
            xmlSection.InnerText = accessoryParam.Section;

            XmlElement xmlWidth = this.xmlDoc.CreateElement("width");
            xmlWidth.InnerText = accessoryParam.Width;

            XmlElement xmlHeight = this.xmlDoc.CreateElement("height");
            xmlHeight.InnerText = accessoryParam.Height;

            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = accessoryParam.Diameter;

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = accessoryParam.DataTitle.ElementName;

            XmlElement xmlLossCoefficient = this.xmlDoc.CreateElement("losscoefficient");
            xmlLossCoefficient.InnerText = accessoryParam.LossCoefficient;

            // Nine children in this order: system type, system name, location, section, width,
            // height, diameter, name, loss coefficient.
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlSection);
            xmlElement.AppendChild(xmlWidth);
            xmlElement.AppendChild(xmlHeight);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlLossCoefficient);
            // Attaches the accessory Element under its system node, the only step that modifies
            // the document.
            xmlnode_system.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出风管配件信息元素
        /// /// <param name="ductFittingParam">导出风管配件信息</param>
        /// </summary>
        public void AddElement(DataFileDuctFittingParam ductFittingParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the fitting's System_type.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == ductFittingParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = ductFittingParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = ductFittingParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = ductFittingParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = ductFittingParam.DataTitle.SystemName;

            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = ductFittingParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = ductFittingParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = ductFittingParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            // Same layout as the duct accessory minus losscoefficient, so a duct fitting Element
            // carries only geometry and identification.
            XmlElement xmlSection = this.xmlDoc.CreateElement("section");
            xmlSection.InnerText = ductFittingParam.Section;

            XmlElement xmlWidth = this.xmlDoc.CreateElement("width");
            xmlWidth.InnerText = ductFittingParam.Width;

            XmlElement xmlHeight = this.xmlDoc.CreateElement("height");
            xmlHeight.InnerText = ductFittingParam.Height;

            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = ductFittingParam.Diameter;

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = ductFittingParam.DataTitle.ElementName;

            // Eight children, in the same order as the accessory layout up to and including name.
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlSection);
            xmlElement.AppendChild(xmlWidth);
            xmlElement.AppendChild(xmlHeight);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlName);
            // Attaches the fitting Element under its system node.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出水管管件信息元素
        /// /// <param name="pipeAccessoryParam">导出水管管件信息</param>
        /// </summary>
        public void AddElement(DataFilePipeAccessoryParam pipeAccessoryParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the pipe accessory's System_type.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == pipeAccessoryParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = pipeAccessoryParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = pipeAccessoryParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = pipeAccessoryParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = pipeAccessoryParam.DataTitle.SystemName;

            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = pipeAccessoryParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = pipeAccessoryParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = pipeAccessoryParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            // Pipe items carry diameter only; unlike the duct-side kinds, no section, width or
            // height tags are produced.
            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = pipeAccessoryParam.Diameter;

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = pipeAccessoryParam.DataTitle.ElementName;

            XmlElement xmlLossCoefficient = this.xmlDoc.CreateElement("losscoefficient");
            xmlLossCoefficient.InnerText = pipeAccessoryParam.LossCoefficient;

            // Six children: system type, system name, location, diameter, name, loss coefficient.
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlLossCoefficient);
            // Attaches the pipe accessory Element under its system node.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出水管配件信息元素
        /// /// <param name="pipeFittingParam">导出水管配件信息</param>
        /// </summary>
        public void AddElement(DataFilePipeFittingParam pipeFittingParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the pipe fitting's System_type.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == pipeFittingParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = pipeFittingParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = pipeFittingParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = pipeFittingParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = pipeFittingParam.DataTitle.SystemName;

            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = pipeFittingParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = pipeFittingParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = pipeFittingParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            // This is the smallest layout: system type, system name, location, diameter and name,
            // with no performance values.
            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = pipeFittingParam.Diameter;

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = pipeFittingParam.DataTitle.ElementName;

            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlName);
            // Attaches the pipe fitting Element under its system node.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出水管信息元素
        /// /// <param name="pipeParam">导出水管信息</param>
        /// </summary>
        public void AddElement(DataFilePipeParam pipeParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the pipe's System_type.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == pipeParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = pipeParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = pipeParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = pipeParam.DataTitle.ElementName;

            // Mirrors the duct layout: the connector system type goes under "systemtype" and
            // DataTitle.SystemType under "systemclassic".
            XmlElement xmlConnSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlConnSystemType.InnerText = pipeParam.ConnSystemType;

            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemclassic");
            xmlSystemType.InnerText = pipeParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = pipeParam.DataTitle.SystemName;

            // As for ducts, DataTitle.Point supplies the start point and the pipe's own EndPoint
            // supplies the end point.
            XmlElement xmlStartPoint = this.xmlDoc.CreateElement("startpoint");
            XmlElement xmlStartPointX = this.xmlDoc.CreateElement("x");
            xmlStartPointX.InnerText = pipeParam.DataTitle.Point.X;
            xmlStartPoint.AppendChild(xmlStartPointX);
            XmlElement xmlStartPointY = this.xmlDoc.CreateElement("y");
            xmlStartPointY.InnerText = pipeParam.DataTitle.Point.Y;
            xmlStartPoint.AppendChild(xmlStartPointY);
            XmlElement xmlStartPointZ = this.xmlDoc.CreateElement("z");
            xmlStartPointZ.InnerText = pipeParam.DataTitle.Point.Z;
            xmlStartPoint.AppendChild(xmlStartPointZ);

            XmlElement xmlEndPoint = this.xmlDoc.CreateElement("endpoint");
            XmlElement xmlEndPointX = this.xmlDoc.CreateElement("x");
            xmlEndPointX.InnerText = pipeParam.EndPoint.X;
            xmlEndPoint.AppendChild(xmlEndPointX);
            XmlElement xmlEndPointY = this.xmlDoc.CreateElement("y");
            xmlEndPointY.InnerText = pipeParam.EndPoint.Y;
            xmlEndPoint.AppendChild(xmlEndPointY);
            XmlElement xmlEndPointZ = this.xmlDoc.CreateElement("z");
            xmlEndPointZ.InnerText = pipeParam.EndPoint.Z;
            xmlEndPoint.AppendChild(xmlEndPointZ);

            // This is the duct layout without section, width and height. The airflow, velocity and
            // pressuredrop tags keep the same names as the duct tags and are filled from the
            // pipe's own fields.
            XmlElement xmlDiameter = this.xmlDoc.CreateElement("diameter");
            xmlDiameter.InnerText = pipeParam.Diameter;

            XmlElement xmlOffset = this.xmlDoc.CreateElement("offset");
            xmlOffset.InnerText = pipeParam.Offset;

            XmlElement xmlAirFlow = this.xmlDoc.CreateElement("airflow");
            xmlAirFlow.InnerText = pipeParam.AirFlow;

            XmlElement xmlVelocity = this.xmlDoc.CreateElement("velocity");
            xmlVelocity.InnerText = pipeParam.Velocity;

            XmlElement xmlPressureDrop = this.xmlDoc.CreateElement("pressuredrop");
            xmlPressureDrop.InnerText = pipeParam.PressureDrop;

            // Eleven children, with name first, matching the relative order of the duct overload.
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlConnSystemType);
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlStartPoint);
            xmlElement.AppendChild(xmlEndPoint);
            xmlElement.AppendChild(xmlDiameter);
            xmlElement.AppendChild(xmlOffset);
            xmlElement.AppendChild(xmlAirFlow);
            xmlElement.AppendChild(xmlVelocity);
            xmlElement.AppendChild(xmlPressureDrop);
            // Attaches the pipe Element under its system node.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 添加导出通用设备风机盘管信息元素
        /// /// <param name="equipmentCoilParam">导出通用设备风机盘管信息</param>
        /// </summary>
        public void AddElement(DataFileEquipmentCoilParam equipmentCoilParam)
        {
            // 1、找到系统的子元素
            XmlNode xmlnodeSystem = this.xmlNodeRoot;
            // Same lookup as the other overloads, keyed on the coil's System_type.
            for (; xmlnodeSystem != null; xmlnodeSystem = xmlnodeSystem.NextSibling)
            {
                if (xmlnodeSystem.Attributes["type"].InnerText == equipmentCoilParam.DataTitle.System_type)
                {
                    break;
                }
            }

            // 2、向此系统添加元素
            XmlElement xmlElement = this.xmlDoc.CreateElement("Element");

            XmlAttribute xmlElement_type = this.xmlDoc.CreateAttribute("type");
            xmlElement_type.InnerText = equipmentCoilParam.DataTitle.Element_type;

            XmlAttribute xmlElement_id = this.xmlDoc.CreateAttribute("id");
            xmlElement_id.InnerText = equipmentCoilParam.DataTitle.Element_id;

            xmlElement.Attributes.Append(xmlElement_type);
            xmlElement.Attributes.Append(xmlElement_id);

            // The coil has no duct or pipe geometry. Unlike the fitting layouts, its name comes
            // before locationpoint.
            XmlElement xmlSystemType = this.xmlDoc.CreateElement("systemtype");
            xmlSystemType.InnerText = equipmentCoilParam.DataTitle.SystemType;

            XmlElement xmlSystemName = this.xmlDoc.CreateElement("systemname");
            xmlSystemName.InnerText = equipmentCoilParam.DataTitle.SystemName;

            XmlElement xmlName = this.xmlDoc.CreateElement("name");
            xmlName.InnerText = equipmentCoilParam.DataTitle.ElementName;

            XmlElement xmlPoint = this.xmlDoc.CreateElement("locationpoint");
            XmlElement xmlPointX = this.xmlDoc.CreateElement("x");
            xmlPointX.InnerText = equipmentCoilParam.DataTitle.Point.X;
            xmlPoint.AppendChild(xmlPointX);
            XmlElement xmlPointY = this.xmlDoc.CreateElement("y");
            xmlPointY.InnerText = equipmentCoilParam.DataTitle.Point.Y;
            xmlPoint.AppendChild(xmlPointY);
            XmlElement xmlPointZ = this.xmlDoc.CreateElement("z");
            xmlPointZ.InnerText = equipmentCoilParam.DataTitle.Point.Z;
            xmlPoint.AppendChild(xmlPointZ);

            // Cool flow, hot flow, air flow and water flow are copied as text, followed by
            // pressure drop, with no conversion.
            XmlElement xmlCoolFlow = this.xmlDoc.CreateElement("coolflow");
            xmlCoolFlow.InnerText = equipmentCoilParam.CoolFlow;

            XmlElement xmlHotFlow = this.xmlDoc.CreateElement("hotflow");
            xmlHotFlow.InnerText = equipmentCoilParam.HotFlow;

            XmlElement xmlAirFlow = this.xmlDoc.CreateElement("airflow");
            xmlAirFlow.InnerText = equipmentCoilParam.AirFlow;

            XmlElement xmlWaterFlow = this.xmlDoc.CreateElement("waterflow");
            xmlWaterFlow.InnerText = equipmentCoilParam.WaterFlow;

            XmlElement xmlPressureDrop = this.xmlDoc.CreateElement("pressuredrop");
            xmlPressureDrop.InnerText = equipmentCoilParam.PressureDrop;

            // Nine children in this order: system type, system name, name, location, the four
            // flows, then pressure drop.
            xmlElement.AppendChild(xmlSystemType);
            xmlElement.AppendChild(xmlSystemName);
            xmlElement.AppendChild(xmlName);
            xmlElement.AppendChild(xmlPoint);
            xmlElement.AppendChild(xmlCoolFlow);
            xmlElement.AppendChild(xmlHotFlow);
            xmlElement.AppendChild(xmlAirFlow);
            xmlElement.AppendChild(xmlWaterFlow);
            xmlElement.AppendChild(xmlPressureDrop);
            // Attaches the coil Element under its system node.
            xmlnodeSystem.AppendChild(xmlElement);
        }
        /// <summary>
        /// 文件保存
        /// </summary>
        public void SaveFile()
        {
            // Serializes the whole tree, both the template content and every Element added since
            // construction, over the path it was loaded from. Nothing reaches disk before this
            // call, and a later call rewrites the file with whatever has been added since.
            this.xmlDoc.Save(this.filePath);
        }
    }
}
