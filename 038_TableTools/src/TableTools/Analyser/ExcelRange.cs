/*
 * Describes one block of Excel cells to write: its 1-based top-left row and column, its span, its
 * text and its formatting. StartCell and EndCell turn the corners into A1-style names by
 * converting the column number to letters in base 26 without a zero digit.
 */
using System;
using TableTools.Utilities;

namespace TableTools.Analyser
{
    /// <summary>
    /// 写入Excel的一块单元格区域：起始行列（从1起）、所跨行列数、文字、颜色、是否合并、数据格式、关键字（批注）
    /// </summary>
    public class ExcelRange
    {
        private int m_Row;
        private int m_Col;
        private int m_RowCount;
        private int m_ColCount;
        private string m_Text;
        private string m_InteriorColor;
        private bool m_IsMerge;
        private string m_FontColor;
        private string m_Formart;
        private string m_Key;

        public ExcelRange(int row, int col, int rowCount, int colCount, string text, string interiorColor,
            bool isMerge, string fontColor, string formart, string key)
        {
            m_Row = row;
            m_Col = col;
            m_RowCount = rowCount;
            m_ColCount = colCount;
            m_Text = text;
            m_InteriorColor = interiorColor;
            m_IsMerge = isMerge;
            m_FontColor = fontColor;
            m_Formart = formart;
            m_Key = key;
        }

        public int Row { get { return m_Row; } }
        public int Col { get { return m_Col; } }
        public string Text { get { return m_Text; } }
        public bool IsMerge { get { return m_IsMerge; } }
        public string FontColor { get { return m_FontColor; } }
        public string Formart { get { return m_Formart; } }
        public string Key { get { return m_Key; } }

        /// <summary>
        /// 左上角单元格名，如 "B3"
        /// </summary>
        public string StartCell { get { return CellName(m_Row, m_Col); } }

        /// <summary>
        /// 右下角单元格名
        /// </summary>
        public string EndCell { get { return CellName(m_Row + m_RowCount - 1, m_Col + m_ColCount - 1); } }

        private static string CellName(int row, int col)
        {
            string colName = "";
            // Column 28 gives (27 % 26) = 1, which is "B", then c = 1 gives "A", so the name is
            // "AB". Column 26 gives "Z". A column of 0 or less gives no letters.
            for (int c = col; c > 0; c = (c - 1) / 26)
            {
                colName = Common.AscII2Chr(65 + (c - 1) % 26) + colName;
            }
            return colName + row.ToString();
        }
    }
}
