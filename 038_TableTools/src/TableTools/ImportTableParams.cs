/*
 * Holds imported table data as rows of named, typed cells, each row tagged with a category string.
 * A row keeps its own list of cells and can find the position of a cell by its name.
 */
using System;
using System.Collections.Generic;

namespace TableTools
{
    /// <summary>
    /// 读取的表格中每个单元格的信息
    /// 包括单元格类型、单元格名称（每行第一个）、单元格数据
    /// </summary>
    public class ImportTableCell
    {
        private _Tag_ImportCellValueType m_CellType = _Tag_ImportCellValueType._Enum_ICVT_String;
        private String m_CellName = null;
        private String m_CellValue = null;

        public _Tag_ImportCellValueType CellType
        {
            get { return m_CellType; }
        }
        public String CellName
        {
            get { return m_CellName; }
        }
        public String CellValue
        {
            get { return m_CellValue; }
        }

        public ImportTableCell(_Tag_ImportCellValueType type, String cellName, String value)
        {
            this.m_CellType = type;
            this.m_CellName = cellName;
            this.m_CellValue = value;
        }
    }

    /// <summary>
    /// 读取的表格中每一行的信息
    /// </summary>
    public class ImportTableRow
    {
        private String m_Category;
        private List<ImportTableCell> m_Row = new List<ImportTableCell>();

        public String Category
        {
            get { return m_Category; }
        }
        public List<ImportTableCell> Row
        {
            get { return m_Row; }         
        }

        /// <summary>
        /// Every cell reachable through Row must have a non-null CellName, because
        /// FindCellByCellName calls CompareTo on it.
        /// </summary>
        public ImportTableRow(String category, List<ImportTableCell> row)
        {
            this.m_Category = category;
            this.m_Row.Clear();
            // AddRange copies the cell references into the row's own list, so later adds or
            // removes on the caller's list do not change this row; the cell objects themselves are
            // shared, and a null list throws here.
            this.m_Row.AddRange(row);
        }

        /// <summary>
        /// Searches the cells in order and returns the index of the first one whose name compares
        /// equal, or -1 when none does or the row is empty.
        /// </summary>
        public int FindCellByCellName(String cellName)
        {
            for (int i = 0; i < this.m_Row.Count; i++)
            {
                ImportTableCell cell = this.m_Row[i];
                if (cell.CellName.CompareTo(cellName) == 0)
                {
                    return i;//找到则返回下标
                }
            }
            return -1;
        }
    }

    
}
