/*
 * Builds an Excel hydraulic-calculation report for a duct system through Office interop. RunExcel
 * starts Excel and creates a two-sheet workbook. It then writes a title, the calculation basis and
 * formulas, a per-duct results table, a branch analysis table and a footer to the first sheet, and
 * finally applies a font and shows Excel. Every writer takes the current row by reference and
 * advances it, so each section starts below the previous one and the order of calls fixes the
 * layout. Progress goes through an optional BackgroundWorker: step amounts are added to a running
 * rate that is reset each run and capped at 100.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Excel;
using WelviVio.LIB;
using System.ComponentModel;

namespace WelviVio.Temp
{
    partial class HYDuctSystemExcelBook
    {
        /// <summary>
        /// Kept as fields so the failure path in RunExcel can close the workbook and quit Excel if
        /// they were already created.
        /// </summary>
        private _Application excelApplication;
        private Microsoft.Office.Interop.Excel.Workbook workbook;
        /// <summary>
        /// Every write helper targets this sheet, and it is only assigned inside RunExcel, so the
        /// helpers must run after that assignment.
        /// </summary>
        private Worksheet sheetSystemInfo;
        private Worksheet sheetCoefficient;
        private HYDuctSystem m_DuctSystem;
        public HYDuctSystem DuctSystem { get { return m_DuctSystem; } }
        public string ErrorString { get; set; }
        /// <summary>
        /// Replaced in the constructor by the number of grid columns; it sets how wide full-width
        /// text rows are merged and how far the font and border ranges reach.
        /// </summary>
        private int ColumnCount = 12;
        /// <summary>
        /// Excel number format applied through NumberFormatlocal to numeric cells, giving two
        /// decimal places.
        /// </summary>
        private string NumberFormat = "0.00";
        private List<ColumnInfo> GridColumns;
        private BackgroundWorker m_BkWorker;


        /// <summary>
        /// bkWorker may be null, in which case every progress report is skipped.
        /// </summary>
        public HYDuctSystemExcelBook(HYDuctSystem ductSystem, BackgroundWorker bkWorker = null)
        {
            this.m_DuctSystem = ductSystem;
            this.m_BkWorker = bkWorker;
            // Header texts are written in this list's order while WriteDuctData writes values in a
            // fixed order, so the two line up only if this list keeps that same order.
            GridColumns = ColumnInfo.GetColumnInfo();
            ColumnCount = GridColumns.Count;
        }

        //合并单元格
        private void MergeCells(int rowIndex, int startCol, int endCol)
        {
            Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Range[ToCellPosition(rowIndex, startCol), ToCellPosition(rowIndex, endCol)];
            range.MergeCells = true;
        }

        /// <summary>
        /// Builds an A1-style address from 1-based numbers, e.g. row 5, column 3 gives "C5" and
        /// column 27 gives "AA5".
        /// </summary>
        private string ToCellPosition(int rowIndex, int columnIndex)
        {
            return String.Format("{0}{1}", GetColumnName(columnIndex), rowIndex);
        }

        /// <summary>
        /// Maps a 1-based column number to its letters: 1 to 26 give A to Z, 27 to 52 give AA to
        /// AZ, and higher numbers throw. Example: 28 becomes 27, then 27 minus 26 is 1, so the
        /// result is "A" plus 'B', which is "AB".
        /// </summary>
        private string GetColumnName(int columnIndex)
        {
            columnIndex -= 1;
            if (columnIndex < 26)
            {
                // 65 is the character code of 'A'.
                char r = (char)(columnIndex + 65);
                return String.Format("{0}", r);
            }
            else if(columnIndex > 51)
            {
                throw new Exception("列数太多了，暂时不支持");
            }

            columnIndex -= 26;
            return String.Format("{0}{1}", "A", (char)(columnIndex + 65));
        }

        //设置列宽
        public void SetColumnWidth(int columnIndex, int width)
        {
            string columnName = GetColumnName(columnIndex);
            // Indexing Columns with a string such as "C:C" selects the whole column.
            Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Columns[columnName + ":" + columnName] as Microsoft.Office.Interop.Excel.Range;
            range.ColumnWidth = width;
        }

        //列宽自适应
        public void ColumnWidthAutoFit(int columnIndex)
        {
            string columnName = GetColumnName(columnIndex);
            Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Columns[columnName + ":" + columnName] as Microsoft.Office.Interop.Excel.Range;
            range.EntireColumn.AutoFit();
        }

        /// <summary>
        /// Writes text to the first cell, merges it across the given columns, centers it
        /// vertically, aligns it left or center, and moves rowIndex to the next row so consecutive
        /// calls stack line by line.
        /// </summary>
        private void WriteText(ref int rowIndex, int startColumnIndex, int endColumnIndex, string text, bool HorizontalCenter = false)
        {
            // The value goes into the top-left cell before merging, because a merged range shows
            // that cell's value.
            sheetSystemInfo.Cells[rowIndex, startColumnIndex] = text;
            Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Range[ToCellPosition(rowIndex, startColumnIndex), ToCellPosition(rowIndex, endColumnIndex)];
            range.MergeCells = true;
            range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            if (HorizontalCenter)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            else
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }
            rowIndex++;
        }

        /// <summary>
        /// Running progress percentage shared by all SetBkWorInfo calls during one RunExcel;
        /// RunExcel resets it to 0 at its start.
        /// </summary>
        private int rate = 0;

        //更新BackgroundWorker状态
        private void SetBkWorInfo(int step, string messge = "")
        {
            // Adds step to the running rate, caps it at 100 and reports it, passing the message
            // only when one is given; e.g. a rate of 98 plus a step of 5 reports 100.
            if (m_BkWorker == null)
            {
                return;
            }
            rate += step;
            if (rate > 100)
                rate = 100;

            if (string.IsNullOrEmpty(messge))
            {
                m_BkWorker.ReportProgress(rate);
                return;
            }
            m_BkWorker.ReportProgress(rate, messge);
        }

        //启动BackgroundWorker任务
        private void StartWorker()
        {
            // Starts the worker's DoWork handlers asynchronously; without a worker it does
            // nothing.
            if (m_BkWorker != null)
            {
                m_BkWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Returns true once the report is written and Excel is visible. On any exception it tries
        /// to close the workbook without saving and quit Excel, stores a message in ErrorString and
        /// returns false.
        /// </summary>
        public bool RunExcel()
        {
            rate = 0;

            int row;
            try
            {
                SetBkWorInfo(0, "启动Excel...");
                excelApplication = new Microsoft.Office.Interop.Excel.Application();

                SetBkWorInfo(10, "启动Excel, 创建工作簿...");
                workbook = excelApplication.Workbooks.Add(1);
                // Sheets[1] and Sheets[2] below rely on the workbook holding at least two sheets
                // after this call.
                workbook.Worksheets.Add();

                sheetSystemInfo = workbook.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;
                sheetSystemInfo.Name = "风管水力计算书";

                sheetCoefficient = workbook.Sheets[2] as Microsoft.Office.Interop.Excel.Worksheet;
                sheetCoefficient.Name = "局阻信息";

                // Rows are 1-based, as in Excel, and this counter is passed by reference through
                // each writer.
                row = 1;
                SetBkWorInfo(2, "开始写计算数据...");

                SetBkWorInfo(2, "正在输出标题...");
                WriteHeader(ref row);

                SetBkWorInfo(3, "正在输出计算公式和计算依据...");
                WriteBase(ref row);

                SetBkWorInfo(7, "正在输出计算计算结果...");
                WriteResult(ref row);

                SetBkWorInfo(5, "正在输出软件信息...");
                WriteText(ref row, 1, ColumnCount, "设计软件:" + Product.GetSoftWareName() + Product.GetSoftWareBuildVer());
                WriteText(ref row, 1, ColumnCount, "计算时间: " + DateTime.Now.ToString());

                SetBkWorInfo(5, "正在设置样式体...");
                // Covers everything written, from A1 down to row - 1 (row already points at the
                // next empty row) across ColumnCount columns.
                Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Range[ToCellPosition(1, 1), ToCellPosition(row - 1, ColumnCount)];
                range.Font.Name = "微软雅黑";
                range.Font.Size = 12;

                SetBkWorInfo(5, "生成成功...");
                // Excel only becomes visible after all writes, so the user sees the finished
                // sheet.
                excelApplication.Visible = true;

                System.GC.Collect();

                return true;
            }
            catch(Exception ex)
            {
                // Errors during cleanup are swallowed so the original failure still leads to the
                // false return.
                try
                {
                    if (workbook != null) { workbook.Close(false); }
                    if (excelApplication != null) { excelApplication.Quit(); }
                }
                catch(Exception) { }
                ErrorString = ex.Message;
                ErrorString = "启动Excel出错，请检查office是否正确安装。\n如有疑问，请与远帆客服人员联系解决。";
                return false;
            }
        }

        //生成标题
        private void WriteHeader(ref int rowIndex)
        {
            // The title is merged across all columns and centered, and the extra increment leaves
            // a blank row below it.
            WriteText(ref rowIndex, 1, ColumnCount, "远帆风系统水力计算书", true);
            rowIndex++;
        }

        //生成计算依据
        private void WriteBase(ref int rowIndex)
        {
            // Each line of basis and formula text gets its own merged full-width row, and the
            // blank rows separate the two numbered parts.
            WriteText(ref rowIndex, 1, ColumnCount, "一、计算依据\t");
            WriteText(ref rowIndex, 1, ColumnCount, "假定流速法：假定流速法是以风道内空气流速作为控制指标，计算出风道的断面尺寸和压力损失，再按各分支间的压损差值进行调整，以达到平衡。\t");
            rowIndex++;

            WriteText(ref rowIndex, 1, ColumnCount, "二、计算公式\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "a.管段压力损失 ＝ 沿程阻力损失 ＋ 局部阻力损失 即：ΔP = ΔPm ＋ ΔPj。\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "b.沿程阻力损失 ΔPm = Δpm×L。\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "c.局部阻力损失 ΔPj =0.5×ζ×ρ×V^2。\t");
            WriteText(ref rowIndex, 1, ColumnCount, "d.摩擦阻力系数采用柯列勃洛克-怀特公式计算。\t");
            rowIndex++;
        }

        //生成计算结果
        private void WriteResult(ref int rowIndex)
        {
            // Writes the section heading, then the per-duct table, a blank row and the branch
            // tables, reporting progress between them.
            WriteText(ref rowIndex, 1, ColumnCount, "三、计算结果   \t");
            SetBkWorInfo(10, "生成管道数据...");

            WriteStraightTable(ref rowIndex);
            rowIndex++;
            SetBkWorInfo(10, "生成分支数据...");
            WriteBranch(ref rowIndex);
        }

        //生成分支计算结果
        private void WriteBranch(ref int rowIndex)
        {
            SetBkWorInfo(1, "生成最不利分支数据...");
            WriteText(ref rowIndex, 1, ColumnCount, " b." + DuctSystem.Name + "最不利分支");
            // When there is no worst branch, only the heading is written and the summary line is
            // left out.
            HYBranch branch = this.DuctSystem.MaxResistanceBranch;
            if(branch != null)
            {
                string text = this.DuctSystem.Name + "最不利分支为 【" + branch.GetShowIndexString() +
                                        "】,最不利阻力损失为： " + StringTools.DoubleToString(branch.Resistance, 3) + " Pa";
                WriteText(ref rowIndex, 1, ColumnCount, text);
            }
            
            rowIndex++;

            SetBkWorInfo(8, "生成分支分析表...");
            //生成分支分析表格
            int colIndex = 1;
            // Branch table layout: the name spans columns 1–2, the segment list spans 3–6,
            // resistance is in 7 and the unbalance rate is in 8. endCol_2 equals startCol_3, so
            // merges stop at endCol_2 - 1.
            int startCol_2 = 3, endCol_2 = 7;
            int startCol_3 = 7, endCol_3 = 8;
            WriteText(ref rowIndex, 1, ColumnCount, " c." + DuctSystem.Name + "分支分析\t");
            WriteText(ref rowIndex, 1, endCol_3, " " + DuctSystem.Name + "分支分析表\t", true);

            // Remembered so the border covers the header row plus every branch row.
            int startRow4 = rowIndex;
            sheetSystemInfo.Cells[rowIndex, colIndex] = "分支名称";
            MergeCells(rowIndex, colIndex, startCol_2-1);
            sheetSystemInfo.Cells[rowIndex, startCol_2] = "分支管段";
            MergeCells(rowIndex, startCol_2, endCol_2-1);
            sheetSystemInfo.Cells[rowIndex, endCol_2] = "分支阻力损失(Pa)";
            sheetSystemInfo.Cells[rowIndex, endCol_3] = "分支不平衡率(%)\t";
            rowIndex++;

            SetBkWorInfo(2, "生成分支数据...");
            foreach (HYBranch item in DuctSystem.Branches)
            {
                sheetSystemInfo.Cells[rowIndex, colIndex] = item.ShowName;
                MergeCells(rowIndex, colIndex, startCol_2 - 1);
                sheetSystemInfo.Cells[rowIndex, startCol_2] = item.GetShowIndexString() + '\t';
                MergeCells(rowIndex, startCol_2, endCol_2 - 1);
                sheetSystemInfo.Cells[rowIndex, endCol_2] = item.Resistance;
                sheetSystemInfo.Cells[rowIndex, endCol_2].NumberFormatlocal = NumberFormat;
                sheetSystemInfo.Cells[rowIndex, endCol_3] = item.UnbalanceRate;
                // The "0.00%" format displays the stored value times 100, e.g. 0.125 shows as
                // 12.50%.
                sheetSystemInfo.Cells[rowIndex, endCol_3].NumberFormatlocal = "0.00%";
                rowIndex++;
            }

            // rowIndex already points past the last branch row, so the table ends one row above
            // it.
            int endRow = rowIndex - 1;
            SetBkWorInfo(5, "添加边框...");
            AddBorder(startRow4, 1, endRow, endCol_3);
            rowIndex++;
        }

        //生成计算书表格
        private void WriteStraightTable(ref int rowIndex)
        {
            WriteText(ref rowIndex, 1, ColumnCount, "1、" + DuctSystem.Name + "(假定流速法)");
            WriteText(ref rowIndex, 1, ColumnCount, " a." + DuctSystem.Name + "水力计算表");
            string headerString = DuctSystem.Name + "(" + (DuctSystem.IsConfluence ? "合流)" : "分流)");
            WriteText(ref rowIndex, 1, ColumnCount, headerString, true);

            // Marks the header row as the top edge of the border drawn after the data rows.
            int row1 = rowIndex;

            //生成表头
            int colIndex = 1;
            foreach (ColumnInfo column in GridColumns)
            {
                sheetSystemInfo.Cells[rowIndex, colIndex] = column.HeaderText;
                // Auto-fit runs before any data rows exist, so widths follow the header and
                // earlier text, not the duct values.
                ColumnWidthAutoFit(colIndex);
                colIndex++;
            }
            rowIndex++;
            foreach (HYMEPObject line in DuctSystem.Pipelines)
            {
                SetBkWorInfo(2, "正在写入" + line.ShowString);
                // Each pipeline becomes one table row, in the order of DuctSystem.Pipelines.
                WriteDuctData(ref rowIndex, line as HYDuctStraight);
            }
            // Borders the header row and every duct row; rowIndex - 1 is the last row written.
            AddBorder(row1, 1, rowIndex - 1, ColumnCount);
        }

        //生成管段信息
        private void WriteDuctData(ref int rowIndex, HYDuctStraight hyduct)
        {
            // Writes one row of twelve values in a fixed column order, starting at column 1.
            int columnIndex = 1;
            sheetSystemInfo.Cells[rowIndex, columnIndex++] = hyduct.Index;
            sheetSystemInfo.Cells[rowIndex, columnIndex++] = hyduct.ShapeString;
            // Flow is multiplied by 3600 before writing, e.g. a flow of 0.5 is written as 1800.
            sheetSystemInfo.Cells[rowIndex, columnIndex] =  hyduct.Flow * 3600;
            // The column increment sits on the format line, so the value and its format land in
            // the same cell before moving on.
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex++] = hyduct.Width;
            sheetSystemInfo.Cells[rowIndex, columnIndex++] = hyduct.Height;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.Velocity;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.Length;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.Rm;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.FrictionalResistance;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.Coefficient;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.ShockResistance;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            sheetSystemInfo.Cells[rowIndex, columnIndex] = hyduct.Resistance;
            sheetSystemInfo.Cells[rowIndex, columnIndex++].NumberFormatlocal = NumberFormat;
            // Moves to the next row for the following duct.
            rowIndex++;

        }
    }
}
