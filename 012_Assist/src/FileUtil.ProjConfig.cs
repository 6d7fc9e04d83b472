using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// 项目配置：the project's settings (default styles), in an XML file beside the project file,
    /// by section and key, as the temp data file keeps them.
    /// </summary>
    public partial class FileUtil
    {
        public static FileInfo GetProjConfigFile(Document doc)
        {
            string fileName = doc.PathName == "" ? Path.Combine(Path.GetDirectoryName(GetTempDataFile().FullName), doc.Title + ".cfg.xml")
                : Path.ChangeExtension(doc.PathName, ".cfg.xml");
            FileInfo file = new FileInfo(fileName);
            if (!file.Exists)
            {
                CreateTempXmlFile(file.FullName);
            }
            return file;
        }

        public static string GetDataFromConfigFile(string fileName, string section, string key)
        {
            return GetDataFromTempFile(fileName, section, key);
        }

        /// <summary>
        /// 写全局配置: the values of section 全局配置.
        /// </summary>
        public static void WriteGlobleConfig(string fileName, Dictionary<string, string> content)
        {
            XElement root = XElement.Load(fileName);
            root.Elements("Section").Where(s => (string)s.Attribute("Name") == "全局配置").Remove();
            root.Add(new XElement("Section", new XAttribute("Name", "全局配置"),
                content.Select(kv => new XElement("Item", new XAttribute("Key", kv.Key), new XAttribute("Value", kv.Value)))));
            root.Save(fileName);
        }

        /// <summary>
        /// An empty data file.
        /// </summary>
        public static void CreateTempXmlFile(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            new XElement("TempData").Save(fileName);
        }
    }
}
