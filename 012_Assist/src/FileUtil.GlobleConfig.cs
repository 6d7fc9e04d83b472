using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Assist
{
    public partial class FileUtil
    {
        /// <summary>
        /// 写全局配置: the values as the attributes of the configuration file's node 全局配置, in
        /// place of the ones it had (the file is made when missing).
        /// </summary>
        public static void WriteGlobleConfig(string fileName, Dictionary<string, string> content)
        {
            XElement root = File.Exists(fileName) ? XElement.Load(fileName) : new XElement("ProjectConfig");
            root.Elements("全局配置").Remove();
            XElement node = new XElement("全局配置");
            foreach (KeyValuePair<string, string> kv in content)
            {
                node.SetAttributeValue(kv.Key, kv.Value);
            }
            root.Add(node);
            root.Save(fileName);
        }

        /// <summary>
        /// 新建临时数据文件: an empty one in place of what the file held.
        /// </summary>
        public static void CreateTempXmlFile(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            new XElement("TempData").Save(fileName);
        }
    }
}
