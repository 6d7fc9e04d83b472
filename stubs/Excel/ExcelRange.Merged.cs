// Stand-in for Excel: the members of a range that 038's copy of the interop interfaces adds
// (whole rows and columns, counts, the merged block, number format, row height, shown text, cell
// comments, font and border colours); the book writes them with the rest (ExcelStandIn.cs).
using System;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel.StandIn
{
    public partial class ExcelRange
    {
        /// <summary>What Count counts: 0 cells, 1 rows, 2 columns.</summary>
        private int m_countBy;

        public Range Cells { get { return this; } }

        public Range Rows { get { return new ExcelRange(m_sheet, m_row1, m_column1, m_row2, m_column2) { m_countBy = 1 }; } }

        public Range Columns { get { return new ExcelRange(m_sheet, m_row1, m_column1, m_row2, m_column2) { m_countBy = 2 }; } }

        public int Row { get { return m_row1; } }

        public int Column { get { return m_column1; } }

        public int Count
        {
            get
            {
                int rows = m_row2 - m_row1 + 1, columns = m_column2 - m_column1 + 1;
                return m_countBy == 1 ? rows : m_countBy == 2 ? columns : rows * columns;
            }
        }

        public Range MergeArea
        {
            get
            {
                int[] m = m_sheet.Merged.FirstOrDefault(b => b[0] <= m_row1 && m_row1 <= b[2] && b[1] <= m_column1 && m_column1 <= b[3]);
                return m == null ? new ExcelRange(m_sheet, m_row1, m_column1, m_row1, m_column1) : new ExcelRange(m_sheet, m[0], m[1], m[2], m[3]);
            }
        }

        /// <summary>
        /// NumberFormat and NumberFormatLocal are one value in this stub; in Excel the first holds
        /// English format codes and the second the user's locale codes.
        /// </summary>
        public object NumberFormat
        {
            get { return NumberFormatLocal; }
            set { NumberFormatLocal = value; }
        }

        public object RowHeight
        {
            // Reads only the first row's height and gives a fixed 15.0 for a row never set; Excel
            // returns null when the rows of the range differ.
            get { double h; return m_sheet.RowHeights.TryGetValue(m_row1, out h) ? h : 15.0; }
            set { for (int r = m_row1; r <= m_row2; r++) m_sheet.RowHeights[r] = Convert.ToDouble(value); }
        }

        /// <summary>The value as shown: a number in its number format ("0.00"), text as it is.</summary>
        public object Text
        {
            get
            {
                object value = Value2;
                string format = m_sheet.StyleOf(m_row1, m_column1).NumberFormat;
                if (value is IFormattable && !string.IsNullOrEmpty(format) && format != "@" && format != "General")
                {
                    // The format is handed to .NET's ToString rather than Excel's formatter, so
                    // only codes that both read alike, such as 0.00, show as Excel would.
                    return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
                }
                return Convert.ToString(value);
            }
        }

        public Comment Comment
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).Comment == null ? null : new ExcelComment(m_sheet.StyleOf(m_row1, m_column1)); }
        }

        public Comment AddComment(object Text)
        {
            CellStyle style = m_sheet.StyleOf(m_row1, m_column1);
            if (style.Comment != null)
            {
                throw new InvalidOperationException("The cell already has a comment.");
            }
            style.Comment = Convert.ToString(Text);
            return new ExcelComment(style);
        }

        object Font.Color
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).FontColor; }
            set { foreach (CellStyle s in CellStyles()) s.FontColor = value; }
        }

        object Borders.Color
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).BorderColor; }
            set { foreach (CellStyle s in CellStyles()) s.BorderColor = value; }
        }

        /// <summary>Excel's RGB integer: red in the low byte, then green, then blue.</summary>
        internal static XLColor ToColor(object rgb)
        {
            int value = Convert.ToInt32(rgb);
            return XLColor.FromArgb(value & 0xFF, (value >> 8) & 0xFF, (value >> 16) & 0xFF);
        }
    }

    /// <summary>A cell's comment: its text, kept with the cell's style.</summary>
    public class ExcelComment : Comment
    {
        private readonly CellStyle m_style;

        internal ExcelComment(CellStyle style)
        {
            m_style = style;
        }

        public bool Visible { get; set; }

        public string Text(object Text, object Start, object Overwrite)
        {
            if (Text != null && !(Text is System.Reflection.Missing))
            {
                // Unless Overwrite is false, the stub replaces the whole comment, even when Start
                // is given; in Excel, leaving Start out replaces the text, while a given Start
                // inserts at that position unless Overwrite is true.
                bool overwrite = Overwrite == null || Overwrite is System.Reflection.Missing || Convert.ToBoolean(Overwrite);
                int start = Start == null || Start is System.Reflection.Missing ? 1 : Convert.ToInt32(Start);
                string text = Convert.ToString(Text);
                m_style.Comment = overwrite ? text : m_style.Comment.Insert(Math.Min(start - 1, m_style.Comment.Length), text);
            }
            return m_style.Comment;
        }
    }
}
