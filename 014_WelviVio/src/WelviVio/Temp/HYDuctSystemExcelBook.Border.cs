namespace WelviVio.Temp
{
    partial class HYDuctSystemExcelBook
    {
        /// <summary>
        /// 加表格线: thin lines round every cell of the rows and columns given.
        /// </summary>
        private void AddBorder(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            Microsoft.Office.Interop.Excel.Range range = sheetSystemInfo.Range[ToCellPosition(startRowIndex, startColumnIndex), ToCellPosition(endRowIndex, endColumnIndex)];
            range.Borders.LineStyle = 1;
            range.Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
        }
    }
}
