using System.IO;
using System.Xml;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class FileUtil
    {
        /// <summary>
        /// 工程配置文件: beside the model file, named after it with the .xml extension (in the
        /// temporary folder while the model is unsaved).
        /// </summary>
        public static FileInfo GetProjConfigFile(Document doc)
        {
            string dir = string.IsNullOrEmpty(doc.PathName) ? Path.GetTempPath() : Path.GetDirectoryName(doc.PathName);
            return new FileInfo(Path.Combine(dir, Path.GetFileNameWithoutExtension(doc.Title) + ".xml"));
        }

        /// <summary>
        /// The attribute of the named node of the configuration file; "" on any failure: a missing
        /// file, node or attribute.
        /// </summary>
        public static string GetDataFromConfigFile(string fileName, string nodeName, string attributeName)
        {
            string value = "";
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(fileName);
                XmlNode node = xdoc.SelectSingleNode("//" + nodeName);
                value = node.Attributes[attributeName].Value;
            }
            catch
            {
            }
            return value;
        }
    }
}
