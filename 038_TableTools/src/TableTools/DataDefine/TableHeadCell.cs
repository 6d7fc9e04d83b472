/*
 * Represents one header cell with its text, the lists of row and column indices it covers, and the
 * key that describes it. Both constructors copy the index lists element by element but keep the
 * same TableHeadCellKey reference. KeyIsNull defers to TableHeadCellKey.IsNull, which is true when
 * the key's name is empty.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    public class TableHeadCell
    {
        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        public TableHeadCellKey Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        /// <summary>
        /// Returns the live list; ColIndex behaves the same way, so edits through either property
        /// change this cell.
        /// </summary>
        public List<int> RowIndex
        {
            get
            {
                return m_RowIndex;
            }
        }

        public List<int> ColIndex
        {
            get
            {
                return m_ColIndex;
            }
        }

        #region 变量

        /// <summary>
        /// 单元格行索引编号
        /// </summary>
        private List<int> m_RowIndex = new List<int>();
        /// <summary>
        /// 单元格列索引编号
        /// </summary>
        private List<int> m_ColIndex = new List<int>();
        /// <summary>
        /// 单元格内容
        /// </summary>
        private string m_Value = "";
        /// <summary>
        /// 单元格对应的单元信息Key
        /// </summary>
        private TableHeadCellKey m_Key;

        #endregion

        #region Method

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="cell"></param>
        public TableHeadCell(TableHeadCell cell)
        {
            // The index lists become independent copies, but m_Key points at the same key object
            // as in the source cell. A change to that key's name or combinations is therefore seen
            // by both cells.
            m_RowIndex.AddRange(cell.m_RowIndex);
            m_ColIndex.AddRange(cell.m_ColIndex);
            m_Value = cell.m_Value;
            m_Key = cell.m_Key;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        /// <param name="value"></param>
        /// <param name="key"></param>
        public TableHeadCell(List<int> rowIndex, List<int> colIndex, string value, TableHeadCellKey key)
        {
            m_RowIndex.AddRange(rowIndex);
            m_ColIndex.AddRange(colIndex);
            m_Value = value;
            m_Key = key;
        }

        /// <summary>
        /// 单元格Key是否为空
        /// </summary>
        /// <returns></returns>
        public bool KeyIsNull()
        {
            // Throws NullReferenceException when Key was never set or was set to null. It does not
            // return true in that case.
            if(this.Key.IsNull())
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
