/*
 * Reads and writes single text values in HYAirSystemSetting.xml, each addressed by a parent node
 * name and a child node name under the root element.
 */
using System;
using System.IO;
using System.Xml;
using WelviVio.LIB;

namespace WelviVio.DataModel {
  public class UserSetting {
    XmlDocument xmlDoc;
    string filePath;
    XmlNode xmlNodeRoot;

    public UserSetting()
    {
      filePath = Path.Combine(Product.DataLocation, "HYAirSystemSetting.xml");
      xmlDoc = new XmlDocument();
      xmlDoc.Load(filePath);
      // The node after the first one is taken as the root, such as the element that follows an XML
      // declaration.
      xmlNodeRoot = xmlDoc.FirstChild.NextSibling;
    }
    
    public string GetValue(string parentNode,string subNode)
    {
      // Any failure, including a missing parent or child node, yields an empty string.
      try {
        XmlNode parentXNode = xmlNodeRoot.SelectSingleNode(parentNode);
        XmlNode subXNode = parentXNode.SelectSingleNode(subNode);

        return subXNode.InnerText;
      
      } catch(Exception) {
        return "";
      }
    }

    public void WriteValue(string parentNode,string subNode, string text)
    {
      // A successful write saves the whole file at once. Any failure is ignored, and nothing is
      // saved.
      try {
        XmlNode parentXNode = xmlNodeRoot.SelectSingleNode(parentNode);
        XmlNode subXNode = parentXNode.SelectSingleNode(subNode);

        subXNode.InnerText = text;

        xmlDoc.Save(filePath);
        
      } catch (Exception) {

      }
    }
  }
}
