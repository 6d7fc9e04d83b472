// Stand-in for Excel: the running applications (as the system's table of running objects lists
// them; a shown one left running writes its books when the process ends, as the user would see
// them), quitting, the workbook last added or opened (whose sheets Application.Worksheets gives),
// opening a book from its .xlsx file (read with ClosedXML: values, number formats, comments, merged
// cells, row heights, column widths, print area), a sheet's used range, page setup and copy.
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel.StandIn
{
    public partial class ExcelApplication
    {
        /// <summary>The applications started and not quit, oldest first.</summary>
        public static readonly List<ExcelApplication> Running = new List<ExcelApplication>();

        static ExcelApplication()
        {
            System.AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                foreach (ExcelApplication application in Running.Where(a => a.m_visible).ToList())
                {
                    foreach (ExcelWorkbook book in application.m_workbooks) book.Save();
                }
            };
        }

        public ExcelApplication()
        {
            Running.Add(this);
        }

        /// <summary>
        /// Gives the sheets of the book last added or opened, not those of the active window as in
        /// Excel. Before any Add or Open it throws a NullReferenceException.
        /// </summary>
        public Sheets Worksheets { get { return m_workbooks.Active.Sheets; } }

        public bool DisplayAlerts { get; set; } = true;

        public bool AlertBeforeOverwriting { get; set; } = true;
    }

    public partial class ExcelWorkbooks
    {
        internal ExcelWorkbook Active { get; private set; }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Every argument but Filename is ignored, unlike in Excel. Fonts, alignment and
            // borders are not read from the file.
            ExcelWorkbook book = ExcelWorkbook.Load(Filename);
            m_books.Add(book);
            Active = book;
            return book;
        }
    }

    public partial class ExcelWorkbook
    {
        private ExcelWorkbook(string fileName)
        {
            FileName = fileName;
        }

        internal static ExcelWorkbook Load(string fileName)
        {
            ExcelWorkbook book = new ExcelWorkbook(fileName);
            using (XLWorkbook file = new XLWorkbook(fileName))
            {
                foreach (IXLWorksheet source in file.Worksheets)
                {
                    ((ExcelWorksheet)book.m_sheets.Add(null, null, null, null)).ReadFrom(source);
                }
            }
            return book;
        }
    }

    public partial class ExcelSheets
    {
        public int Count { get { return m_sheets.Count; } }

        internal void Insert(ExcelWorksheet sheet, ExcelWorksheet before, ExcelWorksheet after)
        {
            int index = after != null ? m_sheets.IndexOf(after) + 1 : before != null ? m_sheets.IndexOf(before) : m_sheets.Count;
            m_sheets.Insert(index, sheet);
        }
    }

    public class ExcelPageSetup : PageSetup
    {
        public string PrintArea { get; set; }
    }

    public partial class ExcelWorksheet
    {
        internal ExcelSheets Owner;

        public PageSetup PageSetup { get; } = new ExcelPageSetup();

        /// <summary>From the first to the last cell holding a value or merged.</summary>
        public Range UsedRange
        {
            get
            {
                // Cells that are only formatted are left out here, though Excel counts them in the
                // used range.
                List<int[]> blocks = Values.Keys.Select(k => new[] { k.Item1, k.Item2, k.Item1, k.Item2 }).Concat(Merged).ToList();
                if (blocks.Count == 0) return new ExcelRange(this, 1, 1, 1, 1);
                return new ExcelRange(this, blocks.Min(b => b[0]), blocks.Min(b => b[1]), blocks.Max(b => b[2]), blocks.Max(b => b[3]));
            }
        }

        /// <summary>A copy of the sheet, named as Excel names it ("Sheet1 (2)"), placed before or after the sheet given.</summary>
        public void Copy(object Before, object After)
        {
            // With neither Before nor After given, the copy is appended to this book, whereas
            // Excel copies the sheet into a new book.
            ExcelWorksheet copy = new ExcelWorksheet { Name = Name + " (2)", Owner = Owner };
            foreach (var item in Values) copy.Values[item.Key] = item.Value;
            foreach (var item in Styles)
            {
                CellStyle s = item.Value;
                copy.Styles[item.Key] = new CellStyle
                {
                    NumberFormat = s.NumberFormat, FontName = s.FontName, FontSize = s.FontSize,
                    HorizontalAlignment = s.HorizontalAlignment, VerticalAlignment = s.VerticalAlignment, Border = s.Border,
                    FontColor = s.FontColor, BorderColor = s.BorderColor, Comment = s.Comment
                };
            }
            copy.Merged.AddRange(Merged.Select(m => (int[])m.Clone()));
            foreach (var item in ColumnWidths) copy.ColumnWidths[item.Key] = item.Value;
            foreach (var item in RowHeights) copy.RowHeights[item.Key] = item.Value;
            ((ExcelPageSetup)copy.PageSetup).PrintArea = PageSetup.PrintArea;
            Owner.Insert(copy, Before as ExcelWorksheet, After as ExcelWorksheet);
        }

        internal void ReadFrom(IXLWorksheet source)
        {
            Name = source.Name;
            foreach (IXLCell cell in source.CellsUsed(XLCellsUsedOptions.All))
            {
                int row = cell.Address.RowNumber, column = cell.Address.ColumnNumber;
                XLCellValue value = cell.Value;
                if (value.IsNumber) Values[System.Tuple.Create(row, column)] = value.GetNumber();
                else if (value.IsBoolean) Values[System.Tuple.Create(row, column)] = value.GetBoolean();
                else if (value.IsDateTime) Values[System.Tuple.Create(row, column)] = value.GetDateTime();
                else if (!value.IsBlank) Values[System.Tuple.Create(row, column)] = value.ToString();
                if (!string.IsNullOrEmpty(cell.Style.NumberFormat.Format)) StyleOf(row, column).NumberFormat = cell.Style.NumberFormat.Format;
                if (cell.HasComment) StyleOf(row, column).Comment = cell.GetComment().Text;
            }
            foreach (IXLRange range in source.MergedRanges)
            {
                Merged.Add(new[] { range.RangeAddress.FirstAddress.RowNumber, range.RangeAddress.FirstAddress.ColumnNumber,
                    range.RangeAddress.LastAddress.RowNumber, range.RangeAddress.LastAddress.ColumnNumber });
            }
            foreach (IXLRow row in source.RowsUsed(XLCellsUsedOptions.All)) RowHeights[row.RowNumber()] = row.Height;
            foreach (IXLColumn column in source.ColumnsUsed(XLCellsUsedOptions.All)) ColumnWidths[column.ColumnNumber()] = column.Width;
            IXLRange printArea = source.PageSetup.PrintAreas.FirstOrDefault();
            if (printArea != null) ((ExcelPageSetup)PageSetup).PrintArea = printArea.RangeAddress.ToStringFixed();
        }
    }
}
