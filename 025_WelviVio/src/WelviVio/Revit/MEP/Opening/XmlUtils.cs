/*
 * Reads and writes the XML behind the opening tools, using three kinds of file. The first is a
 * settings file under the application's Data folder, only read here, that gives per-cut-type
 * reserve sizes. The second is a per-model data file that stores wall and floor openings as
 * elements named "Id-" plus a Guid. The third is a connection config file of named nodes, each
 * with a value attribute. Every method loads its file from disk, works on it through XmlDocument
 * and, when writing, saves the whole document back, so no state is kept between calls.
 * CreateDataFile must first build the "墙洞" and "板洞" containers that the Add, Update and Read
 * methods look for, and CreateConfigFile lays out the nodes that WriteConfigFile and
 * GetDataFromConfigFile use. Add writes attributes that Update and the Read methods reach by the
 * same names, so that attribute set must stay in step across all of them.
 */
using System;

using System.IO;

using System.Windows.Forms;

using System.Xml;

using System.Collections.Generic;


using DBService;

using Autodesk.Revit.DB;

using WelviVio.Revit.MEP.Opening;
namespace WelviVio.Revit.MEP.Opening
{
    /// <summary>
    /// Error handling differs by method. The settings readers, the path helpers, CreateDataFile and
    /// CreateConfigFile let exceptions reach the caller. The opening readers, getGuid and
    /// AddWallOpening show the message in a MessageBox. AddFloorOpening, both Update methods,
    /// GetDataFromConfigFile and WriteConfigFile discard exceptions silently.
    /// </summary>
    public class XmlUtils
    {
        #region 修改config文件的操作函数

        /// <summary>
        /// 根据传入参数得到配置文件中某一节点信息
        /// </summary>
        public static XmlNode GetOpeningSetNode(string sType)
        {
            XmlNode node = null;

            // The path is rebuilt and the file reloaded on every call, and nothing here catches
            // errors, so a missing file makes Load throw straight to the caller.
            string sFileName = Assist.AssistFunc.GetAppRootPath() + "\\Data\\OpeningSet.xml";

            XmlDocument doc = new XmlDocument();

            doc.Load(sFileName);

            // A bare name as XPath only matches the document element when it has this name;
            // otherwise root is null and the foreach below throws a NullReferenceException.
            XmlNode root = doc.SelectSingleNode("开洞设置");

            // The loop does not stop at a match, so if several children share sType the last one
            // wins; null comes back when none matches.
            foreach (XmlNode child in root)
            {
                if (child.Name == sType)
                {
                    node = child;
                }
            }
            return node;
        }
        /// <summary>
        /// 获取圆形洞口的预留量
        /// </summary>
        public static double GetCircleOutSize(CutType ct, HostType ht)
        {

            // Stays 0 when the cut type has no node, when the host type is neither a wall nor a
            // floor, or when the settings file has no matching child.
            double Size = 0;

            XmlNode InfoNode = null;

            // Each cut type maps to one child of the settings root. For example, ct = ePipe with
            // ht = eStruWall reads the WallD attribute of the "水管" node, so a stored "50" returns
            // 50.0.
            if (ct == CutType.eDuct)
            {
                InfoNode = GetOpeningSetNode("风管");
            }

                else if (ct == CutType.ePipe)
            {
                InfoNode = GetOpeningSetNode("水管");

            }

                else if (ct == CutType.eBridge)
            {
                InfoNode = GetOpeningSetNode("桥架");
            }

            if (InfoNode != null)
            {
                // Architectural and structural walls share the WallD attribute; only eFloor reads
                // FloorD.
                if (ht == HostType.eArchWall || ht == HostType.eStruWall)
                {
                    Size = Convert.ToDouble(InfoNode.Attributes["WallD"].Value);
                }

                else if (ht == HostType.eFloor)
                {
                    Size = Convert.ToDouble(InfoNode.Attributes["FloorD"].Value);
                }
            }

            return Size;

        }

        /// <summary>
        /// 获取矩形孔洞的预留量，返回RectOutSize对象
        /// </summary>
        public static RectOutSize GetRectOutSize(CutType ct, HostType ht)
        {

            // All four sides start at 0, which is what the caller gets whenever no node or host
            // type matches.
            RectOutSize rect = new RectOutSize();
            XmlNode InfoNode = null;

            if (ct == CutType.eDuct)
            {
                InfoNode = GetOpeningSetNode("风管");
            }

                else if (ct == CutType.ePipe)
            {
                InfoNode = GetOpeningSetNode("水管");

            }

                else if (ct == CutType.eBridge)
            {
                InfoNode = GetOpeningSetNode("桥架");
            }

            if (InfoNode != null)
            {
                // Walls read the four Wall* attributes and floors the four Floor* ones. All four
                // must exist, or the read throws partway and the exception goes to the caller.
                if (ht == HostType.eArchWall || ht == HostType.eStruWall)
                {
                    rect.Left = Convert.ToDouble(InfoNode.Attributes["WallL"].Value);

                    rect.Right = Convert.ToDouble(InfoNode.Attributes["WallR"].Value);

                    rect.Top = Convert.ToDouble(InfoNode.Attributes["WallT"].Value);

                    rect.Bottom = Convert.ToDouble(InfoNode.Attributes["WallB"].Value);
                }

                else if (ht == HostType.eFloor)
                {
                    rect.Left = Convert.ToDouble(InfoNode.Attributes["FloorL"].Value);

                    rect.Right = Convert.ToDouble(InfoNode.Attributes["FloorR"].Value);

                    rect.Top = Convert.ToDouble(InfoNode.Attributes["FloorT"].Value);

                    rect.Bottom = Convert.ToDouble(InfoNode.Attributes["FloorB"].Value);
                }
            }


            return rect;

        }

        #endregion

        #region 洞口数据协同操作
        /// <summary>
        /// 获取文档所在目录的绝对路径
        /// </summary>
        public static string GetPathName( Autodesk.Revit.DB.Document doc)
        {
            // PathName is the model's full path. For example, C:\Proj\Tower.rvt gives LastIndexOf
            // = 7 and the result C:\Proj, with no trailing backslash.
            string filename = doc.PathName;
            // An empty PathName, or one with no backslash, gives -1, and Substring(0, -1) then
            // throws ArgumentOutOfRangeException.
            int num = filename.LastIndexOf("\\");

            filename = filename.Substring(0, num);
            return filename;
        }
    

        #region 配置文件的操作函数

        public static string GetDataFromConfigFile(string fileName,string noodName,string attributeName)
        {
            // Returns the empty string when the file cannot be loaded, when the root is not
            // "连接配置", when no child has noodName, or when the attribute is missing, because every
            // exception is swallowed.
            string value = "";
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(fileName);
                XmlNode root = xdoc.SelectSingleNode("连接配置");
                // Only the first child named noodName is read; the break ends the search there.
                foreach (XmlNode node in root)
                {
                    if (node.Name == noodName)
                    {
                        value = node.Attributes[attributeName].Value;
                        break;
                    }
                }                
            }
            catch
            {
               
            }
            return value;
        }
        /// <summary>
        /// 创建数据文件
        /// </summary>
        public static void CreateDataFile(string fileName)
        {

            // Acts only when the file is absent, so an existing data file and its openings are
            // left as they are.
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Exists == false)
            {
                XmlDocument xmlDoc = new XmlDocument();

                // Save writes the file in the encoding this declaration names, which must be able
                // to hold the Chinese element names.
                XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
                xmlDoc.AppendChild(docNode);

                #region 创建xml空间
                // Builds the root "协同数据" with two empty containers: "墙洞" for wall openings and
                // "板洞" for floor openings. These are the names every Add, Update and Read method
                // searches for.
                XmlElement RootNode = xmlDoc.CreateElement("", "协同数据", "");
                xmlDoc.AppendChild(RootNode);

                XmlElement ElementWallSet = xmlDoc.CreateElement("墙洞");

                XmlElement ElementFloorSet = xmlDoc.CreateElement("板洞");

                RootNode.AppendChild(ElementWallSet);
                RootNode.AppendChild(ElementFloorSet);

                xmlDoc.AppendChild(RootNode);
                #endregion
                xmlDoc.Save(fileName);
            }
        }

        /// <summary>
        /// 根据GUID值在XML数据文件中读取墙洞口数据
        /// </summary>
        public static DbWallToBeOpened ReadWallOpening(Guid id, string fileName)
        {

            // Stays null when there is no "墙洞" container or no element matches the Guid.
            DbWallToBeOpened opening = null;
            try
            {

                XmlDocument xDoc = new XmlDocument();

                xDoc.Load(fileName);


                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                // Only the first "墙洞" child is searched. The break after the inner loop stops
                // there even when no match was found.
                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "墙洞")
                    {

                        foreach (XmlNode node2 in node1.ChildNodes)
                        {
                            // Concatenating a Guid uses its default ToString, the lowercase
                            // hyphenated form. That is the same form AddWallOpening uses to name
                            // the element, so the two compare equal.
                            if (node2.Name == "Id-" + id)
                            {
                                // Every attribute read below must be present. A missing one yields
                                // a null XmlAttribute, .Value throws NullReferenceException, and
                                // the catch reports it.
                                double PtX = Convert.ToDouble(node2.Attributes["PtX"].Value);
                                double PtY = Convert.ToDouble(node2.Attributes["PtY"].Value);
                                double PtZ = Convert.ToDouble(node2.Attributes["PtZ"].Value);
                                int WallId = Convert.ToInt32(node2.Attributes["WallId"].Value);
                                double parameter1 = Convert.ToDouble(node2.Attributes["Parameter1"].Value);
                                double parameter2 = Convert.ToDouble(node2.Attributes["Parameter2"].Value);
                                // Enums are stored as integers, as the Add methods write them. Any
                                // integer casts without error, even one no enum member has.
                                OpeningStatus state = (OpeningStatus)Convert.ToInt32(node2.Attributes["Status"].Value);
                                SectionType stype = (SectionType)Convert.ToDouble(node2.Attributes["SectionType"].Value);
                                SectionParameter sp;
                                // A round section needs only Parameter1; any other type uses both
                                // values. Parameter2 is read from the file in both cases, so it
                                // must exist even for round sections.
                                if (stype == SectionType.Round)
                                {
                                    sp = new SectionParameter(parameter1);
                                }
                                else
                                {
                                    sp = new SectionParameter(parameter1, parameter2);
                                }

                                double boxpara1 = Convert.ToDouble(node2.Attributes["BoxParameter1"].Value);
                                double boxpara2 = Convert.ToDouble(node2.Attributes["BoxParameter2"].Value);
                                double boxpara3 = Convert.ToDouble(node2.Attributes["BoxParameter3"].Value);
                                double boxpara4 = Convert.ToDouble(node2.Attributes["BoxParameter4"].Value);
                                string remark = Convert.ToString(node2.Attributes["Remark"].Value);
                                SectionType boxtype = (SectionType)Convert.ToInt32(node2.Attributes["BoxSectionType"].Value);
                                BoxParameter bp;
                                // A round box uses only BoxParameter1; any other box type passes
                                // all four values to the constructor.
                                if (boxtype == SectionType.Round)
                                {
                                    bp = new BoxParameter(boxpara1);
                                }
                                else
                                {
                                    bp = new BoxParameter(boxpara1, boxpara2, boxpara3, boxpara4);
                                }
                                CutType cuttype = (CutType)Convert.ToInt32(node2.Attributes["CutType"].Value);

                                HostType hosttype = (HostType)Convert.ToInt32(node2.Attributes["HostType"].Value);

                                string level = Convert.ToString(node2.Attributes["Level"].Value);

                                // The Guid is not a constructor argument. It is set afterwards
                                // from the element name, so it equals id.
                                opening = new DbWallToBeOpened(0, new XYZ(PtX, PtY, PtZ), WallId, sp, bp, cuttype, hosttype, level);
                                opening.Remark = remark;
                                opening.Status = state;
                                opening.Guid = Guid.Parse(getGuid(node2.Name));
                                break;
                            }
                        }
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The error goes to the user in a message box and the method returns opening. That
                // is still null unless the failure came after the object was built, for example in
                // Guid.Parse.
                MessageBox.Show(ex.Message);
            }
            return opening;

        }

        /// <summary>
        /// 得到数据文件里所有的墙洞口信息
        /// </summary>
        public static List<DbWallToBeOpened> ReadWallOpening( string fileName)
        {
 
            // Every child of the first "墙洞" container is read as an opening, with no check on its
            // name.
            List<DbWallToBeOpened> lstOpening = new List<DbWallToBeOpened>();
            try
            {

                XmlDocument xDoc = new XmlDocument();

                xDoc.Load(fileName);


                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "墙洞")
                    {

                             foreach (XmlNode node2 in node1.ChildNodes)
                        {
                        
                                // Attributes is null for a non-element child, so a comment or text
                                // node inside the container also throws here.
                                double PtX = Convert.ToDouble(node2.Attributes["PtX"].Value);
                                double PtY = Convert.ToDouble(node2.Attributes["PtY"].Value);
                                double PtZ = Convert.ToDouble(node2.Attributes["PtZ"].Value);
                                int WallId = Convert.ToInt32(node2.Attributes["WallId"].Value);
                                double parameter1 = Convert.ToDouble(node2.Attributes["Parameter1"].Value);
                                double parameter2 = Convert.ToDouble(node2.Attributes["Parameter2"].Value);
                                SectionType stype = (SectionType)Convert.ToDouble(node2.Attributes["SectionType"].Value);
                                OpeningStatus state = (OpeningStatus)Convert.ToInt32(node2.Attributes["Status"].Value);
                                string remark = Convert.ToString(node2.Attributes["Remark"].Value);
                                SectionParameter sp;
                                if (stype == SectionType.Round)
                                {
                                    sp = new SectionParameter(parameter1);
                                }
                                else
                                {
                                    sp = new SectionParameter(parameter1, parameter2);
                                }

                                double boxpara1 = Convert.ToDouble(node2.Attributes["BoxParameter1"].Value);
                                double boxpara2 = Convert.ToDouble(node2.Attributes["BoxParameter2"].Value);
                                double boxpara3 = Convert.ToDouble(node2.Attributes["BoxParameter3"].Value);
                                double boxpara4 = Convert.ToDouble(node2.Attributes["BoxParameter4"].Value);
                                SectionType boxtype = (SectionType)Convert.ToDouble(node2.Attributes["BoxSectionType"].Value);
                                BoxParameter bp;
                                if (boxtype == SectionType.Round)
                                {
                                    bp = new BoxParameter(boxpara1);
                                }
                                else
                                {
                                    bp = new BoxParameter(boxpara1, boxpara2, boxpara3, boxpara4);
                                }
                                CutType cuttype = (CutType)Convert.ToInt32(node2.Attributes["CutType"].Value);

                                HostType hosttype = (HostType)Convert.ToInt32(node2.Attributes["HostType"].Value);

                                string level = Convert.ToString(node2.Attributes["Level"].Value);

                                DbWallToBeOpened opening = new DbWallToBeOpened(0, new XYZ(PtX, PtY, PtZ), WallId, sp, bp, cuttype, hosttype, level);
                                opening.Remark = remark;
                                opening.Status = state;
                                opening.Guid = Guid.Parse(getGuid(node2.Name));
                                lstOpening.Add(opening);
                            

                        }
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure on one child ends the whole loop. The returned list keeps only the
                // openings read before it, and the later ones are skipped.
                MessageBox.Show(ex.Message);
            }
            return lstOpening;

        }
        /// <summary>
        /// 得到洞口数据文件名
        /// </summary>
        public static string GetDataFileName( Autodesk.Revit.DB.Document doc)
        {
            // Takes the text between the last backslash and the last dot and appends "_Data.xml".
            // For C:\Proj\Tower.rvt, num2 = 7 and num = 13, so Substring(8, 5) gives "Tower" and
            // the result is "Tower_Data.xml". Only a file name comes back, with no directory;
            // GetPathName supplies the directory.
            FileInfo fileinfo = new FileInfo(doc.PathName);
            int num = fileinfo.FullName.LastIndexOf(".");
            int num2 = fileinfo.FullName.LastIndexOf("\\");
            // If the last dot comes before the last backslash, as with a dotted folder name and a
            // file without extension, the length is negative and Substring throws. An empty
            // PathName already fails in the FileInfo constructor.
            return fileinfo.FullName.Substring(num2 + 1, num - num2 - 1) + "_Data.xml";
        }
        /// <summary>
        /// 根据GUID值在XML数据文件中读取楼板洞口数据
        /// </summary>
        public static DbFloorToBeOpened ReadFloorOpening(Guid id, string fileName)
        {

            // Same lookup as the wall reader, but in the first "板洞" container and with FloorId
            // instead of WallId.
            DbFloorToBeOpened opening = null;
            try
            {

                XmlDocument xDoc = new XmlDocument();

                xDoc.Load(fileName);


                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "板洞")
                    {

                            foreach (XmlNode node2 in node1.ChildNodes)
                            {
                                // The explicit ToString gives the same lowercase hyphenated text
                                // the Add methods use in element names.
                                if (node2.Name == "Id-" + id.ToString())
                                {
                                    double PtX = Convert.ToDouble(node2.Attributes["PtX"].Value);
                                    double PtY = Convert.ToDouble(node2.Attributes["PtY"].Value);
                                    double PtZ = Convert.ToDouble(node2.Attributes["PtZ"].Value);

                                    int FloorId = Convert.ToInt32(node2.Attributes["FloorId"].Value);
                                double parameter1 = Convert.ToDouble(node2.Attributes["Parameter1"].Value);
                                double parameter2 = Convert.ToDouble(node2.Attributes["Parameter2"].Value);
                                SectionType stype = (SectionType)Convert.ToDouble(node2.Attributes["SectionType"].Value);
                                OpeningStatus state = (OpeningStatus)Convert.ToDouble(node2.Attributes["Status"].Value);
                                SectionParameter sp;
                                if (stype == SectionType.Round)
                                {
                                    sp = new SectionParameter(parameter1);
                                }
                                else
                                {
                                    sp = new SectionParameter(parameter1, parameter2);
                                }

                                double boxpara1 = Convert.ToDouble(node2.Attributes["BoxParameter1"].Value);
                                double boxpara2 = Convert.ToDouble(node2.Attributes["BoxParameter2"].Value);
                                double boxpara3 = Convert.ToDouble(node2.Attributes["BoxParameter3"].Value);
                                double boxpara4 = Convert.ToDouble(node2.Attributes["BoxParameter4"].Value);
                                string remark = Convert.ToString(node2.Attributes["Remark"].Value);
                                SectionType boxtype = (SectionType)Convert.ToInt32(node2.Attributes["BoxSectionType"].Value);
                                BoxParameter bp;
                                if (boxtype == SectionType.Round)
                                {
                                    bp = new BoxParameter(boxpara1);
                                }
                                else
                                {
                                    bp = new BoxParameter(boxpara1, boxpara2, boxpara3, boxpara4);
                                }
                                CutType cuttype = (CutType)Convert.ToInt32(node2.Attributes["CutType"].Value);

                                HostType hosttype = (HostType)Convert.ToInt32(node2.Attributes["HostType"].Value);

                                string level = Convert.ToString(node2.Attributes["Level"].Value);


                                opening = new DbFloorToBeOpened(0, new XYZ(PtX, PtY, PtZ), FloorId, sp, bp, cuttype, hosttype, level);
                                opening.Status = state;
                                opening.Remark = remark;
                                opening.Guid = Guid.Parse(getGuid(node2.Name));
                                break;
                            }
                        }
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return opening;

        }

        /// <summary>
        /// 得到数据文件里所有的楼板孔洞信息
        /// </summary>
        public static List<DbFloorToBeOpened> ReadFloorOpening(string fileName)
        {

            // Like the wall list reader: every child of the first "板洞" container is parsed with no
            // name check, and the failure of one child ends the loop.
            List<DbFloorToBeOpened> lstOpening = new List<DbFloorToBeOpened>();
            try
            {

                XmlDocument xDoc = new XmlDocument();

                xDoc.Load(fileName);


                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "板洞")
                    {

                        foreach (XmlNode node2 in node1.ChildNodes)
                        {
                            
                                double PtX = Convert.ToDouble(node2.Attributes["PtX"].Value);
                                double PtY = Convert.ToDouble(node2.Attributes["PtY"].Value);
                                double PtZ = Convert.ToDouble(node2.Attributes["PtZ"].Value);

                                int FloorId = Convert.ToInt32(node2.Attributes["FloorId"].Value);

                                double parameter1 = Convert.ToDouble(node2.Attributes["Parameter1"].Value);
                                double parameter2 = Convert.ToDouble(node2.Attributes["Parameter2"].Value);
                                SectionType stype = (SectionType)Convert.ToDouble(node2.Attributes["SectionType"].Value);
                                OpeningStatus state = (OpeningStatus)Convert.ToDouble(node2.Attributes["Status"].Value);
                                SectionParameter sp;
                                if (stype == SectionType.Round)
                                {
                                    sp = new SectionParameter(parameter1);
                                }
                                else
                                {
                                    sp = new SectionParameter(parameter1, parameter2);
                                }

                                double boxpara1 = Convert.ToDouble(node2.Attributes["BoxParameter1"].Value);
                                double boxpara2 = Convert.ToDouble(node2.Attributes["BoxParameter2"].Value);
                                double boxpara3 = Convert.ToDouble(node2.Attributes["BoxParameter3"].Value);
                                double boxpara4 = Convert.ToDouble(node2.Attributes["BoxParameter4"].Value);
                                string remark = Convert.ToString(node2.Attributes["Remark"].Value);
                                SectionType boxtype = (SectionType)Convert.ToDouble(node2.Attributes["BoxSectionType"].Value);
                                BoxParameter bp;
                                if (boxtype == SectionType.Round)
                                {

                                    bp = new BoxParameter(boxpara1);
                                }
                                else
                                {
                                    bp = new BoxParameter(boxpara1, boxpara2, boxpara3, boxpara4);
                                }
                                CutType cuttype = (CutType)Convert.ToInt32(node2.Attributes["CutType"].Value);

                                HostType hosttype = (HostType)Convert.ToInt32(node2.Attributes["HostType"].Value);

                                string level = Convert.ToString(node2.Attributes["Level"].Value);

                                DbFloorToBeOpened opening = new DbFloorToBeOpened(0, new XYZ(PtX, PtY, PtZ), FloorId, sp, bp, cuttype, hosttype, level);
                                opening.Status = state;
                                opening.Remark = remark;
                                opening.Guid = Guid.Parse(getGuid(node2.Name));

                                lstOpening.Add(opening);
                            

                        }
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // The list keeps only the floor openings read before the failing child.
                MessageBox.Show(ex.Message);
            }
            return lstOpening;

        }
    
        /// <summary>
        /// 获得Guid值
        /// </summary>
        private static string getGuid(string xmlValue)
        {
            // Element names have the form "Id-" followed by the Guid. IndexOf finds the hyphen
            // after "Id", which is the first one, and everything after it is returned, the Guid's
            // own hyphens included. For a 39-character name, index is 2 and Substring(3, 36)
            // returns the 36-character Guid text.
            try
            {
                // With no hyphen, IndexOf gives -1 and the whole name comes back, which Guid.Parse
                // in the caller then rejects.
                int index = xmlValue.IndexOf("-");
                return xmlValue.Substring(index + 1, xmlValue.Length - index - 1);
            }
            catch (Exception ex)
            {
                // Only a null name can reach this handler. The caller then gets an empty string,
                // which Guid.Parse rejects with FormatException.
                MessageBox.Show(ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 根据Element添加墙洞口数据
        /// </summary>
        public static void AddWallOpening(string fileName, DbWallToBeOpened opening)
        {

            // Appends a new element without looking for one with the same Guid. Adding an opening
            // twice leaves two elements: the single readers return the first and the list readers
            // return both.
            try
            {

                XmlDocument xDoc = new XmlDocument();

                // The file must already have the "协同数据" root, as CreateDataFile builds it.
                // Otherwise Load or the loop throws and the message box reports it.
                xDoc.Load(fileName);

                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                XmlElement xeChild;


                foreach (XmlNode node1 in xNode)
                {
                    if (node1.Name == "墙洞")
                    {
                        // The "Id-" prefix keeps the element name legal, because an XML name
                        // cannot start with a digit and a Guid string can.
                        xeChild = xDoc.CreateElement("Id-" + opening.Guid.ToString());
                        xeChild.SetAttribute("PtX", opening.Location.X.ToString());
                        xeChild.SetAttribute("PtY", opening.Location.Y.ToString());
                        xeChild.SetAttribute("PtZ", opening.Location.Z.ToString());
                        xeChild.SetAttribute("WallId", opening.WallId.ToString());
                        xeChild.SetAttribute("Parameter1", opening.SectionParameter.Parameter1.ToString());
                        xeChild.SetAttribute("Parameter2", opening.SectionParameter.Parameter2.ToString());
                        // Enum values go in as integers so the readers can cast them back.
                        xeChild.SetAttribute("SectionType", ((int)opening.SectionParameter.SectionType).ToString());
                        xeChild.SetAttribute("Status", ((int)opening.Status).ToString());
                        xeChild.SetAttribute("BoxParameter1", opening.BoxParameter.Parameter1.ToString());
                        xeChild.SetAttribute("BoxParameter2", opening.BoxParameter.Parameter2.ToString());
                        xeChild.SetAttribute("BoxParameter3", opening.BoxParameter.Parameter3.ToString());
                        xeChild.SetAttribute("BoxParameter4", opening.BoxParameter.Parameter4.ToString());
                        xeChild.SetAttribute("CutType", ((int)opening.CutType).ToString());
                        xeChild.SetAttribute("HostType", ((int)opening.HostType).ToString());
                        xeChild.SetAttribute("BoxSectionType", ((int)opening.BoxParameter.SectionType).ToString());
                        xeChild.SetAttribute("Level", opening.Level.ToString());
                        xeChild.SetAttribute("Remark", opening.Remark);
                        // Only the first "墙洞" container gets the element. Without one nothing is
                        // added, yet the file is still saved.
                        node1.AppendChild(xeChild);
                        break;
                    }
                }

                // Save rewrites the whole file from the document loaded above.
                xDoc.Save(fileName);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        /// <summary>
        /// 根据Element添加楼板洞口数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="opening"></param>
        public static void AddFloorOpening(string fileName, DbFloorToBeOpened opening)
        {
            // Mirrors AddWallOpening for the "板洞" container, with FloorId in place of WallId. Here
            // failures are swallowed with no message, so the caller cannot tell whether the
            // opening was stored.
            try
            {
                XmlDocument xDoc = new XmlDocument();

                xDoc.Load(fileName);

                XmlNode xNode = xDoc.SelectSingleNode("协同数据");
                XmlElement xeChild;

                foreach (XmlNode node1 in xNode)
                {
                    if (node1.Name == "板洞")
                    {
                        xeChild = xDoc.CreateElement("Id-" + opening.Guid.ToString());
                        xeChild.SetAttribute("PtX", opening.Location.X.ToString());
                        xeChild.SetAttribute("PtY", opening.Location.Y.ToString());
                        xeChild.SetAttribute("PtZ", opening.Location.Z.ToString());
                        xeChild.SetAttribute("FloorId", opening.FloorId.ToString());
                        xeChild.SetAttribute("Parameter1", opening.SectionParameter.Parameter1.ToString());
                        xeChild.SetAttribute("Parameter2", opening.SectionParameter.Parameter2.ToString());
                        xeChild.SetAttribute("SectionType", ((int)opening.SectionParameter.SectionType).ToString());
                        xeChild.SetAttribute("Status", ((int)opening.Status).ToString());
                        xeChild.SetAttribute("BoxParameter1", opening.BoxParameter.Parameter1.ToString());
                        xeChild.SetAttribute("BoxParameter2", opening.BoxParameter.Parameter2.ToString());
                        xeChild.SetAttribute("BoxParameter3", opening.BoxParameter.Parameter3.ToString());
                        xeChild.SetAttribute("BoxParameter4", opening.BoxParameter.Parameter4.ToString());
                        xeChild.SetAttribute("CutType", ((int)opening.CutType).ToString());
                        xeChild.SetAttribute("HostType", ((int)opening.HostType).ToString());
                        xeChild.SetAttribute("BoxSectionType", ((int)opening.BoxParameter.SectionType).ToString());
                        xeChild.SetAttribute("Level", opening.Level.ToString());
                        xeChild.SetAttribute("Remark", opening.Remark);
                        node1.AppendChild(xeChild);
                        break;
                    }
                }
                
                xDoc.Save(fileName);

            }
            catch
            {
               
            }
        }

        /// <summary>
        /// 根据Element更新楼板洞口数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="opening"></param>
        public static void UpdateFloorOpeningToXML(string fileName, DbFloorToBeOpened opening)
        {

            // Overwrites in place the attributes of the first element named "Id-" plus the
            // opening's Guid. An opening that was never added is not created, and the file is
            // saved without change.
            try
            {


                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(fileName);
                XmlNode xNode = xDoc.SelectSingleNode("协同数据");

                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "板洞")
                    {
                        //查找
                        foreach (XmlNode node2 in node1.ChildNodes)
                        {
                            // Matches the name the Add methods built from the same Guid.
                            if (node2.Name == "Id-" + opening.Guid.ToString())
                            {
                                {

                                    // Each attribute must already exist. Assigning through a null
                                    // XmlAttribute throws before Save, the exception is swallowed,
                                    // and the file on disk keeps all its old values.
                                    node2.Attributes["PtX"].Value = opening.Location.X.ToString();
                                    node2.Attributes["PtY"].Value = opening.Location.Y.ToString();
                                    node2.Attributes["PtZ"].Value = opening.Location.Z.ToString();
                                    node2.Attributes["FloorId"].Value = opening.FloorId.ToString();
                                    node2.Attributes["Parameter1"].Value = opening.SectionParameter.Parameter1.ToString();
                                    node2.Attributes["Parameter2"].Value = opening.SectionParameter.Parameter2.ToString();
                                    node2.Attributes["SectionType"].Value = ((int)opening.SectionParameter.SectionType).ToString();
                                    node2.Attributes["Status"].Value = ((int)opening.Status).ToString();
                                    node2.Attributes["BoxParameter1"].Value = opening.BoxParameter.Parameter1.ToString();
                                    node2.Attributes["BoxParameter2"].Value = opening.BoxParameter.Parameter2.ToString();
                                    node2.Attributes["BoxParameter3"].Value = opening.BoxParameter.Parameter3.ToString();
                                    node2.Attributes["BoxParameter4"].Value = opening.BoxParameter.Parameter4.ToString();
                                    node2.Attributes["CutType"].Value = ((int)opening.CutType).ToString();
                                    node2.Attributes["HostType"].Value = ((int)opening.HostType).ToString();
                                    node2.Attributes["BoxSectionType"].Value = ((int)opening.BoxParameter.SectionType).ToString();
                                    node2.Attributes["Level"].Value = opening.Level;
                                    node2.Attributes["Remark"].Value = opening.Remark;

                                    // This break leaves only the inner loop; the outer break below
                                    // then ends the search after the first container.
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }

                xDoc.Save(fileName);
            }
            catch
            {
               
            }
        }



        /// <summary>
        /// 根据Element更新对应的节点
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="opening"></param>
        public static void UpdateWallOpeningToXML(string fileName, DbWallToBeOpened opening)
        {

            // Same update as the floor version, but in the "墙洞" container and with WallId. A
            // missing attribute likewise stops the save, so the file keeps its old values.
            try
            {


                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(fileName);
                XmlNode xNode = xDoc.SelectSingleNode("协同数据");

                foreach (XmlNode node1 in xNode)
                {

                    if (node1.Name == "墙洞")
                    {
                        //查找
                        foreach (XmlNode node2 in node1.ChildNodes)
                        {
                            if (node2.Name == "Id-" + opening.Guid.ToString())
                            {
                                {

                                    node2.Attributes["PtX"].Value = opening.Location.X.ToString();
                                    node2.Attributes["PtY"].Value = opening.Location.Y.ToString();
                                    node2.Attributes["PtZ"].Value = opening.Location.Z.ToString();
                                    node2.Attributes["WallId"].Value = opening.WallId.ToString();
                                    node2.Attributes["Parameter1"].Value = opening.SectionParameter.Parameter1.ToString();
                                    node2.Attributes["Parameter2"].Value = opening.SectionParameter.Parameter2.ToString();
                                    node2.Attributes["SectionType"].Value = ((int)opening.SectionParameter.SectionType).ToString();
                                    node2.Attributes["Status"].Value = ((int)opening.Status).ToString();
                                    node2.Attributes["BoxParameter1"].Value = opening.BoxParameter.Parameter1.ToString();
                                    node2.Attributes["BoxParameter2"].Value = opening.BoxParameter.Parameter2.ToString();
                                    node2.Attributes["BoxParameter3"].Value = opening.BoxParameter.Parameter3.ToString();
                                    node2.Attributes["BoxParameter4"].Value = opening.BoxParameter.Parameter4.ToString();
                                    node2.Attributes["CutType"].Value = ((int)opening.CutType).ToString();
                                    node2.Attributes["HostType"].Value = ((int)opening.HostType).ToString();
                                    node2.Attributes["BoxSectionType"].Value = ((int)opening.BoxParameter.SectionType).ToString();
                                    node2.Attributes["Level"].Value = opening.Level;
                                    node2.Attributes["Remark"].Value = opening.Remark;


                                    // Ends the inner search at the first element with this Guid;
                                    // any duplicate added later stays unchanged.
                                    break;
                                }

                            }
                        }
                        break;
                    }
                }

                xDoc.Save(fileName);
            }
            catch
            {
                
            }
        }
        #endregion

        #region 协同模式修改配置文件


        /// <summary>
        /// 创建配置文件
        /// </summary>
        public static void CreateConfigFile(string fileName)
        {
            // Unlike CreateDataFile, this does not check for an existing file, so calling it
            // replaces any saved connection settings with the defaults below.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            xmlDoc.AppendChild(docNode);

            #region 创建xml空间
            XmlElement RootNode = xmlDoc.CreateElement("", "连接配置", "");
            xmlDoc.AppendChild(RootNode);

            // Builds seven child elements, each with a single "value" attribute. WriteConfigFile
            // and GetDataFromConfigFile work on these nodes when given attributeName "value"; no
            // other attribute exists here.
            XmlElement ElementServer = xmlDoc.CreateElement("Server");
            XmlElement ElementPort = xmlDoc.CreateElement("Port");
            XmlElement ElementDBName = xmlDoc.CreateElement("DbName");
            XmlElement ElementUid = xmlDoc.CreateElement("Uid");
            XmlElement ElementPwd = xmlDoc.CreateElement("Pwd");
            XmlElement ElementAutoUser = xmlDoc.CreateElement("AutoUser");
            XmlElement ElementAutoPwd = xmlDoc.CreateElement("AutoPwd");

            // Most values start empty; only the Port and DbName nodes get fixed defaults.
            ElementServer.SetAttribute("value", "");
            ElementPort.SetAttribute("value", "3336");
            ElementDBName.SetAttribute("value", "bimdbservice");
            ElementUid.SetAttribute("value", "");
            ElementPwd.SetAttribute("value", "");
            ElementAutoUser.SetAttribute("value", "");
            ElementAutoPwd.SetAttribute("value", "");

            XmlNode child1 = RootNode.AppendChild(ElementServer);
            XmlNode child2 = RootNode.AppendChild(ElementPort);
            XmlNode child3 = RootNode.AppendChild(ElementDBName);
            XmlNode child4 = RootNode.AppendChild(ElementUid);
            XmlNode child5 = RootNode.AppendChild(ElementPwd);
            XmlNode child6 = RootNode.AppendChild(ElementAutoUser);
            XmlNode child7 = RootNode.AppendChild(ElementAutoPwd);


            RootNode.AppendChild(child1);
            RootNode.AppendChild(child2);
            RootNode.AppendChild(child3);
            RootNode.AppendChild(child4);
            RootNode.AppendChild(child5);
            RootNode.AppendChild(child6);
            RootNode.AppendChild(child7);
            #endregion

            xmlDoc.Save(fileName);
        }



        /// <summary>
        /// 给配置文件写入某一节点的值
        /// </summary>
        public static void WriteConfigFile(string fileName, string noodName, string attributeName, string value)
        {
            // Changes one attribute on the first child named noodName and saves. Neither the node
            // nor the attribute is created here, so both must already exist.
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(fileName);
                XmlNode xNode = xDoc.SelectSingleNode("连接配置");
                foreach (XmlNode node in xNode)
                {
                    if (node.Name == noodName)
                    {
                        // A missing attribute throws here before Save, and the swallowed exception
                        // leaves the file unchanged. A missing node just ends the loop with no
                        // change, but the file is still saved.
                        node.Attributes[attributeName].Value = value;
                        break;
                    }
                }
                xDoc.Save(fileName);
            }
            catch
            {
                
            }
        }

        #endregion



        #endregion
    }
}
