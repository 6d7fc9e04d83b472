using System.Xml;

namespace Assist
{
    /// <summary>
    /// Reads and writes the connection settings file (Data\Config.xml): a 连接配置 root with one
    /// element per setting (Server, Port, DbName, Uid, Pwd, AutoUser, AutoPwd) holding a "value"
    /// attribute. 025's WelviVio.Revit.MEP.Opening.XmlUtils holds the same two functions.
    /// </summary>
    public class XmlUtils
    {
        /// <summary>
        /// Returns "" on any failure: a missing file, root, node or attribute.
        /// </summary>
        public static string GetDataFromConfigFile(string fileName, string noodName, string attributeName)
        {
            string value = "";
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(fileName);
                XmlNode node = xdoc.SelectSingleNode("连接配置/" + noodName);
                value = node.Attributes[attributeName].Value;
            }
            catch
            {
            }
            return value;
        }

        /// <summary>
        /// Changes an attribute that already exists; anything else leaves the file unchanged.
        /// </summary>
        public static void WriteConfigFile(string fileName, string noodName, string attributeName, string value)
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(fileName);
                XmlNode node = xdoc.SelectSingleNode("连接配置/" + noodName);
                node.Attributes[attributeName].Value = value;
                xdoc.Save(fileName);
            }
            catch
            {
            }
        }
    }
}
