/*
 * Describes a table header as a grid in which each TableHeadCell lists the row and column indices
 * it covers. Parallel lists give each row's height and each column's width, and a cell's size and
 * offset are sums over those lists. The effective row, made of the cells on the bottom header row
 * from left to right, maps header cells to body columns. Width changes go through that row and are
 * written back into the column widths.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 表头：单元格（行列号从0起）、行高与列宽（英尺）、来源信息
    /// </summary>
    public class TableHead
    {
        public enum _Tag_HeadType
        {
            HT_SELECT = 0,  //选择表头族
            HT_CUSTOM = 1,  //自定义表头
            HT_EXCEL = 2    //Excel表头
        }

        #region 变量

        /// <summary>
        /// A header from the parameterless constructor counts as custom and has no cells, so IsNull
        /// reports true.
        /// </summary>
        private _Tag_HeadType m_HeadType = _Tag_HeadType.HT_CUSTOM;
        private TableSourceInfo m_TableSourceInfo = new TableSourceInfo();
        private List<TableHeadCell> m_TableHeadInfos = new List<TableHeadCell>();
        /// <summary>
        /// RowSize serves as the header's row count: GetEffectiveRow looks for cells on row RowSize
        /// - 1.
        /// </summary>
        private int m_RowSize = 0;
        private int m_ColumnSize = 0;
        private List<double> m_RowHeightList = new List<double>();
        private List<double> m_ColWidthList = new List<double>();

        #endregion

        #region 属性获取

        public _Tag_HeadType HeadType
        {
            get { return m_HeadType; }
        }

        public TableSourceInfo TableSourceInfo
        {
            get { return m_TableSourceInfo; }
        }

        public List<TableHeadCell> TableHeadInfos
        {
            get { return m_TableHeadInfos; }
            set { m_TableHeadInfos = value; }
        }

        public int RowSize
        {
            get { return m_RowSize; }
        }

        public int ColumnSize
        {
            get { return m_ColumnSize; }
        }

        #endregion

        #region Method

        public TableHead()
        {
        }

        public TableHead(_Tag_HeadType headType, TableSourceInfo tableSourceInfo, List<TableHeadCell> tableHeadInfos,
            int rowSize, int columnSize, List<double> rowHeightList, List<double> colWidthList)
        {
            m_HeadType = headType;
            m_TableSourceInfo = tableSourceInfo;
            // A null cell list keeps the empty default list. The height and width lists are taken
            // as given, and every index a cell lists must fall inside them.
            if (tableHeadInfos != null)
            {
                m_TableHeadInfos = tableHeadInfos;
            }
            m_RowSize = rowSize;
            m_ColumnSize = columnSize;
            m_RowHeightList = rowHeightList;
            m_ColWidthList = colWidthList;
        }

        public bool IsNull()
        {
            return m_TableHeadInfos.Count == 0;
        }

        public List<double> GetCellWidthList()
        {
            return m_ColWidthList;
        }

        public List<double> GetCellHeightList()
        {
            return m_RowHeightList;
        }

        /// <summary>
        /// Example: a cell covering columns 1 and 2, with widths 10 and 15, is 25 wide. CellHeight
        /// sums row heights in the same way.
        /// </summary>
        public double CellWidth(TableHeadCell cell)
        {
            double width = 0;
            foreach (int col in cell.ColIndex)
            {
                width += m_ColWidthList[col];
            }
            return width;
        }

        public double CellHeight(TableHeadCell cell)
        {
            double height = 0;
            foreach (int row in cell.RowIndex)
            {
                height += m_RowHeightList[row];
            }
            return height;
        }

        /// <summary>
        /// 单元格左上角距表头左上角的偏移
        /// </summary>
        public void CellPosition(TableHeadCell cell, out double offsetX, out double offsetY)
        {
            // The first listed column and row are taken as the cell's top-left, so each index list
            // must be non-empty and start with its smallest index. Example: widths 10, 15, 20 with
            // ColIndex starting at 2 give offsetX 25.
            offsetX = 0;
            for (int i = 0; i < cell.ColIndex[0]; i++)
            {
                offsetX += m_ColWidthList[i];
            }
            offsetY = 0;
            for (int i = 0; i < cell.RowIndex[0]; i++)
            {
                offsetY += m_RowHeightList[i];
            }
        }

        /// <summary>
        /// 有效行：从左到右每列最下一行的单元格，表体的各列与之对应
        /// </summary>
        public List<TableHeadCell> GetEffectiveRow()
        {
            List<TableHeadCell> effectiveRow = new List<TableHeadCell>();
            for (int col = 0; col < m_ColumnSize; col++)
            {
                // A cell spanning several bottom columns is found once for each of them but added
                // only once. A column with no cell on the last row is skipped, and RowSize 0 gives
                // an empty row.
                TableHeadCell cell = m_TableHeadInfos.Find(c => c.ColIndex.Contains(col) && c.RowIndex.Contains(m_RowSize - 1));
                if (cell != null && !effectiveRow.Contains(cell))
                {
                    effectiveRow.Add(cell);
                }
            }
            return effectiveRow;
        }

        public double GetEffectiveRowItemWidthByIndex(int index)
        {
            return CellWidth(GetEffectiveRow()[index]);
        }

        /// <summary>
        /// 设置有效行第index个单元格的宽度，其跨的各列按原比例分配
        /// </summary>
        public void SetEffectiveRowItemWidthByIndex(int index, double width)
        {
            TableHeadCell cell = GetEffectiveRow()[index];
            double oldWidth = CellWidth(cell);
            foreach (int col in cell.ColIndex)
            {
                // Each spanned column keeps its share: widths 10 and 30 (old total 40) set to 20
                // become 5 and 15. If the old total is 0, the new width is split evenly.
                m_ColWidthList[col] = oldWidth > 0 ? m_ColWidthList[col] * width / oldWidth : width / cell.ColIndex.Count;
            }
        }

        #endregion
    }
}
