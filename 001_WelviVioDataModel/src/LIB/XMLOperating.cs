using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace WelviVio.LIB
{
    /// <summary>
    /// XML操作: loads and saves settings documents, and reads and writes their nodes' text and
    /// attributes. Nodes are found by element name anywhere in the document, and settings
    /// values as parent/child pairs beneath the root.
    /// </summary>
    public static class XMLOperating
    {
        /// <summary>
        /// 加载xml文件
        /// </summary>
        public static XmlDocument LoadXml(string path)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            return xmlDoc;
        }

        /// <summary>
        /// 加载xml文件; a file that does not exist yet gives a new document whose root is rootNode.
        /// </summary>
        public static XmlDocument LoadXml(string path, string rootNode)
        {
            if (File.Exists(path))
            {
                return LoadXml(path);
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            xmlDoc.AppendChild(xmlDoc.CreateElement(rootNode));
            return xmlDoc;
        }

        /// <summary>
        /// 保存xml文件
        /// </summary>
        public static void SaveXml(XmlDocument xmlDoc, string path)
        {
            xmlDoc.Save(path);
        }

        /// <summary>
        /// 读取根节点下 parentNode/subNode 的文本; null when the node is missing.
        /// </summary>
        public static string GetNodeText(XmlDocument xmlDoc, string parentNode, string subNode)
        {
            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(parentNode + "/" + subNode);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// 修改文件中根节点下 parentNode/subNode 的文本并保存
        /// </summary>
        public static void EditNodeText(string path, string parentNode, string subNode, string text)
        {
            XmlDocument xmlDoc = LoadXml(path);
            xmlDoc.DocumentElement.SelectSingleNode(parentNode + "/" + subNode).InnerText = text;
            xmlDoc.Save(path);
        }

        /// <summary>
        /// 读取路径所指的所有节点的文本
        /// </summary>
        public static List<string> GetAllNodesText(XmlDocument xmlDoc, string xPath)
        {
            List<string> texts = new List<string>();
            foreach (XmlNode node in xmlDoc.SelectNodes(xPath))
            {
                texts.Add(node.InnerText);
            }
            return texts;
        }

        /// <summary>
        /// 读取节点下所有子节点的名称
        /// </summary>
        public static List<string> GetAllNodes(XmlDocument xmlDoc, string nodeName)
        {
            List<string> names = new List<string>();
            foreach (XmlNode node in FindElement(xmlDoc, nodeName).ChildNodes)
            {
                if (node is XmlElement)
                {
                    names.Add(node.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// 在 parentNode 节点下添加名为 nodeName 的节点 (the document is saved by the caller).
        /// </summary>
        public static XmlElement AddElement(XmlDocument xmlDoc, string path, string parentNode, string nodeName)
        {
            XmlElement element = xmlDoc.CreateElement(nodeName);
            FindElement(xmlDoc, parentNode).AppendChild(element);
            return element;
        }

        /// <summary>
        /// 取名为 nodeName 的节点，没有则在根节点下创建 (the document is saved by the caller).
        /// </summary>
        public static XmlElement AddorCreatElement(XmlDocument xmlDoc, string path, string nodeName)
        {
            XmlElement element = FindElement(xmlDoc, nodeName);
            if (element == null)
            {
                element = xmlDoc.CreateElement(nodeName);
                xmlDoc.DocumentElement.AppendChild(element);
            }
            return element;
        }

        /// <summary>
        /// 设置节点属性
        /// </summary>
        public static void AddAttribute(XmlElement element, string name, string value)
        {
            element.SetAttribute(name, value);
        }

        /// <summary>
        /// 读取节点属性; null when the node or the attribute is missing.
        /// </summary>
        public static string GetAttribute(XmlDocument xmlDoc, string nodeName, string name)
        {
            XmlElement element = FindElement(xmlDoc, nodeName);
            XmlAttribute attribute = element == null ? null : element.GetAttributeNode(name);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// 修改文件中节点的属性并保存
        /// </summary>
        public static void SetAttribute(string path, string nodeName, string name, string value)
        {
            XmlDocument xmlDoc = LoadXml(path);
            FindElement(xmlDoc, nodeName).SetAttribute(name, value);
            xmlDoc.Save(path);
        }

        private static XmlElement FindElement(XmlDocument xmlDoc, string nodeName)
        {
            return xmlDoc.GetElementsByTagName(nodeName)[0] as XmlElement;
        }
    }
}
