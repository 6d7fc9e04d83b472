/*
 * Reads the pipe grid's column layout from an XML resource string into a list, with one ColumnInfo
 * for each Column element under HYPipeSystemTreeGridViewStyle/Columns, in the order they appear.
 */
using System.Collections.Generic;
using System.Xml;
using WelviVio.Temp.Properties;

namespace WelviVio.Temp
{
    /// <summary>
    /// 表格列: one column of the pipe grid and of the Excel book's pipe table, from the embedded
    /// PipeSystemTreeGridViewStyle resource.
    /// </summary>
    class ColumnInfo
    {
        public string Name { get; set; }
        public string HeaderText { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public int Index { get; set; }

        public static List<ColumnInfo> GetColumnInfo()
        {
            List<ColumnInfo> columns = new List<ColumnInfo>();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Resources.PipeSystemTreeGridViewStyle);
            // Index follows the order of the Column elements, so the first gets 0 and the third
            // gets 2.
            int index = 0;
            XmlNode node = xml.SelectSingleNode("HYPipeSystemTreeGridViewStyle").SelectSingleNode("Columns");
            foreach (XmlNode column in node.SelectNodes("Column"))
            {
                // Visible is true for "true" in any letter case, such as "TRUE", and any other
                // text gives false. A missing attribute or a non-numeric width throws, and then no
                // list is returned.
                columns.Add(new ColumnInfo
                {
                    Name = column.Attributes[Defines.xmlAtt_Name].Value,
                    HeaderText = column.Attributes[Defines.xmlAtt_Header].Value,
                    Width = int.Parse(column.Attributes[Defines.xmlAtt_Width].Value),
                    Visible = 0 == string.Compare(column.Attributes[Defines.xmlAtt_Visible].Value, "true", true),
                    Index = index++
                });
            }
            return columns;
        }
    }
}
