/*
 * Builds an ordered list of grid column settings by parsing an embedded XML resource, taking each
 * Column element's name, header, width and visibility and numbering the columns in document order.
 */
#region Namespaces
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using System.Windows.Forms;

using System.Xml;
using WelviVio.Temp.Properties;

#endregion

namespace WelviVio.Temp
{
    class ColumnInfo
    {
        public string Name { get; set; }
        public string HeaderText { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int Index { get; set; }

        public static List<ColumnInfo> GetColumnInfo() 
        {
            List<ColumnInfo> lstDGVCol = new List<ColumnInfo>();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Resources.DuctSystemTreeGridViewStyle);
            int iIndex = 0;
            // Needs root HYDuctSystemTreeGridViewStyle with a Columns child; if either is absent,
            // SelectSingleNode returns null and the chained call throws.
            XmlNode columnsNode = xml.SelectSingleNode("HYDuctSystemTreeGridViewStyle").SelectSingleNode("Columns");
            foreach (XmlNode node in columnsNode.SelectNodes("Column")) 
            {
                ColumnInfo column = new ColumnInfo();
                column.Name = node.Attributes["Name"].Value;
                column.HeaderText = node.Attributes["Header"].Value;
                // A non-numeric Width throws FormatException, and a missing attribute throws
                // NullReferenceException.
                column.Width = int.Parse(node.Attributes["Width"].Value);
                // Case-insensitive match, so "TRUE" counts as visible, while "1" does not.
                column.Visible = 0 == string.Compare(node.Attributes["Visible"].Value, "true", true);
                // Zero-based position among the Column elements, so the third column gets 2.
                column.Index = iIndex++;
                lstDGVCol.Add(column);
            }
            return lstDGVCol;
        }
    }
}
