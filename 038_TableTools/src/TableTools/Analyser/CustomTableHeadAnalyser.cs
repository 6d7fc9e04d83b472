/*
 * Builds a custom TableHead from a WinForms TreeView node collection: each tree node becomes one
 * header cell, tree level becomes header row, and every leaf becomes one column. The public
 * Analyser first copies the TreeView into a CellNode tree. It then runs passes in a fixed order:
 * depths and row count first, then leaf column numbering, then row spans that rely on those
 * depths. Finally it flattens the tree to zero-based TableHeadCells in pre-order and adds fixed
 * row heights and column widths. Any exception makes it return null.
 */
using System;
using System.Collections.Generic;
using TableTools.DataDefine;

namespace TableTools.Analyser
{
    /// <summary>
    /// 定制表头分析器
    /// </summary>
    public class CustomTableHeadAnalyser
    {
        /// <summary>
        /// 表头数据节点
        /// </summary>
        public class CellNode
        {
            string m_KeyName = "";
            /// <summary>
            /// Holds the node's Tag text, or stays empty when the Tag is null; it becomes the
            /// TableHeadCellKey.
            /// </summary>
            public string KeyName
            {
                get { return m_KeyName; }
                set { m_KeyName = value; }
            }

            string m_Value = "";
            public string Value
            {
                get { return m_Value; }
                set { m_Value = value; }
            }

            /// <summary>
            /// One-based level in the tree (top-level nodes are 1), set by CalculateDepth; the row
            /// passes read it, so it is 0 until that pass runs.
            /// </summary>
            int m_Depth;
            public int Depth
            {
                get { return m_Depth; }
                set { m_Depth = value; }
            }

            /// <summary>
            /// Every one-based leaf column the cell covers, not just the ends; depth-first
            /// numbering keeps them ascending and contiguous.
            /// </summary>
            List<int> m_ColumnNumRang = new List<int>();
            public List<int> ColumnNumRang
            {
                get { return m_ColumnNumRang; }
                set { m_ColumnNumRang = value; }
            }

            /// <summary>
            /// Every one-based row the cell covers: only its own row for a parent, or from its
            /// depth down to the last row for a leaf.
            /// </summary>
            List<int> m_RowNumRang = new List<int>();
            public List<int> RowNumRang
            {
                get { return m_RowNumRang; }
                set { m_RowNumRang = value; }
            }

            List<CellNode> m_SubCells = new List<CellNode>();
            public List<CellNode> SubCells
            {
                get { return m_SubCells; }
                set { m_SubCells = value; }
            }

            public int SubCellsCount()
            {
                return m_SubCells.Count;
            }

            /// <summary>
            /// Appends without checking for duplicates, so running the column pass twice on the
            /// same tree would double the entries.
            /// </summary>
            public void AddColumnNum(int columnNum)
            {
                m_ColumnNumRang.Add(columnNum);
            }

            public void AddRowNum(int rowNum)
            {
                m_RowNumRang.Add(rowNum);
            }
        }

        /// <summary>
        /// 分析
        /// </summary>
        /// <param name="tableHeader">源TreeView表头</param>
        public TableHead Analyser(System.Windows.Forms.TreeNodeCollection tableHeader)
        {
            TableHead th = null;

            try
            {
                #region 数据计算
                List<CellNode> dataList = new List<CellNode>();
                // Copies the TreeView into CellNodes with Depth and the range lists still empty;
                // the passes below fill them in place.
                Analyser(tableHeader, null, ref dataList);

                // After CalculateDepth this holds the deepest level, which is the header's row
                // count; for A(B,C), D it is 2.
                int rowSize = 0;
                //计算表格行数
                CalculateDepth(dataList, 0, ref rowSize);
                //计算表格列数以及每个单元格的几行几列
                List<CellNode> tmpList = new List<CellNode>();
                int columnSize = 0;
                // tmpList is the empty ancestor list for the top level; columnSize ends as the
                // leaf count, 3 for A(B,C), D.
                CalculateCellColumnNumRang(dataList, tmpList, ref columnSize);
                // Must run after CalculateDepth, because it reads each cell's Depth and the row
                // count from that pass.
                CalculateCellRowNumRang(dataList, rowSize);
                //计算具体的表头Cell信息
                List<TableHeadCell> tableHeadInfos = new List<TableHeadCell>();
                GetTableHeadCells(dataList, ref tableHeadInfos);
                //计算表格元素的高度和宽度
                List<double> rowHeightList = new List<double>();//这里添加的单位为英尺
                List<double> colWidthList = new List<double>();//这里添加的单位为英尺
                // Uses the same row and column counts as the cell ranges, so every row and column
                // gets one size entry.
                GetCellsHeight2ndWidth(rowSize, columnSize, ref rowHeightList, ref colWidthList);
                #endregion

                #region 生成表格头对象
                TableSourceInfo tableSourceInfo = new TableSourceInfo();//空对象
                th = new TableHead(TableHead._Tag_HeadType.HT_CUSTOM, tableSourceInfo, 
                    tableHeadInfos, rowSize, columnSize, rowHeightList, colWidthList);
                #endregion
            }
            catch (System.Exception)
            {
                // Any failure in the passes or in building the TableHead gives null instead of a
                // partial header.
                return null;
            }

            return th;
        }

        /// <summary>
        /// 分析
        /// </summary>
        /// <param name="tableHeader">TreeView节点</param>
        /// <param name="parent">当前节点的上一级数据节点</param>
        /// <param name="tableCellHeader">输出数据的节点集</param>
        void Analyser(System.Windows.Forms.TreeNodeCollection tableHeader, CellNode parent, ref List<CellNode> tableCellHeader)
        {
            // Keeps the TreeView's sibling order, which later sets the left-to-right column order.
            foreach (System.Windows.Forms.TreeNode node in tableHeader)
            {
                CellNode childNode = new CellNode();

                if (node.Tag != null)
                {
                    childNode.KeyName = node.Tag.ToString();
                }

                childNode.Value = node.Text;
                
                // Only nodes with children recurse; a leaf keeps the empty SubCells list it was
                // created with.
                if (node.Nodes.Count > 0)
                {
                    System.Windows.Forms.TreeNodeCollection childTNC = node.Nodes;
                    List<CellNode> childCellNode = new List<CellNode>();
                    Analyser(childTNC, childNode, ref childCellNode);
                    childNode.SubCells = childCellNode;
                }

                tableCellHeader.Add(childNode);
            }
        }

        /// <summary>
        /// 计算最大深度
        /// </summary>
        /// <param name="tableHeader">表头数据</param>
        /// <param name="parentDepth">父级表头的深度</param>
        /// <param name="maxDepth">最大深度</param>
        void CalculateDepth(List<CellNode> tableHeader, int parentDepth, ref int maxDepth)
        {
            foreach (CellNode cell in tableHeader)
            {
                // Children are one level below their parent, so for A(B,C), A gets 1 and B and C
                // get 2.
                cell.Depth = parentDepth + 1;
                if(cell.Depth > maxDepth)
                {
                    maxDepth = cell.Depth;
                }

                if(cell.SubCellsCount()>0)
                {
                    List<CellNode> childTableHeader = cell.SubCells;
                    CalculateDepth(childTableHeader, cell.Depth, ref maxDepth);
                }
            }
        }

        /// <summary>
        /// 计算单元格的列范围
        /// </summary>
        /// <param name="headerData">表头数据（叶节点只会计算一列）</param>
        /// <param name="forefather">祖先表头</param>
        void CalculateCellColumnNumRang(List<CellNode> headerData, List<CellNode> forefather, ref int leafNum)
        {
            // Walks depth-first, so leaves are numbered left to right across the whole tree
            // through the shared leafNum counter.
            foreach (CellNode cell in headerData)
            {
                List<int> colNumRang = new List<int>();
                if (cell.SubCellsCount() > 0)
                {
                    List<CellNode> tmpCol = new List<CellNode>();
                    // Builds a new ancestor list for each branch, so siblings never see each
                    // other's additions.
                    tmpCol.AddRange(forefather);
                    tmpCol.Add(cell);

                    List<CellNode> childTableHeader = cell.SubCells;
                    CalculateCellColumnNumRang(childTableHeader, tmpCol, ref leafNum);
                }
                else
                {
                    // Each leaf takes the next column number, and every ancestor records it too.
                    // For A(B,C), D: B takes 1 and A records 1, C takes 2 and A records 2, D takes
                    // 3, so A spans [1,2].
                    leafNum = leafNum + 1;

                    foreach (CellNode fa in forefather)
                    {
                        fa.AddColumnNum(leafNum);
                    }

                    cell.AddColumnNum(leafNum);
                }
            }
        }

        /// <summary>
        /// 计算单元格的行范围
        /// </summary>
        /// <param name="headerData">表头数据</param>
        /// <param name="maxDepth">最大深度</param>
        void CalculateCellRowNumRang(List<CellNode> headerData, int maxDepth)
        {
            foreach (CellNode cell in headerData)
            {
                List<int> rowNumRang = new List<int>();//第几行到第几行

                // A parent occupies only its own row, while its children fill the rows below it.
                if (cell.SubCellsCount() > 0)
                {
                    //添加本身表头行数
                    cell.AddRowNum(cell.Depth);

                    //添加子表头行数
                    List<CellNode> childCells = cell.SubCells;
                    CalculateCellRowNumRang(childCells, maxDepth);
                }
                else
                {
                    //添加本身表头行数
                    //跨行
                    for (int i = cell.Depth; i <= maxDepth; i++)
                    {
                        // A leaf stretches down to the last row so that all columns end on the
                        // same line. With 2 rows, D at depth 1 gets [1,2], and B at depth 2 gets
                        // [2].
                        cell.AddRowNum(i);
                    }
                }
            }
        }

        /// <summary>
        /// 计算具体的表头单元格
        /// </summary>
        /// <param name="headerData">表头数据</param>
        /// <param name="tableHeadInfos">表格头单元格数据</param>
        void GetTableHeadCells(List<CellNode> headerData, ref List<TableHeadCell> tableHeadInfos)
        {
            // Emits each parent before its children (pre-order) into one flat list.
            foreach (CellNode cell in headerData)
            {
                List<int> rowNumRang = new List<int>();//第几行到第几行
                foreach (int ran in cell.RowNumRang)
                {
                    // Shifts the one-based numbers to zero-based, so A's rows [1] and columns
                    // [1,2] become [0] and [0,1].
                    rowNumRang.Add(ran - 1);
                }

                List<int> colNumRang = new List<int>();//第几列到第几列
                foreach (int ran in cell.ColumnNumRang)
                {
                    colNumRang.Add(ran - 1);
                }

                TableHeadCell head = new TableHeadCell(rowNumRang, colNumRang, cell.Value,
                    new TableHeadCellKey(cell.KeyName));
                tableHeadInfos.Add(head);

                if (cell.SubCellsCount() > 0)
                {
                    List<CellNode> childCells = cell.SubCells;
                    GetTableHeadCells(childCells, ref tableHeadInfos);
                }
            }
        }

        /// <summary>
        /// 获取行高和列宽
        /// </summary>
        void GetCellsHeight2ndWidth(int rowSize, int columnSize, ref List<double> rowHeightList, ref List<double> colWidthList)
        {
            double rowHeightMM = 10.0d;//行高宽度单位：MM
            // Every row gets the same height of 10 mm, converted by AssistFunc.mmToFeet.
            for (int i = 0; i < rowSize; i++)
            {
                rowHeightList.Add(Assist.AssistFunc.mmToFeet(rowHeightMM));
            }

            double colWidthMM = 40.0d;//列宽宽度单位：MM
            // Every column gets the same width of 40 mm, converted the same way.
            for (int i = 0; i < columnSize; i++)
            {
                colWidthList.Add(Assist.AssistFunc.mmToFeet(colWidthMM));
            }
        }
    }
}
