using System;
using System.Globalization;
using System.Xml.Linq;

namespace HYTools
{
    /// <summary>
    /// 自动保存设置文件: Data\AutoSaveSettingFile.xml, one element holding whether to save, the
    /// interval in minutes and the most backup files to keep.
    /// </summary>
    public static class AutoSaveSettingFileReadWriteKit
    {
        /// <summary>
        /// False, with the values untouched, when the file is missing or unreadable.
        /// </summary>
        public static bool ReadMappingFile(string path, ref bool autoSave, ref double interval, ref int fileCount)
        {
            try
            {
                XElement root = XElement.Load(path);
                bool savedAutoSave = (bool)root.Attribute("AutoSave");
                double savedInterval = double.Parse((string)root.Attribute("Interval"), CultureInfo.InvariantCulture);
                int savedFileCount = (int)root.Attribute("FileCount");
                autoSave = savedAutoSave;
                interval = savedInterval;
                fileCount = savedFileCount;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void WriteMappingFile(string path, bool autoSave, double interval, int fileCount)
        {
            new XElement("AutoSaveSetting",
                new XAttribute("AutoSave", autoSave),
                new XAttribute("Interval", interval.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("FileCount", fileCount)).Save(path);
        }
    }
}
