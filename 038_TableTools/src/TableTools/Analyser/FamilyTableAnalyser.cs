/*
 * Rebuilds a table header from a family's drawing. Only straight detail lines count: horizontal
 * ones mark row boundaries and vertical ones mark column boundaries, with coordinates merged when
 * they are within tolerance. Each text element is placed in the grid cell containing it. The cell
 * then grows right, and after that down, until a line actually crosses the cell's middle, which
 * yields merged cells. The cells, sorted in row-major order, form a TableHead of type HT_SELECT
 * with the measured row heights and column widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;
using TableTools.Utilities;

namespace TableTools.Analyser
{
    /// <summary>
    /// 表头族的分析：族中的详图线划出表格的行与列（水平线的Y、竖直线的X），
    /// 每个文字所在的格子为一个表头单元格，格子向右、向下延伸到有线隔开为止（合并单元格）
    /// </summary>
    public class FamilyTableAnalyser
    {
        private ExternalCommandData m_Revit;
        private Document m_FamilyDoc;
        private TableHead m_TableHead = null;

        public TableHead TheTableHead
        {
            get { return m_TableHead; }
        }

        public FamilyTableAnalyser(ExternalCommandData cmdData, Document familyDoc)
        {
            m_Revit = cmdData;
            m_FamilyDoc = familyDoc;
        }

        public bool Analyse(List<DetailLine> lines, List<TextElement> texts, ref string message)
        {
            List<Line> horizontals = new List<Line>();
            List<Line> verticals = new List<Line>();
            foreach (DetailLine detailLine in lines)
            {
                Line line = detailLine.GeometryCurve as Line;
                // Non-line curves are ignored. Lines that are neither horizontal nor vertical land
                // in neither list.
                if (line == null) continue;
                XYZ start = line.get_EndPoint(0), end = line.get_EndPoint(1);
                if (Geometry.IsEqual(start.Y, end.Y)) horizontals.Add(line);
                else if (Geometry.IsEqual(start.X, end.X)) verticals.Add(line);
            }
            // Only each line's first end point gives its coordinate. X values rise left to right,
            // and Y values fall from the top row down, so row 0 is the top.
            List<double> xs = Distinct(verticals.Select(l => l.get_EndPoint(0).X)).OrderBy(x => x).ToList();
            List<double> ys = Distinct(horizontals.Select(l => l.get_EndPoint(0).Y)).OrderByDescending(y => y).ToList();
            // At least two distinct X values and two distinct Y values are needed to bound a
            // single cell.
            if (xs.Count < 2 || ys.Count < 2)
            {
                message = "表头族中没有构成表格的详图线";
                return false;
            }

            List<double> colWidths = new List<double>();
            for (int i = 0; i + 1 < xs.Count; i++) colWidths.Add(xs[i + 1] - xs[i]);
            List<double> rowHeights = new List<double>();
            for (int i = 0; i + 1 < ys.Count; i++) rowHeights.Add(ys[i] - ys[i + 1]);

            List<TableHeadCell> cells = new List<TableHeadCell>();
            foreach (TextElement text in texts)
            {
                // The column is the last boundary at or left of the text, and the row is the last
                // boundary at or above it. Example: with xs [0,10,20,30], ys [15,10,5,0] and text
                // at (12,7), the result is column 1, row 1. Text outside the grid is dropped.
                int col = xs.FindLastIndex(x => Geometry.Lessthan_Or_Equal(x, text.Coord.X));
                int row = ys.FindLastIndex(y => Geometry.Greaterthan_Or_Equal(y, text.Coord.Y));
                if (col < 0 || col >= colWidths.Count || row < 0 || row >= rowHeights.Count) continue;
                double middleY = (ys[row] + ys[row + 1]) / 2;
                int lastCol = col;
                while (lastCol + 1 < colWidths.Count && !Covers(verticals, xs[lastCol + 1], middleY, true)) lastCol++;
                double middleX = (xs[col] + xs[lastCol + 1]) / 2;
                int lastRow = row;
                while (lastRow + 1 < rowHeights.Count && !Covers(horizontals, ys[lastRow + 1], middleX, false)) lastRow++;
                List<int> cols = Enumerable.Range(col, lastCol - col + 1).ToList();
                List<int> rows = Enumerable.Range(row, lastRow - row + 1).ToList();
                // Every cell gets an empty key here. Two texts in one cell produce two cells with
                // the same indexes.
                cells.Add(new TableHeadCell(rows, cols, text.Text, new TableHeadCellKey("")));
            }
            // Sorts by top-left row, then by column.
            cells = cells.OrderBy(c => c.RowIndex[0]).ThenBy(c => c.ColIndex[0]).ToList();
            m_TableHead = new TableHead(TableHead._Tag_HeadType.HT_SELECT, new TableSourceInfo(), cells,
                rowHeights.Count, colWidths.Count, rowHeights, colWidths);
            return true;
        }

        /// <summary>
        /// Keeps the first value from each group that lies within tolerance, in input order. It
        /// compares against every kept value.
        /// </summary>
        private static List<double> Distinct(IEnumerable<double> values)
        {
            List<double> result = new List<double>();
            foreach (double value in values)
            {
                if (!result.Any(v => Geometry.IsEqual(v, value))) result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// 是否有线在位置 at（竖直线的X或水平线的Y）处经过另一方向上的 along
        /// </summary>
        private static bool Covers(List<Line> lines, double at, double along, bool vertical)
        {
            foreach (Line line in lines)
            {
                XYZ start = line.get_EndPoint(0), end = line.get_EndPoint(1);
                double position = vertical ? start.X : start.Y;
                double from = vertical ? Math.Min(start.Y, end.Y) : Math.Min(start.X, end.X);
                double to = vertical ? Math.Max(start.Y, end.Y) : Math.Max(start.X, end.X);
                // The covering test is strict at both ends, so a line that only ends at the point
                // does not count as crossing it.
                if (Geometry.IsEqual(position, at) && from < along && along < to) return true;
            }
            return false;
        }
    }
}
