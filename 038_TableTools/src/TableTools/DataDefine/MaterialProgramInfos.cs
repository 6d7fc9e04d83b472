/*
 * Holds one material-table scheme: its name, description and id, the TableInfos describing the
 * table, the categories to count with their checked state, and filter rows of type, condition and
 * value. The data is set once through the full constructor and read through getter-only
 * properties. The parameterless constructor leaves every field null.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 材料表方案：名称、描述、编号、表格信息、统计的类别与过滤条件
    /// </summary>
    public class MaterialProgramInfos
    {
        /// <summary>
        /// 方案模板类型
        /// </summary>
        public enum _Tag_TemplateType
        {
            TT_FAMILYHEADERTYPE = 0,    //表头族
            TT_EXCEL = 1,               //Excel模板
            AutoExport = 2,             //自动导出
            NoExcelTempFile = 3,        //无Excel模板文件
            _Tag_Revit = 4              //绘制到Revit
        }

        /// <summary>
        /// These structs are mutable value types, so reading an element out of a list yields a
        /// copy, and changing that copy's fields leaves the list entry as it was.
        /// </summary>
        public struct BasicInfo
        {
            public string m_Name;
            public string m_Describe;
            public string m_Id;
        }

        public struct StatisticalCategory
        {
            public string m_Name;
            public bool m_Checked;
        }

        public struct FilterType
        {
            public string m_Type;
            public string m_Condition;
            public string m_Value;
        }

        private string m_Name;
        private string m_Describe;
        private string m_Id;
        private TableInfos m_TableInfos;
        private List<StatisticalCategory> m_StatisticalCategoryList;
        private List<FilterType> m_FilterTypeList;

        public string Name { get { return m_Name; } }
        public string Describe { get { return m_Describe; } }
        public string Id { get { return m_Id; } }
        public TableInfos TableInfos { get { return m_TableInfos; } }
        /// <summary>
        /// These are the list instances passed to the constructor, so edits made through them are
        /// shared with whoever built the scheme.
        /// </summary>
        public List<StatisticalCategory> StatisticalCategoryList { get { return m_StatisticalCategoryList; } }
        public List<FilterType> FilterTypeList { get { return m_FilterTypeList; } }

        public MaterialProgramInfos()
        {
        }

        public MaterialProgramInfos(string name, string describe, string id, TableInfos tableInfos,
            List<StatisticalCategory> statisticalCategoryList, List<FilterType> filterTypeList)
        {
            m_Name = name;
            m_Describe = describe;
            m_Id = id;
            m_TableInfos = tableInfos;
            m_StatisticalCategoryList = statisticalCategoryList;
            m_FilterTypeList = filterTypeList;
        }
    }
}
