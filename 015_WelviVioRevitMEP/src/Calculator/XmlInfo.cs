/*
 * Keeps the room keyword list in a user XML file that is seeded from a bundled data file. The
 * constructor creates the user file from the data file when it is missing, loads it, and refills
 * it if its root has no children. Every later read and lookup works on the in-memory document and
 * root node loaded there. Each keyword is a RoomKeyword element with KID, KeyName, TypeID and
 * TypeName attributes, converted to and from RoomType objects. SaveSpaceKeyword replaces the whole
 * list and writes the file, while the delete and change methods edit only the in-memory document.
 */
using System.IO;
using System.Xml;
using WelviVio.Revit.MEP.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    public class XmlInfo
    {
        /// <summary>
        /// Paths are built with backslashes and then converted to the platform's separator, so the
        /// same literal works on any OS.
        /// </summary>
        private string xmlFilePath = (Assist.AssistFunc.GetAppRootPath() + "\\UserWork\\RoomKeyword.xml").Replace('\\', Path.DirectorySeparatorChar);
        /// <summary>
        /// Bundled copy used to create or refill the user file; this class reads it but never
        /// writes it.
        /// </summary>
        private string backupxmlFilePath = (Assist.AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\RoomKeyword.xml").Replace('\\', Path.DirectorySeparatorChar);
        private XmlDocument xmlDoc;
        /// <summary>
        /// Root element of the loaded document; list reads and appends go through it, so the
        /// constructor must set it before any other method runs.
        /// </summary>
        private XmlNode xmlNode;

        public XmlInfo()
        {
            //用户文件不存在，将数据文件中的数据添加到用户文件中
            if (!File.Exists(xmlFilePath))
            {
                // The folder may not exist yet. AppendAllText on a missing file creates it, so
                // this copies the data file's text verbatim.
                Directory.CreateDirectory(Path.GetDirectoryName(xmlFilePath));
                File.AppendAllText(xmlFilePath, File.ReadAllText(backupxmlFilePath));
            }

            xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFilePath);
            xmlNode = xmlDoc.DocumentElement;

            // Covers a user file that exists but has an empty root.
            FileContainData();
        }

        /// <summary>
        /// 如果用户文件中没有数据，将数据文件中的数据添加到用户文件中
        /// </summary>
        public void FileContainData()
        {
            // Any child node counts, so a root holding only a comment node is not refilled.
            if (xmlNode.ChildNodes.Count > 0)
            {
                return;
            }

            XmlDocument xmlBackDoc = new XmlDocument();
            xmlBackDoc.Load(backupxmlFilePath);
            XmlNode xmlBackNode = xmlBackDoc.DocumentElement;

            if (xmlBackNode != null)
            {
                foreach (XmlNode node in xmlBackNode.ChildNodes)
                {
                    // A backup child missing any of the four attributes makes the indexer return
                    // null, and the .Value access then throws.
                    XmlElement element = xmlDoc.CreateElement("RoomKeyword");
                    element.SetAttribute("KID", node.Attributes["KID"].Value);
                    element.SetAttribute("KeyName", node.Attributes["KeyName"].Value);
                    element.SetAttribute("TypeID", node.Attributes["TypeID"].Value);
                    element.SetAttribute("TypeName", node.Attributes["TypeName"].Value);
                    xmlNode.AppendChild(element);
                }

                // Written back so the next start finds the file already filled.
                xmlDoc.Save(xmlFilePath);
            }
        }

        /// <summary>
        /// 加载房间关键字和类型数据
        /// </summary>
        public System.Collections.Generic.List<RoomType> LoadRoomTypeData()
        {
            System.Collections.Generic.List<RoomType> list = new System.Collections.Generic.List<RoomType>();

            // Every child of the root is read as a keyword, in document order.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                RoomType roomKeywordType = new RoomType();

                roomKeywordType.KID = node.Attributes["KID"].Value;
                roomKeywordType.KeyName = node.Attributes["KeyName"].Value;
                roomKeywordType.TypeID = node.Attributes["TypeID"].Value;
                roomKeywordType.TypeName = node.Attributes["TypeName"].Value;

                list.Add(roomKeywordType);
            }

            return list;
        }

        /// <summary>
        /// 保存房间关键字
        /// </summary>
        public void SaveSpaceKeyword(System.Collections.Generic.List<RoomType> listRoomType)
        {
            // RemoveAll also strips the root's own attributes. The list is then written from
            // scratch, so the file ends up holding exactly listRoomType, in its order.
            xmlDoc.DocumentElement.RemoveAll();

            foreach (RoomType type in listRoomType)
            {
                XmlElement element = xmlDoc.CreateElement("RoomKeyword");
                element.SetAttribute("KID", type.KID);
                element.SetAttribute("KeyName", type.KeyName);
                element.SetAttribute("TypeID", type.TypeID);
                element.SetAttribute("TypeName", type.TypeName);
                xmlNode.AppendChild(element);
            }

            xmlDoc.Save(xmlFilePath);
        }

        /// <summary>
        /// 判断房间关键字是否已被使用
        /// </summary>
        public bool IsRoomKeyUsed(string strKey)
        {
            // Matches KeyName exactly, case included.
            System.Xml.XmlNode isExistedNode = FindKeywordNode("KeyName", strKey);
            if (isExistedNode == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 通过关键字ID获取节点
        /// </summary>
        public System.Xml.XmlNode GetKeyById(string KID)
        {
            return FindKeywordNode("KID", KID);
        }

        /// <summary>
        /// 通过关键字ID删除房间关键字
        /// </summary>
        public void DeleteRoomKeyword(string KID)
        {
            System.Xml.XmlNode delNode = FindKeywordNode("KID", KID);
            // With no match delNode is null and this line throws NullReferenceException; the
            // removal is not saved to the file.
            delNode.ParentNode.RemoveChild(delNode);
        }

        /// <summary>
        /// 修改房间关键字
        /// </summary>
        public void ChangeRoomKeyword(string KID, string KeyName, string TypeName)
        {
            System.Xml.XmlNode changeNode = FindKeywordNode("KID", KID);
            // Only KeyName and TypeName change; TypeID stays as it was and nothing is saved.
            changeNode.Attributes["KeyName"].Value = KeyName;
            changeNode.Attributes["TypeName"].Value = TypeName;
        }

        public string GetKeyNameById(string KID)
        {
            System.Xml.XmlNode changeNode = FindKeywordNode("KID", KID);
            if (changeNode != null)
            {
                return changeNode.Attributes["KeyName"].Value;
            }

            // Empty string when no keyword has this KID.
            return "";
        }

        /// <summary>
        /// 按属性值查找房间关键字节点
        /// </summary>
        private System.Xml.XmlNode FindKeywordNode(string attrName, string attrValue)
        {
            // The XPath is relative to the document, so only RoomKeyword children of a root named
            // RoomKeywords are searched.
            XmlNodeList nodes = xmlDoc.SelectNodes("RoomKeywords/RoomKeyword");
            if (nodes == null)
            {
                return null;
            }

            foreach (XmlNode node in nodes)
            {
                XmlAttribute attr = node.Attributes[attrName];
                // A null value is matched as an empty string, and the first matching node wins
                // when values repeat.
                if (attr != null && attr.Value == (attrValue ?? string.Empty))
                {
                    return node;
                }
            }

            return null;
        }
    }
}
