/*
 * Turns a table head into preview geometry. Drawing walks every head cell, asks the head for the
 * cell's position and size, and adds four black border lines and one centred text note to the
 * Curves and Texts lists. Drawing appends without clearing, so calling it a second time adds every
 * line and text again.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using CydaRio.Ramp;
using TableTools.DataDefine;
using TableTools.Utilities;

namespace TableTools.Kits
{
    /// <summary>
    /// 表头的预览图形：每个单元格的边框线与居中的文字（表头左上角在原点，向下为负Y，单位英尺）
    /// </summary>
    public class TableDrawingKitForPicture
    {
        private TableHead m_Head;
        /// <summary>
        /// Converted to feet only when each text note is made, through MMtoIntch.
        /// </summary>
        private double m_FontHeight;   // 毫米
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_Texts = new List<TextNoteInfo>();

        public List<CurveInfo> Curves
        {
            get { return m_Curves; }
        }

        public List<TextNoteInfo> Texts
        {
            get { return m_Texts; }
        }

        public TableDrawingKitForPicture(TableHead head, double fontHeight)
        {
            m_Head = head;
            m_FontHeight = fontHeight;
        }

        public void Drawing()
        {
            foreach (TableHeadCell cell in m_Head.TableHeadInfos)
            {
                double left, top;
                m_Head.CellPosition(cell, out left, out top);
                double width = m_Head.CellWidth(cell);
                double height = m_Head.CellHeight(cell);
                // Y is negated so that the rows go downward: a cell with top 2 and height 1 spans
                // Y from -2 to -3.
                XYZ leftTop = new XYZ(left, -top, 0);
                XYZ rightTop = new XYZ(left + width, -top, 0);
                XYZ rightBottom = new XYZ(left + width, -top - height, 0);
                XYZ leftBottom = new XYZ(left, -top - height, 0);
                // Neighbouring cells each draw their shared edge, so inner lines are added twice.
                // A cell of zero width or height makes Line.CreateBound throw on its degenerate
                // edge.
                m_Curves.Add(new CurveInfo(Line.CreateBound(leftTop, rightTop), PenColor.PC_Black, 1));
                m_Curves.Add(new CurveInfo(Line.CreateBound(rightTop, rightBottom), PenColor.PC_Black, 1));
                m_Curves.Add(new CurveInfo(Line.CreateBound(rightBottom, leftBottom), PenColor.PC_Black, 1));
                m_Curves.Add(new CurveInfo(Line.CreateBound(leftBottom, leftTop), PenColor.PC_Black, 1));
                XYZ center = new XYZ(left + width / 2, -top - height / 2, 0);
                // The text gets the cell's centre and its full width and height as its box.
                m_Texts.Add(new TextNoteInfo(cell.Value, PenColor.PC_Black, Common.MMtoIntch(m_FontHeight), center, width, height));
            }
        }
    }
}
