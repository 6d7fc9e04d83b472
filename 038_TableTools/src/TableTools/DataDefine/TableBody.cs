/*
 * Three nested holders for a table body: a TableBody owns a list of rows, each TableBodyRow owns a
 * list of cells, and each TableBodyCell pairs a data type with a string. Each class keeps exactly
 * the list or values it is given and exposes them through getter-only properties.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 表体的单元格：数据类型与数据（文字、图片或图例名）
    /// </summary>
    public class TableBodyCell
    {
        public enum _tagDataType
        {
            _DT_NULL = 0,   //空
            _DT_TEXT = 1,   //文字
            _DT_IMAGE = 2,  //图片
            _DT_SYMBOL = 3  //图例
        }

        private _tagDataType m_DataType;
        private string m_DataValue;

        public _tagDataType DataType
        {
            get { return m_DataType; }
        }

        /// <summary>
        /// How this string is read depends on DataType; the sheet-list creator produces only text
        /// cells.
        /// </summary>
        public string DataValue
        {
            get { return m_DataValue; }
        }

        public TableBodyCell(_tagDataType dataType, string dataValue)
        {
            m_DataType = dataType;
            m_DataValue = dataValue;
        }
    }

    /// <summary>
    /// 表体的一行
    /// </summary>
    public class TableBodyRow
    {
        private List<TableBodyCell> m_RowData;

        public List<TableBodyCell> RowData
        {
            get { return m_RowData; }
        }

        public TableBodyRow(List<TableBodyCell> rowData)
        {
            m_RowData = rowData;
        }
    }

    /// <summary>
    /// 表体：各行数据
    /// </summary>
    public class TableBody
    {
        private List<TableBodyRow> m_BodyData;

        public List<TableBodyRow> BodyData
        {
            get { return m_BodyData; }
        }

        public TableBody(List<TableBodyRow> bodyData)
        {
            m_BodyData = bodyData;
        }
    }
}
