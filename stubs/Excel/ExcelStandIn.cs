// Stand-in for Excel (the outside program the code drives through its interop interfaces): it
// keeps the books it is given in memory (cell values, merged cells, number formats, fonts,
// alignment, borders, column widths) and, when made visible, writes each book as an .xlsx file
// with ClosedXML into the folder named by EXCEL_STANDIN_FOLDER (else the temp folder's "Excel").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel.StandIn
{
    public partial class ExcelApplication : Application
    {
        private readonly ExcelWorkbooks m_workbooks = new ExcelWorkbooks();
        private bool m_visible;

        public Workbooks Workbooks { get { return m_workbooks; } }

        public Application Application { get { return this; } }

        /// <summary>Quitting closes the open books without saving them; the application no longer runs.</summary>
        public void Quit() { m_workbooks.Close(); Running.Remove(this); }

        /// <summary>Showing Excel writes every open book to its file.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                if (value)
                {
                    foreach (ExcelWorkbook book in m_workbooks)
                    {
                        book.Save();
                    }
                }
            }
        }

        public static string OutputFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("EXCEL_STANDIN_FOLDER");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "Excel") : folder;
            }
        }
    }

    public partial class ExcelWorkbooks : Workbooks
    {
        private readonly List<ExcelWorkbook> m_books = new List<ExcelWorkbook>();

        /// <summary>A new book with one sheet, as Excel's blank book.</summary>
        public Workbook Add(object Template)
        {
            ExcelWorkbook book = new ExcelWorkbook();
            m_books.Add(book);
            Active = book;
            return book;
        }

        public void Close() { m_books.Clear(); }

        public IEnumerator GetEnumerator() { return m_books.GetEnumerator(); }
    }

    public partial class ExcelWorkbook : Workbook
    {
        private readonly ExcelSheets m_sheets = new ExcelSheets();

        public ExcelWorkbook()
        {
            m_sheets.Add(null, null, null, null);
        }

        public Sheets Sheets { get { return m_sheets; } }

        public Sheets Worksheets { get { return m_sheets; } }

        /// <summary>The file the book was last written to.</summary>
        public string FileName { get; private set; }

        public void Save()
        {
            // Each call writes a new, timestamped file in OutputFolder, whereas Excel saves a book
            // back to its own file.
            Directory.CreateDirectory(ExcelApplication.OutputFolder);
            SaveAs(Path.Combine(ExcelApplication.OutputFolder, "Book" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xlsx"), null, null, null, null, null, XlSaveAsAccessMode.xlNoChange, null, null, null, null, null);
        }

        /// <summary>
        /// The body is empty, so the book stays in Workbooks and is still written when the
        /// application is shown or the process ends. Excel would close it.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }

        /// <summary>Writes the book to the file named, with ClosedXML.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // FileFormat, the passwords and the other arguments are ignored, and ClosedXML always
            // writes an .xlsx book.
            FileName = (string)Filename;
            using (XLWorkbook book = new XLWorkbook())
            {
                foreach (ExcelWorksheet sheet in m_sheets)
                {
                    sheet.WriteTo(book.Worksheets.Add(sheet.Name));
                }
                book.SaveAs(FileName);
            }
            Console.WriteLine("Excel: " + FileName);
        }
    }

    public partial class ExcelSheets : Sheets
    {
        private readonly List<ExcelWorksheet> m_sheets = new List<ExcelWorksheet>();

        public object Add(object Before, object After, object Count, object Type)
        {
            // Before, After, Count and Type are ignored, so one sheet is always appended last.
            // Excel puts a new sheet before the active one unless told otherwise.
            ExcelWorksheet sheet = new ExcelWorksheet { Name = "Sheet" + (m_sheets.Count + 1), Owner = this };
            m_sheets.Add(sheet);
            return sheet;
        }

        /// <summary>A 1-based position or a sheet name.</summary>
        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                return name != null ? m_sheets.First(s => s.Name == name) : m_sheets[Convert.ToInt32(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return m_sheets.GetEnumerator(); }
    }

    /// <summary>What one cell holds besides its value.</summary>
    internal class CellStyle
    {
        public string NumberFormat;
        public string FontName;
        public double FontSize;
        public int HorizontalAlignment;
        public int VerticalAlignment;
        public bool Border;
        public object FontColor;
        public object BorderColor;
        public string Comment;
    }

    public partial class ExcelWorksheet : Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, object> Values = new Dictionary<Tuple<int, int>, object>();
        internal readonly Dictionary<Tuple<int, int>, CellStyle> Styles = new Dictionary<Tuple<int, int>, CellStyle>();
        internal readonly List<int[]> Merged = new List<int[]>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();

        public string Name { get; set; }

        public Range Range { get { return Whole(); } }

        public Range Cells { get { return Whole(); } }

        public Range Columns { get { return Whole(); } }

        private ExcelRange Whole()
        {
            return new ExcelRange(this, 1, 1, 1048576, 16384);
        }

        internal CellStyle StyleOf(int row, int column)
        {
            CellStyle style;
            Tuple<int, int> key = Tuple.Create(row, column);
            if (!Styles.TryGetValue(key, out style))
            {
                Styles[key] = style = new CellStyle();
            }
            return style;
        }

        internal void WriteTo(IXLWorksheet sheet)
        {
            foreach (var item in Values)
            {
                IXLCell cell = sheet.Cell(item.Key.Item1, item.Key.Item2);
                object value = item.Value;
                if (value is string) cell.Value = (string)value;
                else if (value is bool) cell.Value = (bool)value;
                else if (value is DateTime) cell.Value = (DateTime)value;
                else if (value != null) cell.Value = Convert.ToDouble(value);
            }
            foreach (var item in Styles)
            {
                IXLStyle style = sheet.Cell(item.Key.Item1, item.Key.Item2).Style;
                CellStyle s = item.Value;
                if (s.NumberFormat != null) style.NumberFormat.Format = s.NumberFormat;
                if (s.FontName != null) style.Font.FontName = s.FontName;
                if (s.FontSize > 0) style.Font.FontSize = s.FontSize;
                if (s.HorizontalAlignment == (int)XlHAlign.xlHAlignCenter) style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                if (s.HorizontalAlignment == (int)XlHAlign.xlHAlignLeft) style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                if (s.VerticalAlignment == (int)XlVAlign.xlVAlignCenter) style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                if (s.Border) style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                if (s.FontColor != null) style.Font.FontColor = ExcelRange.ToColor(s.FontColor);
                if (s.BorderColor != null) style.Border.OutsideBorderColor = ExcelRange.ToColor(s.BorderColor);
                if (s.Comment != null) sheet.Cell(item.Key.Item1, item.Key.Item2).CreateComment().AddText(s.Comment);
            }
            foreach (int[] m in Merged)
            {
                sheet.Range(m[0], m[1], m[2], m[3]).Merge();
            }
            foreach (var item in ColumnWidths)
            {
                sheet.Column(item.Key).Width = item.Value;
            }
            foreach (var item in RowHeights)
            {
                sheet.Row(item.Key).Height = item.Value;
            }
        }
    }

    /// <summary>
    /// A rectangle of cells. Members are found without regard to case, as Excel's late binding
    /// finds them (NumberFormatLocal, numberformatlocal...).
    /// </summary>
    public partial class ExcelRange : DynamicObject, Range, Font, Borders
    {
        private readonly ExcelWorksheet m_sheet;
        private readonly int m_row1, m_column1, m_row2, m_column2;

        internal ExcelRange(ExcelWorksheet sheet, int row1, int column1, int row2, int column2)
        {
            m_sheet = sheet;
            m_row1 = Math.Min(row1, row2);
            m_column1 = Math.Min(column1, column2);
            m_row2 = Math.Max(row1, row2);
            m_column2 = Math.Max(column1, column2);
        }

        private IEnumerable<CellStyle> CellStyles()
        {
            // Stops after 10,001 rows, so formatting a whole column (1,048,576 rows) styles only
            // its top rows, while Excel formats all of them.
            int lastRow = Math.Min(m_row2, m_row1 + 10000);
            for (int r = m_row1; r <= lastRow; r++)
                for (int c = m_column1; c <= m_column2; c++)
                    yield return m_sheet.StyleOf(r, c);
        }

        private static int[] ParseCell(string name)
        {
            Match m = Regex.Match(name.Trim().ToUpperInvariant(), "^([A-Z]+)([0-9]*)$");
            int column = 0;
            foreach (char ch in m.Groups[1].Value) column = column * 26 + (ch - 'A' + 1);
            return new[] { m.Groups[2].Value.Length == 0 ? 0 : int.Parse(m.Groups[2].Value), column };
        }

        /// <summary>
        /// Row and column (1-based, within this range), or one or two cell names: "B3", "A1", "C5"
        /// or a column span "A:A".
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                string first = RowIndex as string;
                if (first == null)
                {
                    int row = m_row1 + Convert.ToInt32(RowIndex) - 1;
                    int column = m_column1 + Convert.ToInt32(ColumnIndex) - 1;
                    return new ExcelRange(m_sheet, row, column, row, column);
                }
                string second = ColumnIndex as string;
                if (second == null && first.Contains(":"))
                {
                    string[] parts = first.Split(':');
                    first = parts[0];
                    second = parts[1];
                }
                int[] a = ParseCell(first);
                int[] b = ParseCell(second ?? first);
                return new ExcelRange(m_sheet, a[0] == 0 ? 1 : a[0], a[1], b[0] == 0 ? 1048576 : b[0], b[1]);
            }
            set
            {
                ExcelRange cell = (ExcelRange)this[RowIndex, ColumnIndex];
                m_sheet.Values[Tuple.Create(cell.m_row1, cell.m_column1)] = value;
            }
        }

        /// <summary>
        /// The data type argument is ignored, and a stored DateTime comes back as a DateTime from
        /// Value2 too, where Excel gives a serial number.
        /// </summary>
        public dynamic get_Value(object RangeValueDataType) { return Value2; }

        public object Value2
        {
            get { object v; return m_sheet.Values.TryGetValue(Tuple.Create(m_row1, m_column1), out v) ? v : null; }
            // Only the top-left cell is set, whereas Excel puts a single value into every cell of
            // the range.
            set { m_sheet.Values[Tuple.Create(m_row1, m_column1)] = value; }
        }

        public object NumberFormatLocal
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).NumberFormat; }
            set { foreach (CellStyle s in CellStyles()) s.NumberFormat = Convert.ToString(value); }
        }

        public object MergeCells
        {
            get { return m_sheet.Merged.Any(m => m[0] <= m_row1 && m[1] <= m_column1 && m_row2 <= m[2] && m_column2 <= m[3]); }
            // Setting false does nothing here, while in Excel it unmerges the cells.
            set { if (Convert.ToBoolean(value) && (m_row1 != m_row2 || m_column1 != m_column2)) m_sheet.Merged.Add(new[] { m_row1, m_column1, m_row2, m_column2 }); }
        }

        public object HorizontalAlignment
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).HorizontalAlignment; }
            set { foreach (CellStyle s in CellStyles()) s.HorizontalAlignment = Convert.ToInt32(value); }
        }

        public object VerticalAlignment
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).VerticalAlignment; }
            set { foreach (CellStyle s in CellStyles()) s.VerticalAlignment = Convert.ToInt32(value); }
        }

        public object ColumnWidth
        {
            get { double w; return m_sheet.ColumnWidths.TryGetValue(m_column1, out w) ? w : 8.43; }
            set { for (int c = m_column1; c <= m_column2; c++) m_sheet.ColumnWidths[c] = Convert.ToDouble(value); }
        }

        public Range EntireColumn { get { return new ExcelRange(m_sheet, 1, m_column1, 1048576, m_column2); } }

        /// <summary>Each column as wide as its longest text.</summary>
        public object AutoFit()
        {
            for (int c = m_column1; c <= m_column2; c++)
            {
                // The width counts characters plus two, unlike Excel, which measures the text as
                // rendered in the cells' font.
                int longest = m_sheet.Values.Where(v => v.Key.Item2 == c && v.Key.Item1 >= m_row1 && v.Key.Item1 <= m_row2)
                    .Select(v => Convert.ToString(v.Value).Length).DefaultIfEmpty(8).Max();
                m_sheet.ColumnWidths[c] = longest + 2;
            }
            return true;
        }

        public Font Font { get { return this; } }

        object Font.Name
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).FontName; }
            set { foreach (CellStyle s in CellStyles()) s.FontName = Convert.ToString(value); }
        }

        object Font.Size
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).FontSize; }
            set { foreach (CellStyle s in CellStyles()) s.FontSize = Convert.ToDouble(value); }
        }

        public Borders Borders { get { return this; } }

        object Borders.LineStyle
        {
            get { return m_sheet.StyleOf(m_row1, m_column1).Border ? 1 : -4142; }
            set { foreach (CellStyle s in CellStyles()) s.Border = Convert.ToInt32(value) != -4142; }
        }

        /// <summary>
        /// Weight and ColorIndex are only stored, and WriteTo always draws a thin outside border.
        /// </summary>
        object Borders.Weight { get; set; }

        object Borders.ColorIndex { get; set; }

        /// <summary>
        /// Gives null, where Excel gives the Border object for that edge.
        /// </summary>
        Border Borders.this[XlBordersIndex Index] { get { return null; } }

        public object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            ((Borders)this).LineStyle = LineStyle ?? 1;
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            PropertyInfo property = FindProperty(binder.Name);
            result = property == null ? null : property.GetValue(this, null);
            return property != null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            PropertyInfo property = FindProperty(binder.Name);
            if (property != null)
            {
                property.SetValue(this, value, null);
            }
            return property != null;
        }

        private PropertyInfo FindProperty(string name)
        {
            return GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }
    }
}
