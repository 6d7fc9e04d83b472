/*
 * Loads an XML file once in the constructor and turns each child element of its root into a
 * LineType built from the Title, Name, Width and Color attributes.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using System.Xml;
using WelviVio.Revit.MEP.Modeling;

namespace CalriFen.WirePlace
{
    public class LineTypeXMLManage
    {
        XmlDocument xmlDoc;
        string filePath;
        XmlNode xmlNode;

        /// <summary>
        /// XML管理器
        /// </summary>
        /// <param name="xmlFilePath"></param>
        public LineTypeXMLManage(string xmlFilePath)
        {
            xmlDoc = new XmlDocument();
            // Load errors such as a missing file or malformed XML are not caught and propagate out
            // of the constructor.
            xmlDoc.Load(xmlFilePath);
            this.xmlNode = xmlDoc.DocumentElement;
            this.filePath = xmlFilePath;
        }

        /// <summary>
        /// 获取系统线型
        /// </summary>
        /// <returns></returns>
        public List<LineType> GetLineType()
        {
            try
            {
                if (xmlNode != null)
                {
                    List<LineType> list = new List<LineType>();
                    // Any child that lacks one of the four attributes, or whose Width or Color
                    // does not convert, throws and makes the whole call return null rather than a
                    // partial list.
                    foreach (XmlNode pnode in xmlNode.ChildNodes)
                    {
                        LineType linetype = new LineType();
                        linetype.Title = pnode.Attributes["Title"].Value;
                        linetype.Name = pnode.Attributes["Name"].Value;
                        linetype.Width = Convert.ToDouble(pnode.Attributes["Width"].Value);
                        linetype.Color = Convert.ToInt32(pnode.Attributes["Color"].Value);
                        list.Add(linetype);
                    }
                    return list;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
