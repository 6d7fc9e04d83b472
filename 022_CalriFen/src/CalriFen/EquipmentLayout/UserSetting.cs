/*
 * Loads an XML settings file once, then reads or writes the text of a child element under a named
 * parent beneath the document element, saving the whole file after every write. If loading fails,
 * the constructor shows the error in a message box and leaves the fields null, so later reads
 * return an empty string and writes do nothing.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// 用户配置文件读写操作
    /// </summary>
    public class UserSetting
    {
        private XmlDocument xmlDoc;
        private string filePath;
        private XmlNode xmlNodeRoot;

        public UserSetting(string xmlFilePath)
        {
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFilePath);

                // Takes the node after the first child. For a file that opens with an XML
                // declaration, this is the document element, and every path below is resolved from
                // it.
                xmlNodeRoot = xmlDoc.FirstChild.NextSibling;
                filePath = xmlFilePath;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "盛远提示！");
                return;
            }
        }

        /// <summary>
        /// 读取指定节点的值
        /// </summary>
        /// <param name="parentNode">父节点名称</param>
        /// <param name="subNode">子节点名称</param>
        /// <returns></returns>
        public string GetValue(string parentNode, string subNode)
        {
            try
            {
                // Both names are XPath expressions that take the first match. A missing parent or
                // child yields null, the next dereference throws, and the catch turns that into an
                // empty string.
                XmlNode targetParentNode = xmlNodeRoot.SelectSingleNode(parentNode);
                XmlNode targetsSubNode = targetParentNode.SelectSingleNode(subNode);

                return targetsSubNode.InnerText;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 对指定节点写入字符串
        /// </summary>
        /// <param name="parentNode">父节点名称</param>
        /// <param name="subNode">子节点名称</param>
        /// <param name="text">写入的字符串</param>
        public void WriteValue(string parentNode, string subNode, string text)
        {
            try
            {
                XmlNode targetParentNode = xmlNodeRoot.SelectSingleNode(parentNode);
                XmlNode targetsSubNode = targetParentNode.SelectSingleNode(subNode);

                targetsSubNode.InnerText = text;

                // Each successful write rewrites the whole file at the constructor's path. Any
                // failure, including a missing node, is ignored and nothing is saved.
                xmlDoc.Save(filePath);
            }
            catch (Exception)
            {
            }
        }
    }
}
