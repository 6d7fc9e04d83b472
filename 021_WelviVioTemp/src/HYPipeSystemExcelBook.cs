/*
 * Builds an Excel hydraulic-calculation report for a pipe system through Office interop and shows
 * it to the user. RunExcel is the single entry point: it starts Excel, makes a one-sheet workbook
 * and stores the sheet in sheetSystemInfo, which every writer method then uses. The writers take
 * the current row by ref and move it down, so sections stack in the order they are called: title,
 * basis, pipe table, branch table, then software and time lines. When a BackgroundWorker is
 * supplied, SetBkWorInfo adds each step to a running percentage capped at 100 and reports it.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.Temp {
    partial class HYPipeSystemExcelBook {
        /// <summary>
        /// Set by RunExcel; reset to null when startup or writing fails.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application excelApplication;
        private Microsoft.Office.Interop.Excel.Workbook workbook;
        /// <summary>
        /// The only worksheet written to; it is null until RunExcel assigns it, so the writer
        /// methods must not run before that.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet sheetSystemInfo;
        public HYPipeSystem PipeSystem {
            get { return m_PipeSystem; }
        }
        private HYPipeSystem m_PipeSystem;
        public string ErrorString { get; set; }

        /// <summary>
        /// Column headers for the pipe table; its count also sets the merge width of every
        /// full-width text row.
        /// </summary>
        List<ColumnInfo> GridColumns;
        public HYPipeSystemExcelBook(HYPipeSystem pipeSystem, System.ComponentModel.BackgroundWorker bkWorker = null) {
            m_PipeSystem = pipeSystem;
            m_BkWorker = bkWorker;
            GridColumns = ColumnInfo.GetColumnInfo();
            // This replaces the field's initial value of 12, so full-width rows span exactly as
            // many columns as the pipe table has headers.
            ColumnCount = GridColumns.Count;
        }
        /// <summary>
        /// Merges one row from startCol to endCol inclusive; both indexes are 1-based, as in
        /// GetColumnName.
        /// </summary>
        void MergeCells(int rowIndex, int startCol, int endCol) {
            Microsoft.Office.Interop.Excel.Range range;
            range = (Microsoft.Office.Interop.Excel.Range)sheetSystemInfo.Range[ToCellPosition(rowIndex, startCol), ToCellPosition(rowIndex, endCol)];
            range.MergeCells = true;
        }

        /// <summary>
        /// Turns 1-based row and column numbers into an A1-style address, e.g. (5, 3) gives "C5".
        /// </summary>
        string ToCellPosition(int rowIndex, int columnIndex) {
            return string.Format("{0}{1}", GetColumnName(columnIndex), rowIndex);
        }


        /// <summary>
        /// Maps a 1-based column number to its letters, handling only A to AZ (1 to 52). For
        /// example, 3 becomes 2, which is under 26 and gives "C"; 28 becomes 27, has 26 taken off
        /// to leave 1, and gives "AB".
        /// </summary>
        string GetColumnName(int columnIndex) {
            columnIndex--;
            if(columnIndex < 26) {
                char cName = (char)(columnIndex + 'A');
                return string.Format("{0}", cName);
            }
            // Anything past column 52 (index 51 after the decrement) throws.
            if(columnIndex > 26 * 2 - 1) {
                throw new Exception("列数太多了，暂时不支持");
            }
            columnIndex -= 26;
            return string.Format("{0}{1}", 'A'.ToString(), (char)(columnIndex + 'A'));
        }

        public void SetColumnWidth(int columnIndex, int width) {
            string columnName = GetColumnName(columnIndex);
            Microsoft.Office.Interop.Excel.Range cR = sheetSystemInfo.Columns[columnName + ":" + columnName];
            cR.ColumnWidth = width;
        }
        public void ColumnWidthAutoFit(int columnIndex) {
            string columnName = GetColumnName(columnIndex);
            Microsoft.Office.Interop.Excel.Range cR = sheetSystemInfo.Columns[columnName + ":" + columnName];
            cR.EntireColumn.AutoFit();
        }

        /// <summary>
        /// Writes text into the first cell, merges it across startColumnIndex to endColumnIndex and
        /// moves rowIndex down one, so each call uses up exactly one row. Each call also advances
        /// progress by 1.
        /// </summary>
        private void WriteText(ref int rowIndex, int startColumnIndex, int endColumnIndex, string text,bool HorizontalCenter = false) {
            SetBkWorInfo(1, "正在生成" + text);
            sheetSystemInfo.Cells[rowIndex, startColumnIndex] = text;
            Microsoft.Office.Interop.Excel.Range range;
            range =sheetSystemInfo.Range[ToCellPosition(rowIndex,startColumnIndex),ToCellPosition(rowIndex,endColumnIndex)];
            range.MergeCells = true;
            range.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            if(HorizontalCenter ) {
                range.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            }
            else {
                range.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
            }
            rowIndex++;
        }

        #region 工作进度
        /// <summary>
        /// The rate is a running total of every step passed in, capped at 100 because the steps
        /// added along the whole run, including per-pipeline and per-line steps, can go past 100.
        /// With no worker, the rate is not updated at all.
        /// </summary>
        private void SetBkWorInfo(int step, string messge = "") {
            if(m_BkWorker == null) { return; }
            rate += step;
            if(rate > 100) {
                rate = 100;
            }
            if(string.IsNullOrEmpty(messge)) {
                m_BkWorker.ReportProgress(rate);
            }
            else {
                m_BkWorker.ReportProgress(rate, messge);
            }
        }

        /// <summary>
        /// 启动工作线程
        /// </summary>
        private void StartWorker() {
            // Has no effect when the object was built without a worker.
            if(m_BkWorker != null) {
                m_BkWorker.RunWorkerAsync();
            }
        }
        int rate;
        System.ComponentModel.BackgroundWorker m_BkWorker;
        #endregion

        private int ColumnCount = 12;
        /// <summary>
        /// Excel's local number format giving two decimal places; used for most numeric cells.
        /// </summary>
        private string NumberFormat = "0.00";
        #region 主入口
        /// <summary>
        /// Returns true once the sheet is filled and Excel is shown. On any exception it tries to
        /// close the workbook without saving and to quit Excel, clears both references, sets
        /// ErrorString and returns false. The progress steps passed here add up to 39; the rest
        /// comes from the writers.
        /// </summary>
        public bool RunExcel() {
            // Reset so a second run reports progress from zero again.
            rate = 0;
            workbook = null;
            excelApplication = null;
            try {
                SetBkWorInfo(0, "启动Excel...");
                excelApplication = new Microsoft.Office.Interop.Excel.Application();
                SetBkWorInfo(10, "启动Excel, 创建工作簿...");
                workbook = excelApplication.Workbooks.Add(1);
                // Must come before any writer call, since they all write through sheetSystemInfo.
                sheetSystemInfo = (Microsoft.Office.Interop.Excel.Worksheet)(workbook.Sheets[1]);
                sheetSystemInfo.Name = "示例水管水力计算书";

                SetBkWorInfo(2, "开始写计算数据...");
                // Rows are 1-based; the title goes in row 1.
                int curRowIndex = 1;
                SetBkWorInfo(2, "正在输出标题...");
                WriteHeader(ref curRowIndex);

                SetBkWorInfo(3, "正在输出计算公式和计算依据...");
                WriteBase(ref curRowIndex);
                SetBkWorInfo(7, "正在输出计算计算结果...");
                WriteResult(ref curRowIndex);

                SetBkWorInfo(5, "正在输出软件信息...");
                WriteText(ref curRowIndex, 1, ColumnCount, "设计软件:"+WelviVio.LIB.Product.GetSoftWareName()+WelviVio.LIB.Product.GetSoftWareBuildVer());
                WriteText(ref curRowIndex, 1, ColumnCount, "计算时间: " + DateTime.Now.ToString());

                SetBkWorInfo(5, "正在设置样式体...");
                Microsoft.Office.Interop.Excel.Range range;
                // Sets the font on every row written, from row 1 to curRowIndex - 1, the last row
                // that was filled, across the report's full width.
                range = sheetSystemInfo.Range[ToCellPosition(1, 1), ToCellPosition(curRowIndex - 1, ColumnCount)];
                range.Font.Name = "微软雅黑";
                range.Font.Size = 12;

                SetBkWorInfo(5, "生成成功...");
                excelApplication.Visible = true;
                GC.Collect();
                return true;
            }
            catch(Exception ex) {
                // Cleanup errors are ignored so the original failure is still reported through
                // ErrorString.
                try {
                    if(workbook != null) { workbook.Close(false); }
                    if(excelApplication != null) { excelApplication.Quit(); }
                }
                catch(Exception) { }
                workbook = null;
                excelApplication = null;
                this.ErrorString = ex.Message;
                this.ErrorString = "启动Excel出错，请检查office是否正确安装。\n如有疑问，请与示例客服人员联系解决。";
                return false;
            }
        }

        #endregion
        #region 输出模块
        private void WriteHeader(ref int rowIndex) {
            WriteText(ref rowIndex, 1, ColumnCount, "示例水系统水力计算书", true);
            // Leaves an empty row under the centred title.
            rowIndex++;
        }

        private void WriteBase(ref int rowIndex) {
            WriteText(ref rowIndex, 1, ColumnCount, "一、计算依据\t");
            WriteText(ref rowIndex, 1, ColumnCount, "本计算方法理论依据是陆耀庆编著的《供暖通风设计手册》和电子工业部第十设计研究院主编的《空气调节设计手册》。");
            rowIndex++;
            WriteText(ref rowIndex, 1, ColumnCount, "二、计算公式\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "a.管段压力损失 ＝ 沿程阻力损失 ＋ 局部阻力损失 即：ΔP = ΔPm ＋ ΔPj。\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "b.沿程阻力损失 ΔPm = Δpm×L。\t\t");
            WriteText(ref rowIndex, 1, ColumnCount, "c.局部阻力损失 ΔPj =0.5×ζ×ρ×V^2。\t");
            WriteText(ref rowIndex, 1, ColumnCount, "d.摩擦阻力系数采用柯列勃洛克-怀特公式计算。\t");
            rowIndex++;
        }

        /// <summary>
        /// Section three: the per-pipe table first, an empty row, then the branch analysis.
        /// </summary>
        private void WriteResult(ref int rowIndex) {
            WriteText(ref rowIndex, 1, ColumnCount, "三、计算结果   \t");

            SetBkWorInfo(10, "生成管道数据...");
            WriteStraightTable(ref rowIndex);
            rowIndex++;
            SetBkWorInfo(10, "生成分支数据...");
            WriteBranch(ref rowIndex);
        }

        /// <summary>
        /// Writes the worst-branch summary line, then a table with these columns: name (1–2), pipe
        /// segments (3–6), resistance (7) and unbalance rate (8). The table's header row and each
        /// branch row use the same merges.
        /// </summary>
        private void WriteBranch(ref int rowIndex) {
            SetBkWorInfo(1, "生成最不利分支数据...");
            WriteText(ref rowIndex, 1, ColumnCount, "" + " b." + PipeSystem.Name + "最不利分支");
            HYBranch btmp = PipeSystem.MaxResistanceBranch;
            // With no worst branch, the summary sentence is skipped, but the empty row below is
            // still written.
            if(btmp !=null) {
                string str = PipeSystem.Name + "最不利分支为 【" + btmp.GetShowIndexString() + "】,最不利阻力损失为： " + WelviVio.LIB.StringTools.DoubleToString(btmp.Resistance,3) + " Pa";
                WriteText(ref rowIndex, 1, ColumnCount, str);
            }
            rowIndex++;
            SetBkWorInfo(8, "生成分支分析表...");
            int indexBarchName = 1;
            int columnBranchPipes = 3;
            int columnBranchResistence = 7;
            int columnUnbalanceRate = 8;
            WriteText(ref rowIndex, 1, ColumnCount, "" + " c." + PipeSystem.Name + "分支分析\t");
            // The table caption spans only the eight table columns, not the full report width.
            WriteText(ref rowIndex, 1, columnUnbalanceRate, " " + PipeSystem.Name + "分支分析表\t", true);
            // Remembered so the border starts at the header row.
            int branchResultLabelIndex = rowIndex;
            sheetSystemInfo.Cells[rowIndex, indexBarchName] = "分支名称";
            MergeCells(rowIndex, indexBarchName, columnBranchPipes - 1);
            sheetSystemInfo.Cells[rowIndex, columnBranchPipes] = "分支管段";
            MergeCells(rowIndex, columnBranchPipes, columnBranchResistence - 1);
            sheetSystemInfo.Cells[rowIndex, columnBranchResistence] = "分支阻力损失(Pa)";
            sheetSystemInfo.Cells[rowIndex, columnUnbalanceRate] = "分支不平衡率(%)\t";
            rowIndex++;

            SetBkWorInfo(2, "生成分支数据...");
            foreach(var b in PipeSystem.Branches) {
                sheetSystemInfo.Cells[rowIndex, indexBarchName] = b.ShowName;
                MergeCells(rowIndex, indexBarchName, columnBranchPipes - 1);
                sheetSystemInfo.Cells[rowIndex, columnBranchPipes] = b.GetShowIndexString() + '\t';
                MergeCells(rowIndex, columnBranchPipes, columnBranchResistence - 1);
                sheetSystemInfo.Cells[rowIndex, columnBranchResistence] = b.Resistance;
                sheetSystemInfo.Cells[rowIndex, columnBranchResistence].NumberFormatlocal = NumberFormat;//Format
                sheetSystemInfo.Cells[rowIndex, columnUnbalanceRate] = b.UnbalanceRate;
                // The unbalance rate is shown with Excel's percent format, so a stored 0.05 is
                // displayed as 5.00%.
                sheetSystemInfo.Cells[rowIndex, columnUnbalanceRate].NumberFormatlocal = "0.00%";//Format
                rowIndex++;
            }
            {
                // With no branches, this is the header row, so only the header gets a border.
                int branchResultLastIndex = rowIndex - 1;
                SetBkWorInfo(5, "添加边框...");
                AddBorder(branchResultLabelIndex, 1, branchResultLastIndex, columnUnbalanceRate);
                rowIndex++;
            }
        }
        #endregion

        #region 直管处理

        /// <summary>
        /// Writes the section heading, subheading and centred caption, then one header row from
        /// GridColumns and one row per pipeline, and puts a border round the header and data rows
        /// across ColumnCount columns.
        /// </summary>
        private void WriteStraightTable(ref int rowIndex) {
            WriteText(ref rowIndex, 1, ColumnCount, "1、" + PipeSystem.Name);
            WriteText(ref rowIndex, 1, ColumnCount, "" + " a." + PipeSystem.Name + "水力计算表");

            string title = PipeSystem.Name;
            WriteText(ref rowIndex, 1, ColumnCount, title, true);

            int indexStraightTableLabelIndex = rowIndex;
            int columnIndex = 1;

            foreach(var item in this.GridColumns) {
                sheetSystemInfo.Cells[rowIndex, columnIndex] = item.HeaderText;
                // Auto-fitting right after each header is written sizes that column to the header
                // text only, since no data rows exist yet.
                ColumnWidthAutoFit(columnIndex);
                columnIndex++;
            }
            rowIndex++;
            foreach(var pipeline in PipeSystem.Pipelines) {
                SetBkWorInfo(2, "正在写入" + pipeline.ShowString);
                // Each pipeline is passed on as HYPipeStraight and written as one row.
                WritePipeData(ref rowIndex, pipeline as HYPipeStraight);
            }
            AddBorder(indexStraightTableLabelIndex, 1, rowIndex - 1, ColumnCount);
        }
        /// <summary>
        /// Fills eleven cells from column 1, left to right: index, flow × 3600, DN, diameter,
        /// velocity, length, Rm, frictional resistance, coefficient, shock resistance and total
        /// resistance. Index, DN and diameter keep Excel's default format; the rest use
        /// NumberFormat.
        /// </summary>
        private void WritePipeData(ref int rowIndex, HYPipeStraight hypipe) {
            int columnInex = 1;
            sheetSystemInfo.Cells[rowIndex, columnInex++] = hypipe.Index;
            // The stored Flow is multiplied by 3600 before it is written.
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Flow * 3600;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            // The column is advanced only after its format is set, because the format line must
            // address the same cell.
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex++] = hypipe.DN;
            sheetSystemInfo.Cells[rowIndex, columnInex++] = hypipe.Diameter;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Velocity;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Length;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Rm;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.FrictionalResistance;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Coefficient;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.ShockResistance;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            columnInex++;
            sheetSystemInfo.Cells[rowIndex, columnInex] = hypipe.Resistance;
            sheetSystemInfo.Cells[rowIndex, columnInex].NumberFormatlocal = NumberFormat;//Format
            // Moves to the next row so the next pipeline does not overwrite this one.
            rowIndex++;
        }

        #endregion

    }
}
