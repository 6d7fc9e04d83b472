using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WelviVio.LIB;

namespace Assist
{
    /// <summary>
    /// 临时数据：what the dialogs keep from one use to the next, in one XML file of the user's
    /// data, by section and key.
    /// </summary>
    public partial class FileUtil
    {
        public static FileInfo GetTempDataFile()
        {
            FileInfo file = new FileInfo(Path.GetFullPath(Path.Combine(Product.UserDataLocation, "TempData.xml")));
            if (!file.Exists)
            {
                Directory.CreateDirectory(file.DirectoryName);
                new XElement("TempData").Save(file.FullName);
            }
            return file;
        }

        /// <summary>
        /// The value kept under the section and key; empty when there is none.
        /// </summary>
        public static string GetDataFromTempFile(string fileName, string section, string key)
        {
            XElement item = XElement.Load(fileName).Elements("Section").Where(s => (string)s.Attribute("Name") == section)
                .Elements("Item").FirstOrDefault(i => (string)i.Attribute("Key") == key);
            return item == null ? "" : (string)item.Attribute("Value");
        }

        /// <summary>
        /// Keeps the values of the section (what kind of data it is with it), in place of the ones
        /// it had.
        /// </summary>
        public static void WriteTempData(string fileName, string section, ConfigData kind, Dictionary<string, string> content)
        {
            XElement root = XElement.Load(fileName);
            root.Elements("Section").Where(s => (string)s.Attribute("Name") == section).Remove();
            root.Add(new XElement("Section", new XAttribute("Name", section), new XAttribute("Kind", kind),
                content.Select(kv => new XElement("Item", new XAttribute("Key", kv.Key), new XAttribute("Value", kv.Value)))));
            root.Save(fileName);
        }
    }
}
