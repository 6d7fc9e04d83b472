/*
 * Reads and edits an XML file that holds a list of named items plus three single-value settings.
 * XMLOperation loads the file once and keeps the document and its root node in memory. Callers can
 * look up, add, edit, flag or delete items of the loadlayer section by their name text, with data
 * passed in and out through LoadLayer objects. It also reads and replaces the text of the
 * exportlocation, exportlayer and linesetting sections. Every editing method writes the whole
 * document back to the same path at once, so there is no separate save step.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Xml;

namespace WelviVio.HVAC
{
    /// <summary>
    /// One item of the loadlayer section. Name is the key that every XMLOperation lookup compares
    /// against, and all four fields are kept as strings. A System value of "1" marks an item that
    /// GetAllUserElement leaves out.
    /// </summary>
    public class LoadLayer
    {
        string name;
        string value;
        string system;
        string flag;

        public LoadLayer()
        {
            // The parameterless, two- and three-argument constructors default system and flag to
            // "0". Name and value stay null when not given, which is what GetElement returns when
            // nothing matches.
            this.system = "0";
            this.flag = "0";
        }
        public LoadLayer(string name, string value)
        {
            this.name = name;
            this.value = value;
            this.system = "0";
            this.flag = "0";
        }
        public LoadLayer(string name, string value, string flag)
        {
            this.name = name;
            this.value = value;
            this.system = "0";
            this.flag = flag;
        }
        public LoadLayer(string name, string value, string system, string flag)
        {
            this.name = name;
            this.value = value;
            this.system = system;
            this.flag = flag;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        public string System
        {
            get { return system; }
            set { system = value; }
        }
        public string Flag
        {
            get { return flag; }
            set { flag = value; }
        }
    }

    /// <summary>
    /// 类别与CAD图层信息类
    /// </summary>
    public class LayerInformation
    {
        string id;
        string revitType;
        string cadName;
        string cadColor;

        public LayerInformation(string id, string revitType, string cadName, string cadColor)
        {
            this.id = id;
            this.revitType = revitType;
            this.cadName = cadName;
            this.cadColor = cadColor;
        }
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string RevitType
        {
            get { return revitType; }
            set { revitType = value; }
        }

        public string CADName
        {
            get { return cadName; }
            set { cadName = value; }
        }

        public string CADColor
        {
            get { return cadColor; }
            set { cadColor = value; }
        }
    }

    /// <summary>
    /// 图元与CAD图层配置XML操作类
    /// </summary>
    public class XMLOperation
    {
        /// <summary>
        /// Every method works on this in-memory document, and each editing method saves it straight
        /// back to filePath, so every change reaches disk at once.
        /// </summary>
        private XmlDocument xmlDoc;

        string filePath;

        private XmlNode xmlNodeRoot;

        public XMLOperation(string xmlFilePath)
        {
            this.xmlDoc = new XmlDocument();
            // A null resolver keeps Load from fetching any external resource the file refers to,
            // such as a DTD.
            this.xmlDoc.XmlResolver = null;
            this.xmlDoc.Load(xmlFilePath);
            // The root for every lookup is the second top-level node, which is the outer element
            // when the file starts with an XML declaration. All four sections are looked up under
            // it.
            this.xmlNodeRoot = this.xmlDoc.FirstChild.NextSibling;
            this.filePath = xmlFilePath;
        }

        /// <summary>
        /// 判断是否存在指定名称单元
        /// </summary>
        public bool IsExist(string name)
        {
            bool exist = false;

            // Name matching here and in every lookup below is an exact, case-sensitive comparison
            // against each item's name child, scanning items in file order.
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                XmlNode nameN = xn1.SelectSingleNode("name");
                if (nameN.InnerText == name)
                {
                    exist = true;
                    break;
                }
            }

            return exist;
        }

        /// <summary>
        /// 获取所有的可以编辑的自定义图元类型
        /// </summary>
        public IList<ListItem> GetAllUserElement()
        {
            IList<ListItem> list = new List<ListItem>();

            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                // Only items whose system text is exactly "1" are left out, so any other value,
                // "0" included, makes an item user-editable.
                if (xn1.SelectSingleNode("system").InnerText != "1")
                {
                    // ListItem receives the value text first and the name text second.
                    list.Add(new ListItem(xn1.SelectSingleNode("value").InnerText, xn1.SelectSingleNode("name").InnerText));
                }
            }

            return list;
        }

        /// <summary>
        /// 获取所有的图元类型
        /// </summary>
        public IList<XmlNode> GetAllElement()
        {
            IList<XmlNode> list = new List<XmlNode>();

            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                list.Add(xn1);
            }

            return list;
        }

        /// <summary>
        /// 获取指定名称的单元
        /// </summary>
        public LoadLayer GetElement(string name)
        {
            // Starting from a default LoadLayer means an unknown name yields an object with null
            // name and value and "0" for system and flag, rather than null.
            LoadLayer loadLayer = new LoadLayer();
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                XmlNode nameN = xn1.SelectSingleNode("name");
                if (nameN.InnerText == name)
                {
                    loadLayer.Name = xn1.SelectSingleNode("name").InnerText;
                    loadLayer.Value = xn1.SelectSingleNode("value").InnerText;
                    loadLayer.System = xn1.SelectSingleNode("system").InnerText;
                    loadLayer.Flag = xn1.SelectSingleNode("flag").InnerText;
                    // Only the first item with a matching name is copied.
                    break;
                }
            }

            return loadLayer;
        }

        /// <summary>
        /// 添加子元素
        /// </summary>
        public void AddElement(LoadLayer loadLayer)
        {
            // The new item goes after the existing ones, with name, value, system and flag
            // children. No check for an existing name is made, so IsExist is the way to avoid a
            // second item with the same name, which the name lookups would never reach.
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");

            XmlElement xe = this.xmlDoc.CreateElement("item");

            XmlElement xeName = this.xmlDoc.CreateElement("name");
            xeName.InnerText = loadLayer.Name;
            xe.AppendChild(xeName);

            XmlElement xeElement = this.xmlDoc.CreateElement("value");
            xeElement.InnerText = loadLayer.Value;
            xe.AppendChild(xeElement);

            XmlElement xeSystem = this.xmlDoc.CreateElement("system");
            xeSystem.InnerText = loadLayer.System;
            xe.AppendChild(xeSystem);

            XmlElement xeFlag = this.xmlDoc.CreateElement("flag");
            xeFlag.InnerText = loadLayer.Flag;
            xe.AppendChild(xeFlag);

            xn.AppendChild(xe);

            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 修改用户自定义图元
        /// </summary>
        public void EditLoadLayer(string name)
        {
            // Every item's flag is rewritten: "1" on a name match and "0" elsewhere. For items A,
            // B and C and the name "B", the flags become 0, 1, 0. An unknown name leaves all of
            // them "0".
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                XmlNode nameN = xn1.SelectSingleNode("name");

                if (nameN.InnerText == name)
                {
                    xn1.SelectSingleNode("flag").InnerText = "1";
                }
                else
                {
                    xn1.SelectSingleNode("flag").InnerText = "0";
                }
            }

            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 编辑元素属性
        /// </summary>
        public void EditElement(string sourceName, LoadLayer loadLayer)
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                XmlNode nameN = xn1.SelectSingleNode("name");
                if (nameN.InnerText == sourceName)
                {
                    // All four children are overwritten, so a renamed item can afterwards be found
                    // only by its new name.
                    xn1.SelectSingleNode("name").InnerText = loadLayer.Name;
                    xn1.SelectSingleNode("value").InnerText = loadLayer.Value;
                    xn1.SelectSingleNode("system").InnerText = loadLayer.System;
                    xn1.SelectSingleNode("flag").InnerText = loadLayer.Flag;
                    break;
                }
            }

            // The file is saved even when no item matched.
            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 移除单元
        /// </summary>
        public void DeleteElement(string name)
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("loadlayer");
            XmlNodeList xnl = xn.SelectNodes("item");

            foreach (XmlNode xn1 in xnl)
            {
                XmlNode nameN = xn1.SelectSingleNode("name");
                if (nameN.InnerText == name)
                {
                    // Only the first match is removed, and the loop stops right away instead of
                    // walking on over nodes that have changed.
                    xn.RemoveChild(xn1);
                    break;
                }
            }

            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 获取导出位置
        /// </summary>
        public string GetExportLocation()
        {
            // Each of the three Get methods reads the text child of its own section under the
            // root. If the section or its text child is missing, SelectSingleNode returns null and
            // the next access throws NullReferenceException.
            XmlNode xn = xmlNodeRoot.SelectSingleNode("exportlocation");
            XmlNode xn1 = xn.SelectSingleNode("text");
            return xn1.InnerText;
        }

        /// <summary>
        /// 获取自定义图层
        /// </summary>
        public string GetExportLayer()
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("exportlayer");
            XmlNode xn1 = xn.SelectSingleNode("text");
            return xn1.InnerText;
        }

        /// <summary>
        /// 获取线样式设置
        /// </summary>
        public string GetLineSetting()
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("linesetting");
            XmlNode xn1 = xn.SelectSingleNode("text");
            return xn1.InnerText;
        }

        /// <summary>
        /// 更改导出位置
        /// </summary>
        public void EditExportLocation(string path)
        {
            // Each of the three Edit methods replaces the whole text of its section and saves at
            // once. The section must already exist, because nothing here creates it.
            XmlNode xn = xmlNodeRoot.SelectSingleNode("exportlocation");
            XmlNode xn1 = xn.SelectSingleNode("text");
            xn1.InnerText = path;
            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 更改用户自定义图层
        /// </summary>
        public void EditExportLayer(string value)
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("exportlayer");
            XmlNode xn1 = xn.SelectSingleNode("text");
            xn1.InnerText = value;
            this.xmlDoc.Save(filePath);
        }

        /// <summary>
        /// 更改线样式设置
        /// </summary>
        public void EditLineSetting(string value)
        {
            XmlNode xn = xmlNodeRoot.SelectSingleNode("linesetting");
            XmlNode xn1 = xn.SelectSingleNode("text");
            xn1.InnerText = value;
            this.xmlDoc.Save(filePath);
        }
    }
}
