/*
 * Wraps one Excel interop session whose Application, Workbook and current Worksheet live in
 * fields, so the other members depend on an earlier Init or CreateDoc having set them. Reading
 * runs Init and then ReadDoc for each sheet index. ReadDoc picks the sheet, measures the header
 * block (rows up to the first blank row, every used column, their heights and widths) and turns
 * each plain cell or merged area into a TableHeadCell, using a cell comment as its key. Writing
 * runs CreateDoc, optional sheet copying, selecting and renaming, InsertData for each range, then
 * SetWidthHeight. Most failures quit Excel and null the fields instead of throwing, and Close ends
 * the session.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.Excel;

using TableTools.Utilities;
using TableTools.DataDefine;

#endregion

namespace TableTools.Analyser
{
    /// <summary>
    /// 对Excel表格进行解析
    /// </summary>
    public class ExcelTableAnalyser
    {
        #region 属性域

        /// <summary>
        /// The running Excel process; null means no session is open, which Close relies on.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application m_App;
        private Microsoft.Office.Interop.Excel.Workbook m_WorkBook;

        private Microsoft.Office.Interop.Excel.Worksheet m_Worksheet;
        /// <summary>
        /// Scratch range that each InsertData and SetWidthHeight call overwrites; it holds no state
        /// between calls.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range m_WorkSheet_range;
        /// <summary>
        /// Kept so GetHeadInfos can record which file a TableSourceInfo came from.
        /// </summary>
        private String m_FilePath = "";

        #endregion

        #region 构造函数
        public ExcelTableAnalyser()
        {

        }
        #endregion

        #region 基本接口
        /// <summary>
        /// Starts a visible Excel with a new workbook and makes its first sheet current, since
        /// Excel collections are 1-based; on any failure Excel is quit, the fields are nulled and
        /// false is returned.
        /// </summary>
        public bool CreateDoc()
        {
            try
            {
                // Excel application object
                m_App = new Microsoft.Office.Interop.Excel.Application();
                m_App.Visible = true;
                m_WorkBook = m_App.Workbooks.Add(1);

                m_Worksheet = (Worksheet)m_WorkBook.Sheets[1];

                return true;
            }
            catch (System.Exception)
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }
                m_WorkBook = null;
                m_Worksheet = null;

                return false;
            }
        }

        /// <summary>
        /// Opens templatePath as the workbook; sheetIndex is 0-based, so 0 selects Sheets[1].
        /// </summary>
        public bool CreateDoc(String templatePath, int sheetIndex)
        {
            try
            {
                // Excel application object

                m_App = new Microsoft.Office.Interop.Excel.Application();
                // Missing fills every optional parameter of Workbooks.Open, so Excel uses its own
                // defaults.
                object Missing = System.Reflection.Missing.Value;
                m_App.Visible = true;
                m_WorkBook = m_App.Workbooks.Open(templatePath, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing);

                m_Worksheet = (Worksheet)m_WorkBook.Sheets[sheetIndex + 1];

                return true;
            }
            catch (System.Exception)
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }
                m_WorkBook = null;
                m_Worksheet = null;

                return false;
            }
        }

        /// <summary>
        /// Opens the file in a hidden Excel without choosing a sheet, because ReadDoc selects one
        /// later. Excel is created outside the try, so a failure to start it reaches the caller as
        /// an exception.
        /// </summary>
        public bool Init(String filePath)
        {
            m_FilePath = filePath;

            m_App = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                m_App.Visible = false;
                object Missing = System.Reflection.Missing.Value;
                m_WorkBook = m_App.Workbooks.Open(filePath, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing,
                                                   Missing, Missing, Missing);

                return true;
            }
            catch (System.Exception)
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }
                m_WorkBook = null;
                m_Worksheet = null;

                return false;
            }
        }

        /// <summary>
        /// Turning off alerts before Quit keeps Excel from prompting to save unsaved workbooks;
        /// when Excel is already gone, or was never opened, Close does nothing.
        /// </summary>
        public void Close()
        {
            if (m_App == null)
            {
                return;
            }
            try
            {
                // Setting the alert flags first stops Quit from raising a save prompt; the finally
                // still quits Excel if setting them throws.
                m_App.DisplayAlerts = false;
                m_App.AlertBeforeOverwriting = false;
            }
            finally
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }

                m_WorkBook = null;
                m_Worksheet = null;
            }
        }

        /// <summary>
        /// Copies the current sheet and places the copy after the sheet at the 0-based index; the
        /// current sheet stays the original until SetWorkSheet selects the copy.
        /// </summary>
        public void NewWorkSheet(int workSheetIndex) 
        {
            m_Worksheet.Copy(Type.Missing, m_App.Worksheets[workSheetIndex + 1]);
        }

        public void SetWorkSheet(int index) 
        {
            // 0-based index into the application's Worksheets; for example, 1 selects the second
            // sheet.
            m_Worksheet = (Worksheet)m_App.Worksheets[index + 1];
        }

        public void SetWorkSheetName(String name)
        {
            m_Worksheet.Name = name;
        }

        /// <summary>
        /// Appends the sheet names in workbook order to the caller's list and keeps any entries
        /// already there. A failure quits Excel without an error, so the list can be left partly
        /// filled.
        /// </summary>
        public void GetSheetsWithDoc(String filePath, ref List<String> sheetsNameList)
        {
            try
            {

                Sheets sheets = m_WorkBook.Sheets;
                foreach (Worksheet sheet in sheets)
                {
                    String sheetName = sheet.Name;
                    sheetsNameList.Add(sheetName);
                }
            }
            catch (System.Exception)
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }
                m_WorkBook = null;
                m_Worksheet = null;
            }
        }

        /// <summary>
        /// False when no head was read: the sheet index is past the last sheet, or reading the
        /// sheet failed (Excel is then closed).
        /// </summary>
        public bool ReadDoc(String filePath, int sheetIndex, ref TableHead headInfos)
        {
            m_FilePath = filePath;
            
            try
            {
                // The index is 0-based, so with 3 sheets an index of 3 is past the end; a caller
                // can count up from 0 until false, and Excel is released when that happens.
                if (sheetIndex >= m_WorkBook.Sheets.Count)
                {
                    // 读取完毕，释放资源
                    if (m_App != null)
                    {
                        m_App.Quit();
                        m_App = null;
                    }
                    m_WorkBook = null;
                    return false;
                }

                m_Worksheet = (Worksheet)m_WorkBook.Sheets[sheetIndex + 1];

                // GetHeadInfos must run first, because it builds the TableHead whose RowSize and
                // ColumnSize GetCells iterates over.
                GetHeadInfos(sheetIndex, ref headInfos);

                GetCells(ref headInfos);
                return true;
            }
            catch (System.Exception)
            {
                if (m_App != null)
                {
                    m_App.Quit();
                    m_App = null;
                }
                m_WorkBook = null;
                m_Worksheet = null;
                return false;
            }
        }

        /// <summary>
        /// True when the cell shows no text. For a cell inside a merged area every cell of the area
        /// is checked, so a merged title makes each row it spans non-blank.
        /// </summary>
        private bool IsNullRange(Range range)
        {
            if (range.MergeCells)
            {
                Range area = range.MergeArea;
                int count_row = area.Cells.Rows.Count;
                int count_col = area.Cells.Columns.Count;

                for (int i = 1; i <= count_row; ++i)
                {
                    for (int j = 1; j <= count_col; ++j)
                    {
                        Range temp = area.Cells[i, j];
                        if (temp.Text.CompareTo("") != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (range.Text.CompareTo("") != 0)
                {
                    return false;
                }
            }

            return true;
        }

        private void GetHeadInfos(int sheetIndex, ref TableHead headInfos)
        {
            // Scanning starts at A1 and covers as many rows and columns as UsedRange counts.
            int rowNum = m_Worksheet.UsedRange.Rows.Count;
            int colNum = m_Worksheet.UsedRange.Columns.Count;

            // 寻找数据表格的区域

            // 寻找截至行，找到第一个每个都为null的行，其上一行即为截至行
            for (int i = 1; i <= rowNum; ++i)
            {
                // The inner loop does not break early, so every column of the row is checked
                // before the row is judged.
                bool flag = true;
                for (int j = 1; j <= colNum; ++j)
                {
                    Range range = m_Worksheet.Cells[i, j] as Range;
                    if (!IsNullRange(range))
                    {
                        flag = false;
                    }
                }

                // The first all-blank row ends the header. For example, if rows 1 to 3 hold text
                // and row 4 is empty, rowNum becomes 3; with no blank row, rowNum stays the used
                // row count.
                if (flag)
                {
                    rowNum = i - 1;
                    break;
                }
            }

            // 寻找每行的高度
            List<double> rowHeight = new List<double>();
            for (int i = 1; i <= rowNum; ++i)
            {
                Range range = m_Worksheet.Cells[i, 1] as Range;
                // Row height is read from column A, scaled by a fixed factor and passed through
                // mmToFeet.
                rowHeight.Add(Assist.AssistFunc.mmToFeet(range.RowHeight*0.3612));
            }

            // 寻找每列的宽度
            List<double> colWidth = new List<double>();
            for (int i = 1; i <= colNum; ++i)
            {
                Range range = m_Worksheet.Cells[1, i] as Range;
                // Column widths are read from row 1 for every used column, because the column
                // count is never trimmed the way the row count is.
                colWidth.Add(Assist.AssistFunc.mmToFeet(range.ColumnWidth * 2.2862));
            }
            

            // 记录起始行列等
            int startRow = rowNum + 1;
            // Data rows start right after the header, and the last data row comes from the print
            // area.
            int endRow = CalculateEndRowNum(m_Worksheet);
      
            TableSourceInfo tableSource = new TableSourceInfo(m_FilePath, sheetIndex, startRow, endRow);
            headInfos = new TableHead(TableHead._Tag_HeadType.HT_EXCEL, tableSource, null,
                                        rowNum, colNum, rowHeight, colWidth);
        }

        /// <summary>
        /// Takes the digits after the last "$" of the print area, so "$A$1:$H$40" gives 40; with no
        /// print area, or one without "$", the result is 36. A tail that is not a number makes
        /// Convert throw, which ReadDoc's catch handles.
        /// </summary>
        private int CalculateEndRowNum(Worksheet workSheet)
        {
            int num = 36;
            String printArea = workSheet.PageSetup.PrintArea;

            if (printArea == null)
            {
                return num;
            }

            int index = printArea.LastIndexOf("$");
            if (index > -1)
            {
                String numStr = printArea.Substring(index + 1, printArea.Length - index - 1);
                num = Convert.ToInt32(numStr);
            }
            return num;
        }

        /// <summary>
        /// Visits the cells row by row and replaces the head's cell list with the result, so cell
        /// order follows sheet order.
        /// </summary>
        private void GetCells(ref TableHead headInfos)
        {
            List<TableHeadCell> cells = new List<TableHeadCell>();

            int rowSize = headInfos.RowSize;
            int colSize = headInfos.ColumnSize;

            for (int i = 1; i <= rowSize; ++i)
            {
                for (int j = 1; j <= colSize; ++j)
                {
                    TableHeadCell cell = null;
                    if (GetCell(i, j, ref cell))
                    {
                        cells.Add(cell);
                    }
                }
            }

            headInfos.TableHeadInfos = cells;
        }

        /// <summary>
        /// Returns false only for a cell that lies inside a merged area but is not its top-left
        /// cell, so each merged area is reported exactly once.
        /// </summary>
        private bool GetCell(int row, int col, ref TableHeadCell cell)
        {
            Range range = m_Worksheet.Cells[row, col] as Range;
            if (range.MergeCells == true)
            {
                Microsoft.Office.Interop.Excel.Range area = range.MergeArea;

                if (area.Row != row || area.Column != col) { return false; }

                int numRowOfArea = area.Cells.Rows.Count;
                List<int> rows = new List<int>();
                // Indices are stored 0-based. For example, merged area B2:C3 is seen at row 2,
                // column 2 and gives rows [1, 2] and cols [1, 2].
                for (int i = 0; i < numRowOfArea; i++) { rows.Add(row - 1 + i); }

                int numColOfArea = area.Cells.Columns.Count;
                List<int> cols = new List<int>();
                for (int i = 0; i < numColOfArea; i++) { cols.Add(col - 1 + i); }

                // The key starts empty and is replaced below when the cell has a comment.
                cell = new TableHeadCell(rows, cols, range.Text, new TableHeadCellKey(""));
            }
            else
            {
                List<int> rows = new List<int>();
                rows.Add(row - 1);

                List<int> cols = new List<int>();
                cols.Add(col - 1);

                cell = new TableHeadCell(rows, cols, range.Text, new TableHeadCellKey(""));
            }

            Microsoft.Office.Interop.Excel.Comment comment = range.Comment;
            if (comment != null)
            {
                // The comment text becomes the cell key, which reverses how InsertData stores a
                // key as a hidden comment.
                cell.Key = new TableHeadCellKey(comment.Text(Type.Missing, Type.Missing, Type.Missing));
            }
            return true;
        }

        /// <summary>
        /// Writes the text into the Row/Col cell, then treats StartCell..EndCell as one range:
        /// merged or not, given black borders and the number format.
        /// </summary>
        public void InsertData(ExcelRange be)
        {
            if (m_Worksheet == null) { return; }

            m_Worksheet.Cells[be.Row, be.Col] = be.Text;
            m_WorkSheet_range = (Range)m_Worksheet.Range[be.StartCell, be.EndCell];
            m_WorkSheet_range.MergeCells = be.IsMerge;
            m_WorkSheet_range.Borders.Color = System.Drawing.Color.Black.ToArgb();

            m_WorkSheet_range.NumberFormat = be.Formart;
        
            // The key goes into a hidden comment on StartCell, where GetCell later reads it back.
            // Any AddComment failure is ignored, and the formatting already applied stays in
            // place.
            if (be.Key != String.Empty)
            {
                try
                {
                    Range r = (Range)m_Worksheet.Range[be.StartCell, Type.Missing];
                    Comment com = r.AddComment(be.Key);
                    com.Visible = false;
                }
                catch (System.Exception)
                {

                }
            }
        }

        /// <summary>
        /// Same steps as the other InsertData, plus the font name, size and colour and the cell
        /// alignment for the whole range.
        /// </summary>
        public void InsertData(ExcelRange be, String fontName, int fontSize, XlHAlign alignmentH, XlVAlign alignmentV)
        {
            if (m_Worksheet == null) { return; }

            m_Worksheet.Cells[be.Row, be.Col] = be.Text;
            m_WorkSheet_range = (Range)m_Worksheet.Range[be.StartCell, be.EndCell];
            m_WorkSheet_range.MergeCells = be.IsMerge;

            m_WorkSheet_range.Borders.Color = System.Drawing.Color.Black.ToArgb();

            // 设置字体
            m_WorkSheet_range.Font.Name = fontName;
            m_WorkSheet_range.Font.Size = fontSize;
            // Colour names that GetColorValue does not recognise give white text.
            m_WorkSheet_range.Font.Color = GetColorValue(be.FontColor);

            // 设置单元格水平与垂直对齐方式
            m_WorkSheet_range.VerticalAlignment = alignmentV;
            m_WorkSheet_range.HorizontalAlignment = alignmentH;


            // 设置数据类型
            m_WorkSheet_range.NumberFormat = be.Formart;

            if (be.Key != String.Empty)
            {
                try
                {
                    Range r = (Range)m_Worksheet.Range[be.StartCell, Type.Missing];
                    Comment com = r.AddComment(be.Key);
                    com.Visible = false;
                }
                catch (System.Exception)
                {

                }
            }
        }

        public void SetWidthHeight(List<double> colWidth, List<double> rowHeight)
        {
            if (m_Worksheet == null) { return; }

            for (int i = 0; i < colWidth.Count; ++i)
            {
                // The column letter is built from character code i + 65, so index 0 gives "A1" and
                // index 2 gives "C1".
                String cellName = Common.AscII2Chr(i + 65) + "1";
                m_WorkSheet_range = (Range)m_Worksheet.Range[cellName, Type.Missing];
                m_WorkSheet_range.ColumnWidth = colWidth[i];
            }

            for (int i = 0; i < rowHeight.Count; ++i)
            {
                // Row i is addressed through column A; for example, index 0 sets the height of row
                // 1.
                String cellName = "A" + (i+1).ToString();
                m_WorkSheet_range = (Range)m_Worksheet.Range[cellName, Type.Missing];
                m_WorkSheet_range.RowHeight = rowHeight[i];
            }
        }

        
        #endregion

        /// <summary>
        /// Names must match exactly, including their mixed case; any other name, or null, falls to
        /// the default of white.
        /// </summary>
        private int GetColorValue(String interiorColor)
        {
            switch(interiorColor)
            {
                case "YELLOW": return System.Drawing.Color.Yellow.ToArgb();
                case "GRAY": return System.Drawing.Color.Gray.ToArgb();
                case "LightGray": return System.Drawing.Color.LightGray.ToArgb();
                case "GAINSBORO": return System.Drawing.Color.Gainsboro.ToArgb();
                case "Turquoise": return System.Drawing.Color.Turquoise.ToArgb();
                case "PeachPuff": return System.Drawing.Color.PeachPuff.ToArgb();
                case "WHITE": return System.Drawing.Color.White.ToArgb();
                case "BLACK": return System.Drawing.Color.Black.ToArgb();
                default: return System.Drawing.Color.White.ToArgb();
            }
        }
    }
}
