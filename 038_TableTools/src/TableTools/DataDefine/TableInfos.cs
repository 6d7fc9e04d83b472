/*
 * Bundles what is needed to lay out a table: the header, the body rows, the Revit text type used
 * for lettering, the margins and whether cell sizes are automatic. The column helpers all go
 * through the header's effective row. The names, parameter keys and widths they return therefore
 * share one order and index the body columns.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 表格信息：表头、表体、文字类型、边距与单元格尺寸方式
    /// </summary>
    public class TableInfos
    {
        #region 变量

        private TableHead m_Head = new TableHead();
        /// <summary>
        /// The body stays null until a caller assigns it; the door and window form fills it only
        /// when it closes with OK.
        /// </summary>
        private TableBody m_Body = null;
        private TextNoteType m_FontSetting = null;
        private double m_HMargin = 0;
        private double m_VMargin = 0;
        private bool m_AutoCellsSize = true;

        #endregion

        #region 属性获取

        public TableHead Head
        {
            get { return m_Head; }
            set { m_Head = value; }
        }

        public TableBody Body
        {
            get { return m_Body; }
            set { m_Body = value; }
        }

        public TableHead._Tag_HeadType TableHeadType
        {
            get { return m_Head.HeadType; }
        }

        public TextNoteType FontSetting
        {
            get { return m_FontSetting; }
        }

        public double HMargin
        {
            get { return m_HMargin; }
        }

        public double VMargin
        {
            get { return m_VMargin; }
        }

        public bool AutoCellsSize
        {
            get { return m_AutoCellsSize; }
            set { m_AutoCellsSize = value; }
        }

        #endregion

        #region Method

        public TableInfos()
        {
        }

        public TableInfos(TableHead head, TableBody body, TextNoteType fontSetting, double hMargin, double vMargin, bool autoCellsSize)
        {
            m_Head = head;
            m_Body = body;
            m_FontSetting = fontSetting;
            m_HMargin = hMargin;
            m_VMargin = vMargin;
            m_AutoCellsSize = autoCellsSize;
        }

        public bool IsNull()
        {
            // Empty means there is no header object, or a header without cells. The forms refuse
            // to draw or export in that case.
            return m_Head == null || m_Head.IsNull();
        }

        public void SetFontSetting(TextNoteType fontSetting)
        {
            m_FontSetting = fontSetting;
        }

        /// <summary>
        /// 文字类型名（无文字类型时为空串）
        /// </summary>
        public string FontName()
        {
            return m_FontSetting == null ? "" : m_FontSetting.Name;
        }

        /// <summary>
        /// 文字高度（毫米）
        /// </summary>
        public double FontHeight()
        {
            // TEXT_SIZE holds Revit internal feet and is passed through feetToMM. Without a text
            // type the height is 0, and the width scale below defaults to 1.
            return m_FontSetting == null ? 0 : Assist.AssistFunc.feetToMM(m_FontSetting.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble());
        }

        public double FontWidthScale()
        {
            return m_FontSetting == null ? 1 : m_FontSetting.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
        }

        /// <summary>
        /// 有效行各单元格的文字，即表体各列的列名
        /// </summary>
        public List<string> EffectiveColumnNameList()
        {
            return m_Head.GetEffectiveRow().ConvertAll(cell => cell.Value);
        }

        /// <summary>
        /// 有效行各单元格的关键字，即表体各列取值的参数
        /// </summary>
        public List<TableHeadCellKey> EffectiveColumnParameterList()
        {
            return m_Head.GetEffectiveRow().ConvertAll(cell => cell.Key);
        }

        public List<double> EffectiveColumnWidthList()
        {
            List<double> widths = new List<double>();
            // Each entry is the summed width of the columns that cell spans, in the same order as
            // EffectiveColumnNameList.
            for (int i = 0; i < m_Head.GetEffectiveRow().Count; i++)
            {
                widths.Add(m_Head.GetEffectiveRowItemWidthByIndex(i));
            }
            return widths;
        }

        public void SetEffectiveColumnWidthList(List<double> widths)
        {
            // widths[i] goes to the i-th effective cell, so the list must be no longer than the
            // effective row. A shorter list leaves the later cells unchanged.
            for (int i = 0; i < widths.Count; i++)
            {
                m_Head.SetEffectiveRowItemWidthByIndex(i, widths[i]);
            }
        }

        #endregion
    }
}
