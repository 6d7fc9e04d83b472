/*
 * Keeps an XML file of named style nodes, each holding five System nodes whose add children
 * describe piping system types by name, abbreviation, color, line pattern and line weight. creat
 * seeds the file with one default style, readBig and readstruct turn it into bigStruct and
 * systemTypeStruct objects, and GetSystemClass lists the pipingSystemType names under one style.
 * Rewriting takes two steps: deleteNext empties the root, then each writeInfoToXML call appends
 * one complete style. Each method loads and, when writing, saves the file itself, so no document
 * is shared between calls.
 */
using System.IO;
using System.Collections.Generic;
using global::System.Xml;
namespace WelviVio.HVAC
{
	// Token: 0x02000004 RID: 4
	internal class XML
	{
		// Token: 0x06000008 RID: 8 RVA: 0x000022B8 File Offset: 0x000004B8
		public static void creat(string path, string rootNode)
		{
			// An existing file is left untouched, so this only seeds a missing file and never
			// resets one.
			bool flag = !File.Exists(path);
			if (flag)
			{
				XmlDocument xmlDocument = new XmlDocument();
				// The declaration must be appended before the root element, because an XmlDocument
				// takes only one element child and the declaration has to come first.
				XmlDeclaration newChild = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
				xmlDocument.AppendChild(newChild);
				XmlElement xmlElement = xmlDocument.CreateElement(rootNode);
				xmlDocument.AppendChild(xmlElement);
				// The seeded style holds five empty System nodes and no add entries, so reading it
				// yields empty arrays.
				XmlNode xmlNode = xmlDocument.CreateElement("styleNode");
				(xmlNode as XmlElement).SetAttribute("name", "默认样式");
				xmlElement.AppendChild(xmlNode);
				XmlNode xmlNode2 = xmlDocument.CreateElement("System");
				(xmlNode2 as XmlElement).SetAttribute("name", "空调风系统");
				xmlNode.AppendChild(xmlNode2);
				XmlNode xmlNode3 = xmlDocument.CreateElement("System");
				(xmlNode3 as XmlElement).SetAttribute("name", "空调水系统");
				xmlNode.AppendChild(xmlNode3);
				XmlNode xmlNode4 = xmlDocument.CreateElement("System");
				(xmlNode4 as XmlElement).SetAttribute("name", "消防系统");
				xmlNode.AppendChild(xmlNode4);
				XmlNode xmlNode5 = xmlDocument.CreateElement("System");
				(xmlNode5 as XmlElement).SetAttribute("name", "给排水系统");
				xmlNode.AppendChild(xmlNode5);
				XmlNode xmlNode6 = xmlDocument.CreateElement("System");
				(xmlNode6 as XmlElement).SetAttribute("name", "采暖系统");
				xmlNode.AppendChild(xmlNode6);
				xmlDocument.Save(path);
			}
		}
		// Token: 0x06000009 RID: 9 RVA: 0x00002428 File Offset: 0x00000628
		public static List<bigStruct> readBig(string path, string rootNodeName)
		{
			List<bigStruct> list = new List<bigStruct>();
			XmlDocument xmlDocument = new XmlDocument();
			// Setting the resolver to null stops Load from fetching external DTDs or entities that
			// the file refers to.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			// SelectSingleNode takes rootNodeName as an XPath from the document node, so a plain
			// name matches the root element. Every child is cast to XmlElement, so a comment or
			// text node here makes the cast throw.
			XmlNodeList childNodes = xmlDocument.SelectSingleNode(rootNodeName).ChildNodes;
			foreach (object obj in childNodes)
			{
				XmlNode xmlNode = (XmlNode)obj;
				bigStruct bigStruct = new bigStruct();
				XmlElement xmlElement = (XmlElement)xmlNode;
				// Every style element needs a name attribute, or the indexer returns null and
				// Value throws.
				bigStruct.style = xmlElement.Attributes["name"].Value;
				// Each of the five readstruct calls reloads the file from disk, so one style costs
				// five more loads. Also, if two styles share a name, each one reads the data of
				// the first match.
				bigStruct.HVACDuctsystemStruct = XML.readstruct(path, rootNodeName, bigStruct.style, "空调风系统");
				bigStruct.HVACWatersystemStruct = XML.readstruct(path, rootNodeName, bigStruct.style, "空调水系统");
				bigStruct.WatersystemStruct = XML.readstruct(path, rootNodeName, bigStruct.style, "给排水系统");
				bigStruct.FiresystemStruct = XML.readstruct(path, rootNodeName, bigStruct.style, "消防系统");
				bigStruct.CNsystemStruct = XML.readstruct(path, rootNodeName, bigStruct.style, "采暖系统");
				list.Add(bigStruct);
			}
			return list;
		}
		// Token: 0x0600000A RID: 10 RVA: 0x00002564 File Offset: 0x00000764
		public static systemTypeStruct[] readstruct(string path, string rootNodeName, string styleNodeName, string readNodeName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			XmlNodeList childNodes = xmlDocument.SelectSingleNode(rootNodeName).ChildNodes;
			XmlNodeList xmlNodeList = null;
			XmlNodeList xmlNodeList2 = null;
			foreach (object obj in childNodes)
			{
				XmlNode xmlNode = (XmlNode)obj;
				XmlElement xmlElement = (XmlElement)xmlNode;
				// Only the first style whose name matches is used, and the loop breaks there.
				bool flag = xmlElement.Attributes["name"].Value == styleNodeName;
				if (flag)
				{
					xmlNodeList = xmlElement.ChildNodes;
					break;
				}
			}
			// If no style matched, xmlNodeList is still null and this foreach throws. The style
			// named by styleNodeName must therefore exist.
			foreach (object obj2 in xmlNodeList)
			{
				XmlNode xmlNode2 = (XmlNode)obj2;
				XmlElement xmlElement2 = (XmlElement)xmlNode2;
				bool flag2 = xmlElement2.Attributes["name"].Value == readNodeName;
				if (flag2)
				{
					xmlNodeList2 = xmlElement2.ChildNodes;
					break;
				}
			}
			// The named System must also exist under that style, or xmlNodeList2 is null here. If
			// it exists with no add children, count is 0 and an empty array is returned.
			int count = xmlNodeList2.Count;
			systemTypeStruct[] array = new systemTypeStruct[count];
			for (int i = 0; i < count; i++)
			{
				array[i] = new systemTypeStruct();
			}
			int num = 0;
			foreach (object obj3 in xmlNodeList2)
			{
				XmlNode xmlNode3 = (XmlNode)obj3;
				// This guard cannot fail, because count is the length of the same list. For 3 add
				// children, num runs 0, 1, 2 and stops at 3.
				bool flag3 = num < count;
				if (flag3)
				{
					XmlElement xmlElement3 = (XmlElement)xmlNode3;
					// SystemClass is taken from the requested System name and not from the XML.
					// This lets writeInfoToXML route the entry back to the same System node.
					array[num].SystemClass = readNodeName;
					// All six attribute names are case-sensitive and must be present on every add
					// element. Note that the file uses both pipingSystemType and PipeSystemType.
					array[num].PipingSystemType = xmlElement3.Attributes["pipingSystemType"].Value;
					array[num].PipeSystemType = xmlElement3.Attributes["PipeSystemType"].Value;
					array[num].PipingSystemTypeAbb = xmlElement3.Attributes["PipingSystemTypeAbb"].Value;
					array[num].Color = xmlElement3.Attributes["color"].Value;
					array[num].LinePattern = xmlElement3.Attributes["linePattern"].Value;
					array[num].LineWeight = xmlElement3.Attributes["lineWeight"].Value;
					num++;
				}
			}
			return array;
		}

		// Token: 0x0600000B RID: 11 RVA: 0x000027CC File Offset: 0x000009CC
		public static List<string> GetSystemClass(string path, string rootNodeName, string styleNodeName, string readNodeName)
		{
			List<string> list = new List<string>();
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			XmlNodeList childNodes = xmlDocument.SelectSingleNode(rootNodeName).ChildNodes;

			foreach (object NodeCl in childNodes)
			{
				XmlNode xmlNode = (XmlNode)NodeCl;
				XmlElement xmlElement = (XmlElement)xmlNode;
				// readNodeName is compared with style names at the root level, so here it selects
				// a style rather than a System.
				bool flag = xmlElement.Attributes["name"].Value == readNodeName;
				if (flag)
				{
					XmlNodeList ChildNode = xmlElement.ChildNodes;
					foreach (object obj in ChildNode)
					{
						XmlNode xmlNode2 = (XmlNode)obj;
						XmlElement xmlElement2 = (XmlElement)xmlNode2;
						// This walks every System of the matched style, so the names of all five
						// systems end up in one flat list, in file order.
						foreach (object obj4 in xmlElement2.ChildNodes)
						{
							XmlElement xmlElement4 = (XmlElement)obj4;
							list.Add(xmlElement4.Attributes["pipingSystemType"].Value.ToString());
						}
					}
				}
			}
			return list;
		}

		public static void deleteNext(string path, string rootNodeName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			XmlNode xmlNode = xmlDocument.SelectSingleNode(rootNodeName);
			// RemoveAll removes the root's attributes as well as every style node, and keeps only
			// the empty root element itself.
			xmlNode.RemoveAll();
			xmlDocument.Save(path);
		}
		// Token: 0x0600000D RID: 13 RVA: 0x00002994 File Offset: 0x00000B94
		public static void writeInfoToXML(string path, string styleNodeName, string rootNodeName, List<systemTypeStruct> list)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			// The root must already exist. Run creat first, and call deleteNext before this method
			// if the style list should be replaced rather than added to.
			XmlNode xmlNode = xmlDocument.SelectSingleNode(rootNodeName);
			XmlNodeList childNodes = xmlDocument.SelectSingleNode(rootNodeName).ChildNodes;
			bool flag = false;
			bool flag2 = !flag;
			if (flag2)
			{
				// A new style is appended each time, without checking for an existing style of the
				// same name, so repeated calls add duplicate styles.
				XmlNode xmlNode2 = xmlDocument.CreateElement("styleNode");
				(xmlNode2 as XmlElement).SetAttribute("name", styleNodeName);
				xmlNode.AppendChild(xmlNode2);
				XmlNode xmlNode3 = xmlDocument.CreateElement("System");
				(xmlNode3 as XmlElement).SetAttribute("name", "空调风系统");
				xmlNode2.AppendChild(xmlNode3);
				XmlNode xmlNode4 = xmlDocument.CreateElement("System");
				(xmlNode4 as XmlElement).SetAttribute("name", "空调水系统");
				xmlNode2.AppendChild(xmlNode4);
				XmlNode xmlNode5 = xmlDocument.CreateElement("System");
				(xmlNode5 as XmlElement).SetAttribute("name", "消防系统");
				xmlNode2.AppendChild(xmlNode5);
				XmlNode xmlNode6 = xmlDocument.CreateElement("System");
				(xmlNode6 as XmlElement).SetAttribute("name", "给排水系统");
				xmlNode2.AppendChild(xmlNode6);
				XmlNode xmlNode7 = xmlDocument.CreateElement("System");
				(xmlNode7 as XmlElement).SetAttribute("name", "采暖系统");
				xmlNode2.AppendChild(xmlNode7);
				List<string> list2 = new List<string>();
				list2.Add("空调风系统");
				list2.Add("空调水系统");
				list2.Add("消防系统");
				list2.Add("采暖系统");
				list2.Add("给排水系统");
				// The outer loop groups entries by system class, while the inner loop keeps the
				// input order within each system. Entries whose SystemClass matches none of the
				// five names are written nowhere.
				foreach (string b in list2)
				{
					foreach (systemTypeStruct systemTypeStruct in list)
					{
						bool flag3 = systemTypeStruct.SystemClass == b;
						if (flag3)
						{
							XmlNode xmlNode8 = xmlDocument.CreateElement("add");
							(xmlNode8 as XmlElement).SetAttribute("pipingSystemType", systemTypeStruct.PipingSystemType);
							(xmlNode8 as XmlElement).SetAttribute("PipingSystemTypeAbb", systemTypeStruct.PipingSystemTypeAbb);
							(xmlNode8 as XmlElement).SetAttribute("PipeSystemType", systemTypeStruct.PipeSystemType);
							(xmlNode8 as XmlElement).SetAttribute("color", systemTypeStruct.Color);
							(xmlNode8 as XmlElement).SetAttribute("linePattern", systemTypeStruct.LinePattern);
							(xmlNode8 as XmlElement).SetAttribute("lineWeight", systemTypeStruct.LineWeight);
							// Each System name is mapped to the node created above for it. With
							// this chain, an entry for the fourth name in list2 goes to xmlNode7
							// and not to the fourth node created.
							bool flag4 = b == "空调风系统";
							if (flag4)
							{
								xmlNode3.AppendChild(xmlNode8);
							}
							else
							{
								bool flag5 = b == "空调水系统";
								if (flag5)
								{
									xmlNode4.AppendChild(xmlNode8);
								}
								else
								{
									bool flag6 = b == "消防系统";
									if (flag6)
									{
										xmlNode5.AppendChild(xmlNode8);
									}
									else
									{
										bool flag7 = b == "给排水系统";
										if (flag7)
										{
											xmlNode6.AppendChild(xmlNode8);
										}
										else
										{
											bool flag8 = b == "采暖系统";
											if (flag8)
											{
												xmlNode7.AppendChild(xmlNode8);
											}
										}
									}
								}
							}
						}
					}
				}
				// The file is saved only after all entries are attached, so a failure partway
				// through leaves the file on disk unchanged.
				xmlDocument.Save(path);
			}
		}
	}
}
