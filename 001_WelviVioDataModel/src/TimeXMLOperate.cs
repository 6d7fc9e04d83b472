/*
 * Stores TimeAssign records and room settings as XML files in the Data\TimeAssign folder under
 * Product.InstallLocation, using the XMLOperating and FileTools helpers to read and write them.
 * Each TimeAssign file has one "时间指派" element whose "ver", "名称", "类型" and T0 to T23 attributes map
 * onto a TimeAssign. GetTimeAssign first runs CopyFile, which expands the "默认时间" template into six
 * per-category files and splits each "电器设备" file into three. It then lists the folder again and
 * builds the result from each file-name prefix. The keyword methods load, edit and save a
 * caller-named file rooted at "SpaceKeywords", matching entries by "KID". AddSpaceInfo edits a
 * "SpaceTypes" document and builds its "Param" children through CreatSetNodeValue.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using WelviVio.LIB;
using WelviVio.BIM;

namespace WelviVio.DataModel
{
    /// <summary>
    /// Every member is static and the class holds no mutable state of its own except pathName, so
    /// callers can use the methods in any order. The one required order is inside GetTimeAssign,
    /// which must finish CopyFile before it reads any file.
    /// </summary>
    public class TimeXMLOperate
    {
        /// <summary>
        /// Computed once, when the class is first used, by adding the Data\TimeAssign segment to
        /// Product.InstallLocation. The field is not readonly, so assigning it later would change
        /// where every method here reads and writes. AddInfo treats it as a folder by joining file
        /// names onto it, and the FileTools listings of it supply the TimeAssign files.
        /// </summary>
        private static string pathName = Product.InstallLocation + @"\Data\TimeAssign";

        /// <summary>
        /// Hands pathName and the caller's root element name straight to XMLOperating.LoadXml and
        /// returns that document unchanged. AddSpaceInfo calls it with "SpaceTypes", so that
        /// document comes from the same location as the TimeAssign data.
        /// </summary>
        public static XmlDocument LoadXMl(string rootNode)
        {
            return XMLOperating.LoadXml(pathName, rootNode);
        }
        /// <summary>
        /// 获取时间指派文件
        /// </summary>
        /// <returns></returns>
        public static List<FileInfo> GetTimeAssignFile()
        {
            // Returns the raw folder listing. Unlike GetTimeAssign, it does not run CopyFile
            // first, so the "默认时间" template and any unsplit "电器设备" file appear here exactly as
            // they are on disk.
            return FileTools.GetAllFileInfo(pathName);
        }
        /// <summary>
        /// 初始化加载
        /// 根据类型创建节点，已存在的节点不再添加
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="listNodeName"></param>
        /// <returns></returns>
        public static bool LoadTimeAssign(string rootNode, List<string> listNodeName)
        {
            // b only becomes true after the save succeeds. Because the catch block rethrows, the
            // method either returns true or throws, and it never returns false.
            bool b = false;
            try
            {
                //加载xml
                XmlDocument xmlDoc = XMLOperating.LoadXml(pathName, rootNode);
                // The existing names are read once, before the loop. Each requested name is
                // therefore checked against what the document held when it was loaded, not against
                // names added earlier in this same call.
                List<string> nodeNames = XMLOperating.GetAllNodes(xmlDoc, rootNode);
                foreach (string name in listNodeName)
                {
                    // Skipping names that already exist makes the call repeatable: a second call
                    // with the same list adds nothing to a document the first call completed.
                    if (!nodeNames.Contains(name))
                    {
                        XMLOperating.AddElement(xmlDoc, pathName, rootNode, name);
                    }
                }
                // Saves once, after the loop, through XMLOperating.SaveXml to the same pathName
                // used for loading.
                XMLOperating.SaveXml(xmlDoc, pathName);
                b = true;
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the helper's own exception type rather than a wrapped one.
                throw;
            }
            return b;
        }
        /// <summary>
        /// 在开始清空所有数据的时候使用
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="timeAssign"></param>
        public static void AddTimeAssignNodes(XmlDocument xmlDoc, TimeAssign timeAssign)
        {
            // Works on the document the caller passes in instead of loading one, so the caller
            // decides what the document already contains. The new element is named TsName and
            // placed under the element named TsParent, and the whole document is saved afterwards.
            try
            {
                //添加父节点，状态
                XmlElement xmlParentNode = XMLOperating.AddElement(xmlDoc, pathName, timeAssign.TsParent,timeAssign.TsName);// 此处Node为节点名称
                // GetTimeAssign and SetTimeAssignAtrribute read back these exact attribute names
                // ("ver", "名称", "类型", T0 to T23). Renaming one here without changing the readers
                // would make that value unreadable. Values are written with ToString(), and the
                // readers parse them back with Convert.
                XMLOperating.AddAttribute(xmlParentNode, "ver", timeAssign.Version.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "名称", timeAssign.TsName); 
                XMLOperating.AddAttribute(xmlParentNode, "类型", timeAssign.TsType);                               
                // There are twenty-four slots, T0 through T23, each written from the TimeAssign
                // property of the same name. SetTimeAssignAtrribute reads exactly this range and
                // no more.
                XMLOperating.AddAttribute(xmlParentNode, "T0", timeAssign.T0.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T1", timeAssign.T1.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T2", timeAssign.T2.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T3", timeAssign.T3.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T4", timeAssign.T4.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T5", timeAssign.T5.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T6", timeAssign.T6.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T7", timeAssign.T7.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T8", timeAssign.T8.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T9", timeAssign.T9.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T10", timeAssign.T10.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T11", timeAssign.T11.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T12", timeAssign.T12.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T13", timeAssign.T13.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T14", timeAssign.T14.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T15", timeAssign.T15.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T16", timeAssign.T16.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T17", timeAssign.T17.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T18", timeAssign.T18.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T19", timeAssign.T19.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T20", timeAssign.T20.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T21", timeAssign.T21.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T22", timeAssign.T22.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T23", timeAssign.T23.ToString());
                // Writes the caller's document to pathName once all twenty-seven attributes are in
                // place.
                XMLOperating.SaveXml(xmlDoc, pathName);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 新建文件
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="timeAssign"></param>
        public static bool AddInfo(string rootNode, TimeAssign timeAssign)
        {
            // Like LoadTimeAssign, this method either returns true or throws.
            bool b = false;
            // Each TimeAssign gets its own file in the folder. For a TsFileName of
            // "照明_默认.TimeAssign", the path is pathName, a backslash, then that name. GetTimeAssign
            // stores the name without its folder, so a record read from disk and passed back here
            // is written to the file it came from.
            string xmlName = pathName + "\\" + timeAssign.TsFileName;
            try
            {
                XmlDocument xmlDoc = XMLOperating.LoadXml(xmlName, rootNode);
                // The attributes go on the element that AddorCreatElement returns for "时间指派".
                // CopyFile and DeleteXMLByTimeAssignType address the attributes by that same
                // element name.
                XmlElement xmlParentNode = XMLOperating.AddorCreatElement(xmlDoc, xmlName, @"时间指派");
                // Uses the same attribute set and order as AddTimeAssignNodes, so GetTimeAssign
                // can read files written either way.
                XMLOperating.AddAttribute(xmlParentNode, "ver", timeAssign.Version.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "名称", timeAssign.TsName);
                XMLOperating.AddAttribute(xmlParentNode, "类型", timeAssign.TsType);
                XMLOperating.AddAttribute(xmlParentNode, "T0", timeAssign.T0.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T1", timeAssign.T1.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T2", timeAssign.T2.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T3", timeAssign.T3.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T4", timeAssign.T4.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T5", timeAssign.T5.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T6", timeAssign.T6.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T7", timeAssign.T7.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T8", timeAssign.T8.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T9", timeAssign.T9.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T10", timeAssign.T10.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T11", timeAssign.T11.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T12", timeAssign.T12.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T13", timeAssign.T13.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T14", timeAssign.T14.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T15", timeAssign.T15.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T16", timeAssign.T16.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T17", timeAssign.T17.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T18", timeAssign.T18.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T19", timeAssign.T19.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T20", timeAssign.T20.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T21", timeAssign.T21.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T22", timeAssign.T22.ToString());
                XMLOperating.AddAttribute(xmlParentNode, "T23", timeAssign.T23.ToString());
                // Saves with XmlDocument.Save straight to the per-file path. This is unlike the
                // node-based methods, which save through XMLOperating.SaveXml and pathName.
                xmlDoc.Save(xmlName);
                b = true;
            }
            catch (Exception)
            {

                throw;
            }
            return b;
        }
        /// <summary>
        /// 读取所有timeassign中的最新值
        /// </summary>
        public static List<TimeAssign> GetTimeAssign(string rootNode)
        {
            // Entries are added in the order FileTools lists the files, skipping any file whose
            // prefix is not recognised.
            List<TimeAssign> listTimeAssigns = new List<TimeAssign>();
            List<FileInfo> files = FileTools.GetAllFileInfo(pathName);
            // This must run before any reading. It creates the six "<category>_默认" files from the
            // template, splits "电器设备" files, and rewrites every other file's "类型" to its file-name
            // stem.
            CopyFile(files);
            // CopyFile can add files and delete "电器设备" files, so the first listing only serves as
            // its input. This second listing, taken afterwards, is the one that gets read. Reading
            // the first list instead would try to load deleted files and would miss the new
            // copies.
            List<FileInfo> filesR = FileTools.GetAllFileInfo(pathName);
            foreach (FileInfo item in filesR)
            {
                // Every listed file is passed to XMLOperating.LoadXml before its prefix is
                // checked, including the template that the switch later skips.
                XmlDocument xmltem = XMLOperating.LoadXml(item.FullName, rootNode);
                // This takes the bare file name.
                string fileName = item.Name;
                string typeName = "";
                // The category is the text before the first underscore. In "电子设备_默认.TimeAssign"
                // the first "_" is at index 4, so typeName is "电子设备". A name with no underscore,
                // such as "默认时间.TimeAssign", gets an empty typeName, falls to the default case and
                // never appears in the result.
                if (fileName.Contains(@"_"))
                {
                    typeName = fileName.Substring(0, fileName.IndexOf("_"));
                }
                else
                {
                    typeName = "";
                }
                // This instance is replaced in every matched case and simply discarded for files
                // that do not match.
                TimeAssign timeAssign = new TimeAssign();
                // Only six prefixes are accepted, the same six as CopyFile's allNames array and
                // CreatSetNodeValue's labels. The case bodies are identical except for the
                // category string passed as TsParent.
                switch (typeName)
                {
                    case "新风":
                        // Returns a TimeAssign with TsParent set to the category and T0 to T23
                        // filled in. The name, version and type are then copied from the same
                        // element.
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "新风");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        // Convert.ToInt32 throws FormatException if "ver" holds non-numeric text.
                        // That exception escapes GetTimeAssign and stops the whole read, not just
                        // this file. Files copied from the template have "ver" set to "1" by
                        // CopyFile.
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        // AddInfo joins this folder-less name back onto pathName, so later writes
                        // go to this same file.
                        timeAssign.TsFileName = fileName;
                        // Every entry read from disk starts with Operation set to "无操作".
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    case "人员":
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "人员");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        timeAssign.TsFileName = fileName;
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    case "照明":
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "照明");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        timeAssign.TsFileName = fileName;
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    case "电子设备":
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "电子设备");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        timeAssign.TsFileName = fileName;
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    case "电动设备":
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "电动设备");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        timeAssign.TsFileName = fileName;
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    case "电热设备":
                        timeAssign = SetTimeAssignAtrribute(rootNode, xmltem, "电热设备");
                        timeAssign.TsName = XMLOperating.GetAttribute(xmltem, rootNode, "名称");
                        timeAssign.Version = Convert.ToInt32(XMLOperating.GetAttribute(xmltem, rootNode, "ver"));
                        timeAssign.TsType = XMLOperating.GetAttribute(xmltem, rootNode, "类型");
                        timeAssign.TsFileName = fileName;
                        timeAssign.Operation = "无操作";
                        listTimeAssigns.Add(timeAssign);
                        break;
                    // Unrecognised prefixes add nothing. These include the empty prefix and
                    // "电器设备", whose files CopyFile has already split and removed before this loop
                    // runs.
                    default:
                        break;
                }
            }
            return listTimeAssigns;
        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="listFInfo"></param>
        public static void CopyFile(List<FileInfo> listFInfo)
        {
            foreach (FileInfo item in listFInfo)
            {
                var fileName = item.Name;
                // These are the six category prefixes, and each gets its own copy of the template.
                // The template is recognised only by an exact, case-sensitive match on the bare
                // name "默认时间.TimeAssign".
                string[] allNames = { "新风", "人员", "照明", "电子设备", "电动设备", "电热设备" };
                //复制6份
                if (fileName == @"默认时间.TimeAssign")
                {
                    foreach (var subItem in allNames)
                    {
                        // Substitutes the category and "_默认" for the template stem. For "新风" the
                        // target is "新风_默认.TimeAssign" in the same folder.
                        string newFileName = item.FullName.Replace(@"默认时间", @subItem+"_默认");
                        // An existing copy is left untouched, so later calls never overwrite edits
                        // made to a default file. Once all six copies exist, the template produces
                        // nothing new.
                        if (File.Exists(newFileName))
                        {
                            continue;
                        }
                        else
                        {
                            // The copy keeps the template's T0 to T23 values. Only three
                            // attributes are then rewritten: "名称" and "类型" both become, for
                            // example, "新风_默认", and "ver" is reset to "1".
                            item.CopyTo(newFileName);
                            XMLOperating.SetAttribute(newFileName, @"时间指派", @"名称", subItem + "_默认");
                            XMLOperating.SetAttribute(newFileName, @"时间指派", @"ver", "1");
                            XMLOperating.SetAttribute(newFileName, @"时间指派", @"类型", subItem+"_默认");
                        }
                    }
                }
                else
                {
                    // Every file other than the template is expected to contain "_". With no
                    // underscore, IndexOf returns -1 and Substring throws
                    // ArgumentOutOfRangeException, ending the whole pass. A name without "." fails
                    // the same way on the next line.
                    string type = fileName.Substring(0, fileName.IndexOf("_"));
                    //复制名称
                    string typeName = fileName.Substring(0, fileName.LastIndexOf("."));
                    // A "电器设备" file is split into three files, one each for "电子设备", "电动设备" and
                    // "电热设备", which all share its T0 to T23 values. The original is deleted
                    // afterwards, so each such file goes through this branch only once.
                    if (type == "电器设备")
                    {
                        String newFileName = item.FullName.Replace(@"电器设备", @"电子设备");
                        string newFileName2 = item.FullName.Replace(@"电器设备", @"电动设备");
                        string newFileName3 = item.FullName.Replace(@"电器设备", @"电热设备");
                        // Each target is created only if it does not exist yet, so an interrupted
                        // split can finish on a later call without overwriting copies already
                        // made. These copies keep the original's "ver", since only "名称" and "类型"
                        // are rewritten.
                        if (File.Exists(newFileName) == false)
                        {
                            item.CopyTo(newFileName);
                            XMLOperating.SetAttribute(newFileName, @"时间指派", @"名称", typeName.Replace(@"电器设备", @"电子设备"));
                            XMLOperating.SetAttribute(newFileName, @"时间指派", @"类型", typeName.Replace(@"电器设备", @"电子设备"));
                        }
                        if (File.Exists(newFileName2) == false)
                        {
                            item.CopyTo(newFileName2);
                            XMLOperating.SetAttribute(newFileName2, @"时间指派", @"名称", typeName.Replace(@"电器设备", @"电动设备"));
                            XMLOperating.SetAttribute(newFileName2, @"时间指派", @"类型", typeName.Replace(@"电器设备", @"电动设备"));
                        }
                        if (File.Exists(newFileName3) == false)
                        {
                            item.CopyTo(newFileName3);
                            XMLOperating.SetAttribute(newFileName3, @"时间指派", @"名称", typeName.Replace(@"电器设备", @"电热设备"));
                            XMLOperating.SetAttribute(newFileName3, @"时间指派", @"类型", typeName.Replace(@"电器设备", @"电热设备"));
                        }
                        // The original is deleted once all three targets have been made or found
                        // to exist. This deletion is why GetTimeAssign lists the folder a second
                        // time.
                        item.Delete();
                    }
                    else
                    {
                        // Every other file has its "类型" rewritten to its file-name stem on each
                        // call, for example "照明_X" for "照明_X.TimeAssign".
                        // DeleteXMLByTimeAssignType later matches against this value.
                        XMLOperating.SetAttribute(item.FullName, @"时间指派", @"类型", typeName);
                    }
                }
            }
        }
        /// <summary>
        /// 设置时间指派属性
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="strParent"></param>
        /// <returns></returns>
        public static TimeAssign SetTimeAssignAtrribute(string rootNode, XmlDocument xmlDoc, string strParent)
        {
            return new TimeAssign()
            {
                TsParent = strParent,
                T0 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T0")),
                T1 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T1")),
                T2 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T2")),
                T3 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T3")),
                T4 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T4")),
                T5 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T5")),
                T6 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T6")),
                T7 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T7")),
                T8 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T8")),
                T9 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T9")),
                T10 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T10")),
                T11 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T11")),
                T12 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T12")),
                T13 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T13")),
                T14 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T14")),
                T15 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T15")),
                T16 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T16")),
                T17 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T17")),
                T18 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T18")),
                T19 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T19")),
                T20 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T20")),
                T21 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T21")),
                T22 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T22")),
                T23 = Convert.ToDouble(XMLOperating.GetAttribute(xmlDoc, rootNode, "T23")),

            };
        }
        /// <summary>
        /// 删除对应类型的XML
        /// </summary>
        /// <param name="taType"></param>
        /// <returns></returns>
        public static bool DeleteXMLByTimeAssignType(string taType)
        {
            // b becomes true as soon as any file is deleted, so false means that no file's "类型"
            // matched taType.
            bool b = false;
            try
            {
                // The listing is a fixed List, so deleting files inside the loop does not disturb
                // the iteration.
                List<FileInfo> files = FileTools.GetAllFileInfo(pathName);
                foreach (var item in files)
                {
                    // Each file is loaded just to read one attribute. The match uses the "类型"
                    // value inside the file, not the file name, though CopyFile keeps the two in
                    // step.
                    XmlDocument xmlDoc = XMLOperating.LoadXml(item.FullName);
                    string type = XMLOperating.GetAttribute(xmlDoc, "时间指派", "类型");
                    // Every file with a matching type is deleted, not only the first. The
                    // comparison is exact and case-sensitive.
                    if (type == taType)
                    {
                        item.Delete();
                        b = true;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            return b;
        }

        /// <summary>
        /// 获取所有关键字匹配项
        /// </summary>
        /// <returns></returns>
        public static List<RoomKeyToSpace> GetAllRoomKeyInfo(string xmlName)
        {
            // Entries are returned in the document order of the child elements.
            List<RoomKeyToSpace> listKeyWods = new List<RoomKeyToSpace>();
            try
            {
                // Like the other keyword methods, this one reads from the path the caller passes
                // in.
                XmlDocument xmlDoc = XMLOperating.LoadXml(xmlName);
                // SelectSingleNode with a bare name looks for a "SpaceKeywords" child of the
                // document, which is its root element. If the root has a different name, the
                // result is null and the loop throws NullReferenceException. The other keyword
                // methods depend on the same root.
                XmlNode xmlNode = xmlDoc.SelectSingleNode("SpaceKeywords");
                //遍历节点下item
                foreach (XmlNode item in xmlNode.ChildNodes)
                {
                    RoomKeyToSpace rKeyToSpace = new RoomKeyToSpace();
                    // Each child is cast with as, so a non-element child such as an XML comment
                    // yields null, and the next line then throws.
                    XmlElement xmlEle = item as XmlElement;
                    // XmlElement.GetAttribute returns an empty string when an attribute is
                    // missing, so absent text fields come back as "" rather than null.
                    rKeyToSpace.KeyId = xmlEle.GetAttribute("KID");
                    rKeyToSpace.RoomKey = xmlEle.GetAttribute("RoomKey");
                    rKeyToSpace.RoomUseName = xmlEle.GetAttribute("RoomUseName");
                    // RoomUseId is the only numeric field. An empty or non-numeric value makes
                    // Convert.ToInt32 throw FormatException, and the whole read fails.
                    rKeyToSpace.RoomUseId = Convert.ToInt32(xmlEle.GetAttribute("RoomUseId"));
                    rKeyToSpace.Opetation = xmlEle.GetAttribute("Operation");
                    listKeyWods.Add(rKeyToSpace);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return listKeyWods;
        }
        /// <summary>
        /// 新增关键字匹配信息
        /// </summary>
        /// <param name="rkts"></param>
        /// <returns></returns>
        public static bool AddRoomKeyInfo(string xmlName, RoomKeyToSpace rkts)
        {
            bool b = false;
            try
            {
                XmlDocument xmlDoc = XMLOperating.LoadXml(xmlName);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("SpaceKeywords");
                // The new element uses the same five attribute names that GetAllRoomKeyInfo reads,
                // with RoomUseId stored as its decimal text.
                XmlElement xmlEle = xmlDoc.CreateElement("SpaceKeyword");
                xmlEle.SetAttribute("KID", rkts.KeyId);
                xmlEle.SetAttribute("RoomUseName", rkts.RoomUseName);
                xmlEle.SetAttribute("RoomUseId", rkts.RoomUseId.ToString());
                xmlEle.SetAttribute("RoomKey", rkts.RoomKey);
                xmlEle.SetAttribute("Operation", rkts.Opetation);
                // Appended at the end without checking KID. Adding a KID that already exists
                // creates a second entry, and UpdataRoomKeyInfo would then overwrite every element
                // carrying that KID.
                xmlNode.AppendChild(xmlEle);
                // Saved back to the same path it was loaded from.
                xmlDoc.Save(xmlName);
                b = true;
            }
            catch (Exception)
            {
                throw;
            }
            return b;
        }
        /// <summary>
        /// 更新一个关键内容
        /// </summary>
        /// <param name="rkts"></param>
        /// <returns></returns>
        public static bool UpdataRoomKeyInfo(string xmlName, RoomKeyToSpace rkts)
        {
            bool b = false;
            try
            {
                XmlDocument xmlDoc = XMLOperating.LoadXml(xmlName);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("SpaceKeywords");
                foreach (XmlNode item in xmlNode.ChildNodes)
                {
                    XmlElement xmlEle = item as XmlElement;
                    // Entries are matched by exact KID. KID itself is never changed, and every
                    // matching element has its other four attributes overwritten.
                    if (xmlEle.GetAttribute("KID") == rkts.KeyId)
                    {
                        xmlEle.SetAttribute("RoomUseName", rkts.RoomUseName);
                        xmlEle.SetAttribute("RoomUseId", rkts.RoomUseId.ToString());
                        xmlEle.SetAttribute("RoomKey", rkts.RoomKey);
                        xmlEle.SetAttribute("Operation", rkts.Opetation);
                    }
                }
                // The file is saved even when no KID matched, so the method returns true in that
                // case as well.
                xmlDoc.Save(xmlName);
                b = true;
            }
            catch (Exception)
            {
                throw;
            }
            return b;
        }
        /// <summary>
        /// 删除一个关键字匹配
        /// </summary>
        /// <param name="keyId"></param>
        /// <returns></returns>
        public static bool DeleteRoomKeyInfo(string xmlName, string keyId)
        {
            bool b = false;
            try
            {
                XmlDocument xmlDoc = XMLOperating.LoadXml(xmlName);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("SpaceKeywords");
                foreach (XmlNode item in xmlNode.ChildNodes)
                {
                    XmlElement xmlEle = item as XmlElement;
                    // Entries are matched by exact, case-sensitive comparison of the "KID"
                    // attribute.
                    if (xmlEle.GetAttribute("KID") == keyId)
                    {
                        xmlNode.RemoveChild(item);
                    }
                }
                // The file is written and true is returned whether or not an entry was found.
                xmlDoc.Save(xmlName);
                b = true;
            }
            catch (Exception)
            {
                throw;
            }
            return b;
        }

        /// <summary>
        /// 新增房间信息
        /// </summary>
        /// <param name="name"></param>
        /// <param name="slp"></param>
        /// <returns></returns>
        public static bool AddSpaceInfo(string name, SpaceLoadParameter slp)
        {
            bool b = false;
            try
            {
                // Loads the "SpaceTypes" document through LoadXMl, which means from pathName, and
                // then looks up its "SpaceTypes" root element.
                XmlDocument xmlDoc = LoadXMl(@"SpaceTypes");
                XmlNode XmlNode = xmlDoc.SelectSingleNode(@"SpaceTypes");
                // Gathers the "name" attribute of every existing SpaceType, so that a new
                // SpaceType is created only when name is not already present.
                List<string> allname = new List<string>();
                XmlElement xmlRoomUseInfo;
                XmlElement xmlSpaceType;
                XmlElement xmlParam_DongJiSNSJWD;
                XmlElement xmlParam_DongJiSNSJXDSD;
                XmlElement xmlParam_XiaJiSNSJWD;
                XmlElement xmlParam_XiaJiSNSJXDSD;
                XmlElement xmlParam_RenYuanMD;
                XmlElement xmlParam_ZhaoMingBZ;
                XmlElement xmlParam_SheBeiBZ;
                XmlElement xmlParam_XinFengL;
                XmlElement xmlParam_ZaoYin;
                XmlElement xmlParam_ZongLengZB;
                XmlElement xmlParam_ZongReZB;
                XmlElement xmlParam_WeiHuLZB;
                XmlElement xmlParam_RenYuanLZB;
                XmlElement xmlParam_XinFengLZB;
                XmlElement xmlParam_QiTaLZB;
                XmlElement xmlParam_WeiHuRZB;
                XmlElement xmlParam_RenYuanRZB;
                XmlElement xmlParam_XinFengRZB;
                XmlElement xmlParam_LaoDongQD;
                XmlElement xmlParam_ShiNeiZDFS;
                XmlElement xmlParam_QiTaRZB;
                XmlElement xmlParam_XinFengSJB;
                XmlElement xmlParam_RenYuanSJB;
                XmlElement xmlParam_ZhaoMingSJB;
                XmlElement xmlParam_DianDongSJB;
                XmlElement xmlParam_DianReSJB;
                XmlElement xmlParam_DianZiSJB;
                XmlElement xmlParam_DianDongGL;
                XmlElement xmlParam_DianReGL;
                XmlElement xmlParam_DianZiGL;
                XmlElement xmlParam_RenYuanZS;
                XmlElement xmlParam_YongShuiBZ;
                XmlElement xmlParam_DianDongTSSYXS;
                XmlElement xmlParam_DianReTSSYXS;
                XmlElement xmlParam_DianZiTSSYXS;
                XmlElement xmlParam_DongJiCNSNSJWD;
                XmlElement xmlParam_DongJiCNSJXDSD;
                XmlElement xmlParam_LaoDongLX;
                XmlElement xmlParam_XiaoShuiBZ;
                XmlElement xmlParam_YunXuSJWDBD;
                XmlElement xmlParam_YunXuDJSJWDBD;
                XmlElement xmlParam_YunXuSJXDSDBD;
                XmlElement xmlParam_YunXuDJSJXDSDBD;

                foreach (var item in XmlNode.ChildNodes)
                {
                    // Each child is cast with as, so a non-element child yields null and the
                    // following GetAttribute call throws.
                    xmlRoomUseInfo = item as XmlElement;
                    allname.Add(xmlRoomUseInfo.GetAttribute("name"));
                    if (xmlRoomUseInfo.GetAttribute("name") == "name")
                    {
                        foreach (var item1 in xmlRoomUseInfo.ChildNodes)
                        {
                            XmlElement xmlParam = item1 as XmlElement;
                            // Maps each Param to its SpaceLoadParameter value by the Param's
                            // "name" attribute. The six schedule Params store the value in
                            // "dayScheduleIdRef"; every other Param stores it in an attribute
                            // named after the Param itself. Params whose names are not listed are
                            // left unchanged.
                            switch (xmlParam.GetAttribute("name"))
                            {
                                case @"冬季空调设计温度":
                                    xmlParam.SetAttribute(@"冬季空调设计温度", slp.DongJiSNSJWD.ToString());
                                    break;
                                case @"冬季空调设计相对湿度":
                                    xmlParam.SetAttribute(@"冬季空调设计相对湿度", slp.DongJiSNSJXDSD.ToString());
                                    break;
                                case @"夏季空调设计温度":
                                    xmlParam.SetAttribute(@"夏季空调设计温度", slp.XiaJiSNSJWD.ToString());
                                    break;
                                case @"夏季空调设计相对湿度":
                                    xmlParam.SetAttribute(@"夏季空调设计相对湿度", slp.XiaJiSNSJXDSD.ToString());
                                    break;
                                case @"人员密度":
                                    xmlParam.SetAttribute(@"人员密度", slp.RenYuanMD.ToString());
                                    break;
                                case "照明标准":
                                    xmlParam.SetAttribute("照明标准", slp.ZhaoMingBZ.ToString());
                                    break;
                                case "设备标准":
                                    xmlParam.SetAttribute(@"设备标准", slp.SheBeiBZ.ToString());
                                    break;
                                case @"新风量":
                                    xmlParam.SetAttribute(@"新风量", slp.XinFengL.ToString());
                                    break;
                                case "噪音":
                                    xmlParam.SetAttribute("噪音", slp.ZaoYin.ToString());
                                    break;
                                case "总冷指标":
                                    xmlParam.SetAttribute("总冷指标", slp.ZongLengZB.ToString());
                                    break;
                                case "总热指标":
                                    xmlParam.SetAttribute("总热指标", slp.ZongReZB.ToString());
                                    break;
                                case "维护冷指标":
                                    xmlParam.SetAttribute(@"维护冷指标", slp.WeiHuLZB.ToString());
                                    break;
                                case "人员冷指标":
                                    xmlParam.SetAttribute("人员冷指标", slp.RenYuanLZB.ToString());
                                    break;
                                case "新风冷指标":
                                    xmlParam.SetAttribute("新风冷指标", slp.XinFengLZB.ToString());
                                    break;
                                case "其他冷指标":
                                    xmlParam.SetAttribute(@"其他冷指标", slp.QiTaLZB.ToString());
                                    break;
                                case "维护热指标":
                                    xmlParam.SetAttribute(@"维护热指标", slp.WeiHuRZB.ToString());
                                    break;
                                case "人员热指标":
                                    xmlParam.SetAttribute("人员热指标", slp.RenYuanRZB.ToString());
                                    break;
                                case "新风热指标":
                                    xmlParam.SetAttribute("新风热指标", slp.XinFengRZB.ToString());
                                    break;
                                case "劳动强度(enum)":
                                    xmlParam.SetAttribute(@"劳动强度(enum)", slp.LaoDongQD.ToString());
                                    break;
                                case "室内允许最大风速(m/s)":
                                    xmlParam.SetAttribute(@"室内允许最大风速(m/s)", slp.ShiNeiZDFS.ToString());
                                    break;
                                case "其他热指标(W/m^2)":
                                    xmlParam.SetAttribute(@"其他热指标(W/m^2)", slp.QiTaRZB.ToString());
                                    break;
                                case "新风时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.XinFengSJB.ToString());
                                    break;
                                case "人员时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.RenYuanSJB.ToString());
                                    break;
                                case "照明时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.ZhaoMingSJB.ToString());
                                    break;
                                case "电动设备时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.DianDongSJB.ToString());
                                    break;
                                case "电热设备时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.DianReSJB.ToString());
                                    break;
                                case "电子设备时间表":
                                    xmlParam.SetAttribute("dayScheduleIdRef", slp.DianZiSJB.ToString());
                                    break;
                                case "电动设备功率(W/m2)":
                                    xmlParam.SetAttribute("电动设备功率(W/m2)", slp.DianDongGL.ToString());
                                    break;
                                case "电热设备功率(W/m2)":
                                    xmlParam.SetAttribute("电热设备功率(W/m2)", slp.DianReGL.ToString());
                                    break;
                                case "电子设备功率(W/m2)":
                                    xmlParam.SetAttribute("电子设备功率(W/m2)", slp.DianZiGL.ToString());
                                    break;
                                case "人员总数":
                                    xmlParam.SetAttribute("人员总数", slp.RenYuanZS.ToString());
                                    break;
                                case "用水量标准":
                                    xmlParam.SetAttribute("用水量标准", slp.YongShuiBZ.ToString());
                                    break;
                                case "照度":
                                    xmlParam.SetAttribute("照度", slp.ZhaoDu.ToString());
                                    break;
                                case "电动设备同时使用系数":
                                    xmlParam.SetAttribute("电动设备同时使用系数", slp.DianDongTSSYXS.ToString());
                                    break;
                                case "电热设备同时使用系数":
                                    xmlParam.SetAttribute("电热设备同时使用系数", slp.DianReTSSYXS.ToString());
                                    break;
                                case "电子设备同时使用系数":
                                    xmlParam.SetAttribute("电子设备同时使用系数", slp.DianZiTSSYXS.ToString());
                                    break;
                                case "冬季采暖设计温度":
                                    xmlParam.SetAttribute("冬季采暖设计温度", slp.DongJiCNSNSJWD.ToString());
                                    break;
                                case "冬季采暖设计相对湿度":
                                    xmlParam.SetAttribute("冬季采暖设计相对湿度", slp.DongJiCNSJXDSD.ToString());
                                    break;
                                case "允许设计温度波动":
                                    xmlParam.SetAttribute("允许设计温度波动", slp.YunXuSJWDBD.ToString());
                                    break;
                                case "允许采暖设计温度波动":
                                    xmlParam.SetAttribute("允许采暖设计温度波动", slp.YunXuDJSJWDBD.ToString());
                                    break;
                                case "允许设计相对湿度波动":
                                    xmlParam.SetAttribute(@"允许设计相对湿度波动", slp.YunXuSJXDSDBD.ToString());
                                    break;
                                case "允许采暖设计相对湿度波动":
                                    xmlParam.SetAttribute(@"允许采暖设计相对湿度波动", slp.YunXuDJSJXDSDBD.ToString());
                                    break;
                            }
                        }
                    }
                }
                // A new SpaceType is built only when no existing SpaceType has this name, so
                // calling twice with the same name adds it only once.
                if (!allname.Contains(name))
                {
                    // CreatSetNodeValue makes each Param, and the AppendChild sequence below sets
                    // their order inside the SpaceType.
                    xmlSpaceType = xmlDoc.CreateElement("SpaceType");
                    xmlSpaceType.SetAttribute("name", name);
                    // Each value goes in as the ToString() text of the matching SpaceLoadParameter
                    // property.
                    xmlParam_DongJiSNSJWD = CreatSetNodeValue(xmlDoc, @"冬季空调设计温度", slp.DongJiSNSJWD.ToString());
                    xmlParam_DongJiSNSJXDSD = CreatSetNodeValue(xmlDoc, @"冬季空调设计相对湿度", slp.DongJiSNSJXDSD.ToString());
                    xmlParam_XiaJiSNSJWD = CreatSetNodeValue(xmlDoc, @"夏季空调设计温度", slp.XiaJiSNSJWD.ToString());
                    xmlParam_XiaJiSNSJXDSD = CreatSetNodeValue(xmlDoc, @"夏季空调设计相对湿度", slp.XiaJiSNSJXDSD.ToString());
                    xmlParam_RenYuanMD = CreatSetNodeValue(xmlDoc, @"人员密度", slp.RenYuanMD.ToString());
                    xmlParam_ZhaoMingBZ = CreatSetNodeValue(xmlDoc, "照明标准", slp.ZhaoMingBZ.ToString());
                    xmlParam_SheBeiBZ = CreatSetNodeValue(xmlDoc, @"设备标准", slp.SheBeiBZ.ToString());
                    xmlParam_XinFengL = CreatSetNodeValue(xmlDoc, @"新风量", slp.XinFengL.ToString());
                    xmlParam_ZaoYin = CreatSetNodeValue(xmlDoc, "噪音", slp.ZaoYin.ToString());
                    xmlParam_ZongLengZB = CreatSetNodeValue(xmlDoc, "总冷指标", slp.ZongLengZB.ToString());
                    xmlParam_ZongReZB = CreatSetNodeValue(xmlDoc, "总热指标", slp.ZongReZB.ToString());
                    xmlParam_WeiHuLZB = CreatSetNodeValue(xmlDoc, @"维护冷指标", slp.WeiHuLZB.ToString());
                    xmlParam_RenYuanLZB = CreatSetNodeValue(xmlDoc, "人员冷指标", slp.RenYuanLZB.ToString());
                    xmlParam_XinFengLZB = CreatSetNodeValue(xmlDoc, "新风冷指标", slp.XinFengLZB.ToString());
                    xmlParam_QiTaLZB = CreatSetNodeValue(xmlDoc, @"其他冷指标", slp.QiTaLZB.ToString());
                    xmlParam_WeiHuRZB = CreatSetNodeValue(xmlDoc, @"维护热指标", slp.WeiHuRZB.ToString());
                    xmlParam_RenYuanRZB = CreatSetNodeValue(xmlDoc, "人员热指标", slp.RenYuanRZB.ToString());
                    xmlParam_XinFengRZB = CreatSetNodeValue(xmlDoc, "新风热指标", slp.XinFengRZB.ToString());
                    xmlParam_LaoDongQD = CreatSetNodeValue(xmlDoc, @"劳动强度(enum)", slp.LaoDongQD.ToString());
                    xmlParam_ShiNeiZDFS = CreatSetNodeValue(xmlDoc, @"室内允许最大风速(m/s)", slp.ShiNeiZDFS.ToString());
                    xmlParam_QiTaRZB = CreatSetNodeValue(xmlDoc, @"其他热指标(W/m^2)", slp.QiTaRZB.ToString());
                    // The six schedule Params pass their schedule reference as the value.
                    // CreatSetNodeValue stores that reference in "dayScheduleIdRef" and puts the
                    // category label in "value".
                    xmlParam_XinFengSJB = CreatSetNodeValue(xmlDoc, "新风时间表", slp.XinFengSJB.ToString());
                    xmlParam_RenYuanSJB = CreatSetNodeValue(xmlDoc, "人员时间表", slp.RenYuanSJB.ToString());
                    xmlParam_ZhaoMingSJB = CreatSetNodeValue(xmlDoc, "照明时间表", slp.ZhaoMingSJB.ToString());
                    xmlParam_DianDongSJB = CreatSetNodeValue(xmlDoc, "电动设备时间表", slp.DianDongSJB.ToString());
                    xmlParam_DianReSJB = CreatSetNodeValue(xmlDoc, "电热设备时间表", slp.DianReSJB.ToString());
                    xmlParam_DianZiSJB = CreatSetNodeValue(xmlDoc, "电子设备时间表", slp.DianZiSJB.ToString());
                    xmlParam_DianDongGL = CreatSetNodeValue(xmlDoc, "电动设备功率(W/m2)", slp.DianDongGL.ToString());
                    xmlParam_DianReGL = CreatSetNodeValue(xmlDoc, "电热设备功率(W/m2)", slp.DianReGL.ToString());
                    xmlParam_DianZiGL = CreatSetNodeValue(xmlDoc, "电子设备功率(W/m2)", slp.DianZiGL.ToString());
                    xmlParam_RenYuanZS = CreatSetNodeValue(xmlDoc, "人员总数", slp.RenYuanZS.ToString());
                    xmlParam_YongShuiBZ = CreatSetNodeValue(xmlDoc, "用水量标准", slp.YongShuiBZ.ToString());
                    xmlParam_XiaoShuiBZ = CreatSetNodeValue(xmlDoc, @"照度", slp.ZhaoDu.ToString());
                    xmlParam_DianDongTSSYXS = CreatSetNodeValue(xmlDoc, @"电动设备同时使用系数", slp.DianDongTSSYXS.ToString());
                    xmlParam_DianReTSSYXS = CreatSetNodeValue(xmlDoc, @"电热设备同时使用系数", slp.DianReTSSYXS.ToString());
                    xmlParam_DianZiTSSYXS = CreatSetNodeValue(xmlDoc, @"电子设备同时使用系数", slp.DianZiTSSYXS.ToString());
                    xmlParam_DongJiCNSNSJWD = CreatSetNodeValue(xmlDoc, @"冬季采暖设计温度", slp.DongJiCNSNSJWD.ToString());
                    xmlParam_DongJiCNSJXDSD = CreatSetNodeValue(xmlDoc, @"冬季采暖设计相对湿度", slp.DongJiCNSJXDSD.ToString());
                    xmlParam_LaoDongLX = CreatSetNodeValue(xmlDoc, @"劳动类型", slp.LaoDongQD.ToString());
                    xmlParam_YunXuSJWDBD = CreatSetNodeValue(xmlDoc, @"允许设计温度波动", slp.YunXuSJWDBD.ToString());
                    xmlParam_YunXuDJSJWDBD = CreatSetNodeValue(xmlDoc, @"允许采暖设计温度波动", slp.YunXuDJSJWDBD.ToString());
                    xmlParam_YunXuSJXDSDBD = CreatSetNodeValue(xmlDoc, @"允许设计相对湿度波动", slp.YunXuSJXDSDBD.ToString());
                    xmlParam_YunXuDJSJXDSDBD = CreatSetNodeValue(xmlDoc, @"允许采暖设计相对湿度波动", slp.YunXuDJSJXDSDBD.ToString());
           
                    // Child order in the document follows this append sequence, not the order in
                    // which the elements were created above.
                    xmlSpaceType.AppendChild(xmlParam_DongJiSNSJWD);
                    xmlSpaceType.AppendChild(xmlParam_DongJiSNSJXDSD);
                    xmlSpaceType.AppendChild(xmlParam_XiaJiSNSJWD);
                    xmlSpaceType.AppendChild(xmlParam_XiaJiSNSJXDSD);
                    xmlSpaceType.AppendChild(xmlParam_RenYuanMD);
                    xmlSpaceType.AppendChild(xmlParam_ZhaoMingBZ);
                    xmlSpaceType.AppendChild(xmlParam_SheBeiBZ);
                    xmlSpaceType.AppendChild(xmlParam_XinFengL);
                    xmlSpaceType.AppendChild(xmlParam_ZaoYin);
                    xmlSpaceType.AppendChild(xmlParam_ZongLengZB);
                    xmlSpaceType.AppendChild(xmlParam_ZongReZB);
                    xmlSpaceType.AppendChild(xmlParam_WeiHuLZB);
                    xmlSpaceType.AppendChild(xmlParam_RenYuanLZB);
                    xmlSpaceType.AppendChild(xmlParam_XinFengLZB);
                    xmlSpaceType.AppendChild(xmlParam_QiTaLZB);
                    xmlSpaceType.AppendChild(xmlParam_WeiHuRZB);
                    xmlSpaceType.AppendChild(xmlParam_RenYuanRZB);
                    xmlSpaceType.AppendChild(xmlParam_XinFengRZB);
                    xmlSpaceType.AppendChild(xmlParam_LaoDongQD);
                    xmlSpaceType.AppendChild(xmlParam_ShiNeiZDFS);
                    xmlSpaceType.AppendChild(xmlParam_QiTaRZB);
                    xmlSpaceType.AppendChild(xmlParam_XinFengSJB);
                    xmlSpaceType.AppendChild(xmlParam_RenYuanSJB);
                    xmlSpaceType.AppendChild(xmlParam_ZhaoMingSJB);
                    xmlSpaceType.AppendChild(xmlParam_DianDongSJB);
                    xmlSpaceType.AppendChild(xmlParam_DianReSJB);
                    xmlSpaceType.AppendChild(xmlParam_DianZiSJB);
                    xmlSpaceType.AppendChild(xmlParam_DianDongGL);
                    xmlSpaceType.AppendChild(xmlParam_DianReGL);
                    xmlSpaceType.AppendChild(xmlParam_DianZiGL);
                    xmlSpaceType.AppendChild(xmlParam_RenYuanZS);
                    xmlSpaceType.AppendChild(xmlParam_YongShuiBZ);
                    xmlSpaceType.AppendChild(xmlParam_XiaoShuiBZ);
                    xmlSpaceType.AppendChild(xmlParam_DianDongTSSYXS);
                    xmlSpaceType.AppendChild(xmlParam_DianReTSSYXS);
                    xmlSpaceType.AppendChild(xmlParam_DianZiTSSYXS);
                    xmlSpaceType.AppendChild(xmlParam_DongJiCNSNSJWD);
                    xmlSpaceType.AppendChild(xmlParam_DongJiCNSJXDSD);
                    xmlSpaceType.AppendChild(xmlParam_LaoDongLX);
                    xmlSpaceType.AppendChild(xmlParam_YunXuSJWDBD);
                    xmlSpaceType.AppendChild(xmlParam_YunXuDJSJWDBD);
                    xmlSpaceType.AppendChild(xmlParam_YunXuSJXDSDBD);
                    xmlSpaceType.AppendChild(xmlParam_YunXuDJSJXDSDBD);
                    XmlNode.AppendChild(xmlSpaceType);
                    XmlNode.AppendChild(xmlSpaceType);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return b;
        }
        /// <summary>
        /// 为PARAM写入对应值
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static XmlElement CreatSetNodeValue(XmlDocument xmlDoc, string name, string value)
        {
            // The element is created by xmlDoc, so it belongs to that document and can be appended
            // only into it. It is returned unattached, and the caller must append it.
            XmlElement xmlParam = xmlDoc.CreateElement("Param");
            // Schedule names get a fixed category label as "value" and the caller's value as
            // "dayScheduleIdRef". For example, ("人员时间表", "12") produces name="人员时间表", value="人员",
            // dayScheduleIdRef="12". The labels are the same six prefixes GetTimeAssign accepts
            // for file names.
            switch (name)
            {
                case "新风时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "新风");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                case "人员时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "人员");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                case "照明时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "照明");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                case "电动设备时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "电动设备");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                case "电子设备时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "电子设备");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                case "电热设备时间表":
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", "电热设备");
                    xmlParam.SetAttribute("dayScheduleIdRef", value);
                    break;
                // Every other parameter is stored as a plain name/value pair. For example,
                // ("人员密度", "0.1") produces name="人员密度", value="0.1" with no "dayScheduleIdRef"
                // attribute.
                default:
                    xmlParam.SetAttribute("name", name);
                    xmlParam.SetAttribute("value", value);
                    break;
            }
            return xmlParam;
        }
    }
}
