/*
 * Holds header data for one symbol type: its Revit element id, image, name, database path and two
 * string lists. The strings and lists start empty rather than null.
 */
using System.Collections.Generic;

using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Attributes;

namespace TableTools.DataDefine
{
    public class SymbolTypeHeadInfos
    {
        public ElementId m_SymbolId;
        public System.Drawing.Image m_Image;
        public string m_Name = "";
        // 参数数据源的数据库文件地址
        public string m_DbPath = "";
        public List<string> m_ColNames = new List<string>();
        public List<string> m_ColMapping = new List<string>();
    }
}
