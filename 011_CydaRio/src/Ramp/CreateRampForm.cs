/*
 * Runs the ramp-creation dialog: it takes a list of SegmentData from the caller, lets the user
 * change elevations, widths, direction and segmentation, and hands the edited list back through
 * SegmentDataList. m_SegmentDataList is the state every handler shares; each handler changes it
 * and then rebuilds the grid with CalculateListView, which also colours rows so that runs
 * SegmentData.CanBeMerged accepts share a colour. The text boxes and level combos make whole-ramp
 * changes, while grid cell edits change one segment and its neighbour. Two Previewer panels
 * receive their curves through a window message answered in DefWndProc, and splits and merges post
 * WM_SEGMENTLIST_UPDATE so the grid rebuild is deferred. m_Initialized stays false until the
 * controls are filled, so the change events raised while filling them do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using CydaRio.Ramp.Utils;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Assist;
using Color = System.Drawing.Color;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 创建坡道表单类
    /// </summary>
    public partial class CreateRampForm : Form
    {
        /// <summary>
        /// Selects the check that ValidatingInt and ValidatingDouble apply after parsing. Only
        /// ValidatingDouble handles WidthValue and LevelValue; ValidatingInt returns false for
        /// them.
        /// </summary>
        private enum ValidatingType : int
        {
            None = 0,
            GreaterThanZero = 1,
            GreaterThanAndEqualZero = 2,
            WidthValue = 3,
            LevelValue = 4,
        }

        #region Private 变量
        /// <summary>
        /// Needed by DefWndProc, which passes its application object to DrawingKit when building
        /// preview curves.
        /// </summary>
        private Autodesk.Revit.UI.ExternalCommandData m_Revit = null;
        /// <summary>
        /// Shown in cmbBoardStyle in the same order, so BoradStyleIndex is also an index into this
        /// list.
        /// </summary>
        private List<string> m_BoardStyles = new List<string>();
        /// <summary>
        /// Paired by index with m_LevelElevations. Both are reversed together in the constructor so
        /// the pairs stay aligned.
        /// </summary>
        private List<string> m_LevelNames = new List<string>();
        private List<double> m_LevelElevations = new List<double>();

        /// <summary>
        /// The caller's own list object, not a copy. Splits, merges, reversal and every edit change
        /// it in place, and SegmentDataList hands the same object back.
        /// </summary>
        private List<SegmentData> m_SegmentDataList = new List<SegmentData>();  //编辑轮廓时使用的列表

        /// <summary>
        /// In millimetres, the same unit as SegmentData elevations, since InitializeInfo divides by
        /// 1000 to show metres. In the shown code these four fields are only read while the
        /// controls are first filled.
        /// </summary>
        private double m_TopElevation = 0.0;                  //面板效果面板窗口中使用的标高
        private double m_BottomElevation = 0.0;               //面板效果面板窗口中使用的标高
        private double m_LeftWidth = 0.0;
        private double m_RightWidth = 0.0;

        /// <summary>
        /// Filling the controls raises TextChanged and SelectedIndexChanged. Every handler returns
        /// early while this is false, so those events do not rewrite the segments.
        /// </summary>
        private bool m_Initialized = false;            //相关变量是否已经初始化
        private bool m_Reversed = false;

        /// <summary>
        /// Both panels are created with an id (1 and 2), and DefWndProc fills the panel that
        /// matches the WParam of the USER + 101 message.
        /// </summary>
        private Previewer m_MainPreviewer = null;      //绘图窗口
        private Previewer m_SecotionPreviewer = null;  //面板效果窗口
        #endregion

        #region Constructed Functions
        /// <summary>
        /// The segment list must hold at least one segment, because GetTopBottomElevation and
        /// GetLeftRightWidth index its first element.
        /// </summary>
        public CreateRampForm(Autodesk.Revit.UI.ExternalCommandData cmdData, List<string> boardStyles,
            List<string> levelNames, List<double> levelElevations, List<SegmentData> segmentDataList)
        {
            m_Initialized = false;

            m_Revit = cmdData;
            InitializeComponent();

            m_BoardStyles = boardStyles;
            // List.Reverse works in place, so the caller's lists are reversed as well.
            m_LevelNames = levelNames; m_LevelNames.Reverse();
            m_LevelElevations = levelElevations; m_LevelElevations.Reverse();
            m_SegmentDataList = segmentDataList;

            // Must run before InitializeInfo, which shows these values and uses them to choose the
            // matching levels.
            GetTopBottomElevation(ref m_TopElevation, ref m_BottomElevation);
            GetLeftRightWidth(ref m_LeftWidth, ref m_RightWidth);

            //根据传入的信息初始化窗口信息
            InitializeInfo();

            //完成初始化
            m_Initialized = true;

            //窗体显示相关内容
            m_MainPreviewer = new Previewer(this, 7, 8, 400, 170, 1);
            // The form forwards its own wheel events to both panels, so a single scroll reaches
            // each previewer.
            MouseWheel += m_MainPreviewer.MouseWheel;
            m_SecotionPreviewer = new Previewer(this, 7, 180, 400, 100, 2);
            MouseWheel += m_SecotionPreviewer.MouseWheel;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Returns -1 when nothing is selected, which happens when the style list was empty.
        /// </summary>
        public int BoradStyleIndex { get { return cmbBoardStyle.SelectedIndex; } }
        public List<SegmentData> SegmentDataList { get { return m_SegmentDataList; } }
        /// <summary>
        /// m_Reversed keeps its initial false in the shown code; btnNagtive_Click reverses the
        /// segments without changing it.
        /// </summary>
        public bool IsReversed { get { return m_Reversed; } }

        /// <summary>
        /// ComboBox.FindString returns the first item that begins with the given text. When nothing
        /// matches, the current selection is kept.
        /// </summary>
        public void SetFloorType(string floorTypeName)
        {
            int targetIndex = cmbBoardStyle.FindString(floorTypeName);
            if (targetIndex != -1)
            {
                cmbBoardStyle.SelectedIndex = targetIndex;
            }
        }
        #endregion


        #region Private Functions
        /// <summary>
        /// Collects both end elevations of every segment and sorts them, so the lowest and highest
        /// values come out whatever the segment order. For segments 0→1000 and 1000→3000 the result
        /// is bottom 0 and top 3000.
        /// </summary>
        private void GetTopBottomElevation(ref double topElevation, ref double bottomElevation)
        {
            //需要对高度进行排序
            List<double> elevationList = new List<double>();
            foreach (SegmentData data in m_SegmentDataList)
            {
                elevationList.Add(data.StartElevation);
                elevationList.Add(data.EndElevation);
            }
            elevationList.Sort();

            //取最小值和最大值
            bottomElevation = elevationList[0];
            topElevation = elevationList[elevationList.Count - 1];
        }
        /// <summary>
        /// Only the first segment is read. The width boxes show its widths even if later segments
        /// differ.
        /// </summary>
        private void GetLeftRightWidth(ref double leftWidth, ref double rightWidth)
        {
            leftWidth = m_SegmentDataList[0].LeftWidth;
            rightWidth = m_SegmentDataList[0].RightWidth;
        }
        /// <summary>
        /// The board-style and level combos are filled before any selection is made, so the
        /// selected index is always valid.
        /// </summary>
        private void InitializeInfo()
        {
            //窗体显示板子类型
            foreach (string styleName in m_BoardStyles)
            {
                cmbBoardStyle.Items.Add(styleName);
            }
            if (m_BoardStyles.Count > 0)
            {
                cmbBoardStyle.SelectedIndex = 0;
            }

            //窗体显示标高列表
            foreach (string topElevationString in m_LevelNames)
            {
                cmbTopLevel.Items.Add(topElevationString);
                cmbBottomLevel.Items.Add(topElevationString);
            }
            if (m_LevelNames.Count > 0)
            {
                // Chooses the level whose stored elevation is closest to the ramp's top or bottom.
                // This runs only when at least one level exists, so an empty combo never gets an
                // index assigned.
                cmbTopLevel.SelectedIndex = FindLevelByElevation(m_TopElevation);
                cmbBottomLevel.SelectedIndex = FindLevelByElevation(m_BottomElevation);
            }

            //窗体显示左右边宽度，高程
            tbTopElevation.Text = (m_TopElevation / 1000.0).ToString("f3");
            // Elevations are kept in millimetres but shown in metres with three decimals, so 3000
            // becomes "3.000".
            tbBottomElevation.Text = (m_BottomElevation / 1000.0).ToString("f3");
            tbLeftWidth.Text = m_LeftWidth.ToString();
            tbRightWidth.Text = m_RightWidth.ToString();

            //编辑方向，默认为从下到上
            rdbBottomToTop.Checked = true;
            rdbTopToBottom.Checked = false;

            //轮廓信息
            CalculateListView();
        }

        /// <summary>
        /// Rebuilds every row from m_SegmentDataList. Cells are added in the order of the
        /// designer's columns, so cell index and column index match: 1 and 2 are elevations, 3 and
        /// 4 are widths, and 10 is the segment count.
        /// </summary>
        private void CalculateListView()
        {
            dgvSegmentSInfo.Rows.Clear();

            // Row i always shows segment i. Handlers that read CurrentCell.RowIndex depend on this
            // to index m_SegmentDataList.
            for (int i = 0; i < m_SegmentDataList.Count; ++i)
            {
                DataGridViewRow row = new DataGridViewRow();
                //“序号”列
                AddTextCellToRow((i + 1).ToString(), ref row);
                //“1”-“2”列
                SegmentData data = m_SegmentDataList[i];
                // Length comes back in feet; it is converted to millimetres for display and for
                // the slope calculation.
                double length = data.Length();
                double startElevation = data.StartElevation;
                string strStartElevation = (startElevation / 1000.0).ToString("f3");
                AddTextCellToRow(strStartElevation, ref row);
                double endElevation = data.EndElevation;
                string strEndElevation = (endElevation / 1000.0).ToString("f3");
                AddTextCellToRow(strEndElevation, ref row);
                //“3”-“4”列
                double leftWidth = data.LeftWidth;
                string strLeftWidth = leftWidth.ToString("f0");
                AddTextCellToRow(strLeftWidth, ref row);
                double rightWidth = data.RightWidth;
                string strRightWidth = rightWidth.ToString("f0");
                AddTextCellToRow(strRightWidth, ref row);
                //“5”-“6”列
                double feetProjectiveLength = length;
                double mmProjectiveLength = AssistFunc.feetToMM(feetProjectiveLength);
                string strProjectiveLength = mmProjectiveLength.ToString("f0");
                AddTextCellToRow(strProjectiveLength, ref row);
                //“7”-“8”列
                double heightDif = Math.Abs(data.EndElevation - data.StartElevation);
                // The angle is in degrees from the arctangent of rise over length, both in mm. A
                // zero-length segment gives 90 degrees, or NaN when the rise is also zero.
                double tan = Math.Atan(heightDif / mmProjectiveLength);
                // Example: a rise of 3000 mm over 20000 mm gives atan(0.15) ≈ 0.1489 rad, shown as
                // "8.53".
                double degree = tan * 180.0 / Math.PI;
                string strGradient = degree.ToString("f2");
                AddTextCellToRow(strGradient, ref row);
                string strLineType = "直线";
                string strRadius = "--";
                string strAngle = "--";
                // A rebuilt row always shows a count of 1. A split only takes effect when Enter is
                // pressed in that column, and the new pieces then get rows of their own.
                string strCount = "1";
                double radius = 0.0;
                // Radius fills in the radius and returns true only for an arc; otherwise the "--"
                // placeholders stay.
                if (data.Radius(ref radius))
                {
                    strLineType = "弧线";
                    double mmRadius = AssistFunc.feetToMM(radius);
                    strRadius = mmRadius.ToString("f0");
                    // Arc angle in radians is arc length divided by radius, both in feet. Example:
                    // length 10 and radius 20 give 0.5 rad, shown as "28.65".
                    double angleToTolerance = length / radius;
                    double angle = angleToTolerance * 180.0 / Math.PI;
                    strAngle = angle.ToString("f2");
                }
                AddTextCellToRow(strLineType, ref row);
                AddTextCellToRow(strRadius, ref row);
                AddTextCellToRow(strAngle, ref row);
                AddTextCellToRow(strCount, ref row);

                dgvSegmentSInfo.Rows.Add(row);
            }

            // Colours must be reapplied after every rebuild because Rows.Clear discards the old
            // row styles.
            UpdateRowsBackColor();
        }

        /// <summary>
        /// Switches the colour between Gainsboro and White only where two neighbouring segments
        /// cannot be merged, so each run of mergeable segments shares one colour. Example: A and B
        /// mergeable, C not: A and B Gainsboro, C White.
        /// </summary>
        private void UpdateRowsBackColor()
        {
            if (dgvSegmentSInfo == null) { return; }
            if (dgvSegmentSInfo.Rows.Count < 1) { return; }

            Color rowColor = Color.Gainsboro;
            // Walks m_SegmentDataList but colours grid rows by the same index, so it expects one
            // row per segment as CalculateListView builds them.
            for (int i = 0; i < m_SegmentDataList.Count; ++i)
            {
                if (i > 0)
                {
                    if (!SegmentData.CanBeMerged(m_SegmentDataList[i - 1], m_SegmentDataList[i]))
                    {
                        if (rowColor == Color.White)
                        {
                            rowColor = Color.Gainsboro;
                        }
                        else
                        {
                            rowColor = Color.White;
                        }
                    }
                }
                dgvSegmentSInfo.Rows[i].DefaultCellStyle.BackColor = rowColor;
            }
        }

        //增加单元格
        private void AddTextCellToRow(string value, ref DataGridViewRow row)
        {
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = value;
            row.Cells.Add(cell);
        }

        //通过高度查找索引
        private string GetElevationByLevelIndex(int index)
        {
            // Returns the stored level value as text with three decimals. The combo handlers place
            // it in an elevation text box, which is read as metres.
            return m_LevelElevations[index].ToString("f3");
        }
        /// <summary>
        /// Linear search for the level closest to the given value. It returns 0 when the list is
        /// empty or no difference passes the comparison.
        /// </summary>
        private int FindLevelByElevation(double elevation)
        {
            double minValue = double.MaxValue;
            int targetIndex = 0;
            for (int i = 0; i < m_LevelElevations.Count; ++i)
            {
                double nowElevation = m_LevelElevations[i];
                double absValue = Math.Abs(elevation - nowElevation);

                if (Geometry.LessThan(absValue, minValue))
                {
                    minValue = absValue;
                    targetIndex = i;
                }
            }

            return targetIndex;
        }
        #endregion

        /// <summary>
        /// Whole-ramp elevation change: validates the new top value, then spreads elevations over
        /// all segments through CalculateElevation.
        /// </summary>
        private void tbTopElevation_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            //排查是否是符合的文本
            string strTopElevation = tbTopElevation.Text;
            double dTopElevation = 0.0;
            // A value outside ±1000 m shows a message inside ValidatingDouble. Setting Text to the
            // default raises this handler again, and that inner call also runs CalculateElevation.
            if (!ValidatingDouble(strTopElevation, ValidatingType.LevelValue, ref dTopElevation))
            {
                tbTopElevation.Text = "4.000";
                dTopElevation = 4.0;
            }

            CalculateElevation();
        }
        /// <summary>
        /// Same as the top handler, but an invalid bottom value falls back to "0.000".
        /// </summary>
        private void tbBottomElevation_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            //排查是否是符合的文本
            string strBottomElevation = tbBottomElevation.Text;
            double dBottomElevation = 0.0;
            if (!ValidatingDouble(strBottomElevation, ValidatingType.LevelValue, ref dBottomElevation))
            {
                tbBottomElevation.Text = "0.000";
                dBottomElevation = 0.0;
            }

            CalculateElevation();
        }
        /// <summary>
        /// Setting the text box raises tbBottomElevation_TextChanged, which recomputes elevations
        /// before the list is rebuilt here a second time.
        /// </summary>
        private void cmbBottomLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            int levelIndex = cmbBottomLevel.SelectedIndex;
            tbBottomElevation.Text = GetElevationByLevelIndex(levelIndex);
            CalculateListView();
        }
        private void cmbTopLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            int levelIndex = cmbTopLevel.SelectedIndex;
            tbTopElevation.Text = GetElevationByLevelIndex(levelIndex);
            CalculateListView();
        }
        /// <summary>
        /// No segment data changes here; the handler only refreshes the grid.
        /// </summary>
        private void rbBottomToTop_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            CalculateListView();
        }
        /// <summary>
        /// Applies one left width to every segment. Invalid input, including anything outside
        /// 1–5000 mm, resets the box to 1000, and that reset raises this handler again with the
        /// default.
        /// </summary>
        private void tbLeftWidth_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            //排查是否是符合的文本
            string strLeftWidth = tbLeftWidth.Text;
            double dLeftWidth = 0.0;
            if (!ValidatingDouble(strLeftWidth, ValidatingType.WidthValue, ref dLeftWidth))
            {
                TextBox textBox = sender as TextBox;
                textBox.Text = "1000";
                dLeftWidth = 1000.0;
            }

            // The grid can give segments their own widths, but a change here overwrites all of
            // them.
            foreach (SegmentData data in m_SegmentDataList)
            {
                data.LeftWidth = dLeftWidth;
            }
            CalculateListView();
            // Refresh repaints the form so the previewers redraw from the updated segments.
            Refresh();
        }
        /// <summary>
        /// Mirror of the left-width handler for the right side, with the same 1000 default and
        /// 1–5000 mm range.
        /// </summary>
        private void tbRightWidth_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initialized) { return; }

            //排查是否是符合的文本
            string strRightWidth = tbRightWidth.Text;
            double dRightWidth = 0.0;
            if (!ValidatingDouble(strRightWidth, ValidatingType.WidthValue, ref dRightWidth))
            {
                TextBox textBox = sender as TextBox;
                textBox.Text = "1000";
                dRightWidth = 1000.0;
            }

            foreach (SegmentData data in m_SegmentDataList)
            {
                data.RightWidth = dRightWidth;
            }
            CalculateListView();
            Refresh();
        }

        //反向编辑
        private void btnNagtive_Click(object sender, EventArgs e)
        {
            // Reverses the ramp's direction of travel while keeping the same lowest and highest
            // elevations.
            double topElevation = 0.0;
            double bottomElevation = 0.0;
            GetTopBottomElevation(ref topElevation, ref bottomElevation);
            // Elevations are reflected about this midpoint. With bottom 0 and top 3000 the
            // midpoint is 1500, and each value v becomes 3000 − v.
            double midElevation = bottomElevation + (topElevation - bottomElevation) / 2.0;

            //镜像编辑线形
            XYZ point;
            double elevation, width;
            foreach (SegmentData data in m_SegmentDataList)
            {
                point = data.StartPoint;
                data.StartPoint = data.EndPoint;
                data.EndPoint = point;
                // After start and end are swapped, negating Bulge keeps each arc on the same side
                // of its chord.
                data.Bulge = -data.Bulge;
                // Start and end are reflected and swapped together. Example: segments A 0→1000 and
                // B 1000→3000 become A 2000→3000 and B 0→2000, and after the list is reversed, B
                // then A still rises from 0 to 3000.
                elevation = midElevation * 2.0 - data.StartElevation;
                data.StartElevation = midElevation * 2.0 - data.EndElevation;
                data.EndElevation = elevation;
                width = data.LeftWidth;
                data.LeftWidth = data.RightWidth;
                data.RightWidth = width;
            }
            // Reversing the list makes the first segment the one at the new start point, so row
            // numbers follow the new direction.
            m_SegmentDataList.Reverse();

            CalculateListView();
            Refresh();
        }



        #region 数据合理性确认

        /// <summary>
        /// Cancelling keeps focus in the box until its text parses as a number. The range check
        /// happens separately in the TextChanged handler.
        /// </summary>
        private void tbTopElevation_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Convert.ToDouble(tbTopElevation.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Please input a integer.");
                e.Cancel = true;
            }
        }
        private void tbBottomElevation_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Convert.ToDouble(tbBottomElevation.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Please input a integer.");
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Reads both elevation boxes in metres, converts them to millimetres and spreads the
        /// height change over the segments in proportion to their plan lengths. Example: bottom 0
        /// m, top 3 m and lengths 10 and 20 give 0→1000 and 1000→3000.
        /// </summary>
        private void CalculateElevation()
        {
            double bottomElevation = Convert.ToDouble(tbBottomElevation.Text) * 1000.0;
            double topElevation = Convert.ToDouble(tbTopElevation.Text) * 1000.0;

            //计算坡度
            double totalLength = 0;             //总共的累计长度，用于进行百分比的分配
            // If the total length is 0, the divisions below produce NaN or infinity.
            foreach (SegmentData data in m_SegmentDataList)
            {
                totalLength += data.Length();
            }
            double currentAccmulateLen = 0.0;   //当前累计的长度
            foreach (SegmentData data in m_SegmentDataList)
            {
                // The start elevation is the bottom plus the share of the total rise covered by
                // the length already passed, so each segment starts where the previous one ended.
                double newStartElevation = bottomElevation + currentAccmulateLen / totalLength * (topElevation - bottomElevation);
                double segmentLength = data.Length();
                double newEndElevation = newStartElevation + segmentLength / totalLength * (topElevation - bottomElevation);
                data.StartElevation = newStartElevation;
                data.EndElevation = newEndElevation;

                currentAccmulateLen += segmentLength;
            }

            //整体重绘制
            CalculateListView();
            Refresh();
        }
        private void tbLeftWidth_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Convert.ToDouble(tbLeftWidth.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Please input a integer.");
                e.Cancel = true;
            }
        }
        private void tbRightWidth_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                Convert.ToDouble(tbRightWidth.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Please input a integer.");
                e.Cancel = true;
            }
        }
        #endregion

        #region CellEditor
        /// <summary>
        /// The grid reuses one editing TextBox across cells. Removing the handler before adding it
        /// keeps it attached once, however often editing starts. Only the editable elevation, width
        /// and count columns get the live check.
        /// </summary>
        private void dgvSegmentSInfo_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            int curColumnIndex = dgvSegmentSInfo.CurrentCell.ColumnIndex;
            if (curColumnIndex == 1
                || curColumnIndex == 2
                || curColumnIndex == 3
                || curColumnIndex == 4
                || curColumnIndex == 10)
            {
                TextBox textBox = e.Control as TextBox;
                if (textBox != null)
                {
                    textBox.TextChanged -= new EventHandler(DGVTextBoxTextChanged);
                    textBox.TextChanged += new EventHandler(DGVTextBoxTextChanged);
                }
            }
        }
        #endregion

        // 获取Previe窗体的结果
        public const int USER = 0x0400;
        /// <summary>
        /// Posting this message to the form's own handle defers CalculateListView until the message
        /// loop reaches it, after the click or key handler that changed the list has returned.
        /// </summary>
        public const int WM_SEGMENTLIST_UPDATE = USER + 102;
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessageA")]
        private static extern bool PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Answers the form's custom messages here; any other message goes to the base
        /// implementation.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Both cases build fresh curve and text lists from the current segments and assign
                // them to the matching previewer. A WParam other than 1 or 2 is ignored.
                case USER + 101:
                    {
                        // WParam 1 is the id of m_MainPreviewer, which shows the plan profile.
                        if (m.WParam.ToInt32() == 1)
                        {
                            List<CurveInfo> curves = new List<CurveInfo>();
                            List<TextNoteInfo> texts = new List<TextNoteInfo>();
                            DrawingKit.CreateProfileCurves(m_SegmentDataList, m_Revit.Application.Application, ref curves, ref texts);
                            m_MainPreviewer.Curves = curves;
                            m_MainPreviewer.TextNotes = texts;
                            return;
                        }
                        if (m.WParam.ToInt32() == 2)
                        {
                            List<CurveInfo> curves = new List<CurveInfo>();
                            List<TextNoteInfo> texts = new List<TextNoteInfo>();
                            DrawingKit.CreateSecotionCurves(m_SegmentDataList, m_Revit.Application.Application, ref curves, ref texts);
                            m_SecotionPreviewer.Curves = curves;
                            m_SecotionPreviewer.TextNotes = texts;
                            return;
                        }
                        break;
                    }
                // This message is not passed to the base implementation after the grid is rebuilt.
                case WM_SEGMENTLIST_UPDATE:
                    {
                        CalculateListView();
                        break;
                    }
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Returns true and writes nValue only when the text parses as an integer and passes the
        /// check. Any parse failure, such as empty text, overflow or a decimal, returns false and
        /// leaves nValue unchanged.
        /// </summary>
        private bool ValidatingInt(string strValue, ValidatingType validatingType, ref int nValue)
        {
            int temp = 0;
            try
            {
                temp = Convert.ToInt32(strValue);
            }
            catch (System.Exception)
            {
                return false;
            }

            // The WidthValue and LevelValue types match none of these branches, so they always
            // fail here.
            if (validatingType == ValidatingType.GreaterThanZero && temp > 0)
            {
                nValue = temp;
                return true;
            }
            else if (validatingType == ValidatingType.GreaterThanAndEqualZero && temp >= 0)
            {
                nValue = temp;
                return true;
            }
            else if (validatingType == ValidatingType.None)
            {
                nValue = temp;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Parses the text and applies the range for the given type. On success it writes dValue
        /// and returns true; on failure dValue keeps its previous value.
        /// </summary>
        private bool ValidatingDouble(string strValue, ValidatingType validatingType, ref double dValue)
        {
            double temp = 0.0;
            try
            {
                temp = Convert.ToDouble(strValue);
            }
            catch (System.Exception)
            {
                return false;
            }

            if (validatingType == ValidatingType.GreaterThanZero
                && Geometry.GreaterThan(temp, 0.0))
            {
                dValue = temp;
                return true;
            }
            else if (validatingType == ValidatingType.GreaterThanAndEqualZero
                && Geometry.Greaterthan_Or_Equal(temp, 0.0))
            {
                dValue = temp;
                return true;
            }
            else if (validatingType == ValidatingType.None)
            {
                dValue = temp;
                return true;
            }
            else if (validatingType == ValidatingType.WidthValue)
            {
                // Widths are in millimetres and must be between 1 and 5000 inclusive. Out-of-range
                // values show a message before returning false.
                if (Geometry.Greaterthan_Or_Equal(temp, 1.0) && Geometry.Lessthan_Or_Equal(temp, 5000.0))
                {
                    dValue = temp;
                    return true;
                }
                else
                {
                    MessageBox.Show("宽度数值范围：1～5000mm");
                }
            }
            else if (validatingType == ValidatingType.LevelValue)
            {
                // Elevations typed in metres must lie within ±1000. Example: "-12.5" passes,
                // "1500" shows the message.
                if (Geometry.Lessthan_Or_Equal(Math.Abs(temp), 1000.0))
                {
                    dValue = temp;
                    return true;
                }
                else
                {
                    MessageBox.Show("标高数值范围：-1000～1000m");
                }
            }

            return false;
        }

        /// <summary>
        /// Enter in the count column splits the current segment into count equal pieces. A count of
        /// 1, or any other column, changes nothing except a repaint.
        /// </summary>
        private void dgvSegmentSInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int curRowIndex = dgvSegmentSInfo.CurrentCell.RowIndex;
                string value = dgvSegmentSInfo.CurrentCell.EditedFormattedValue.ToString();
                int count = 0;
                if (dgvSegmentSInfo.CurrentCell.ColumnIndex == 10
                    && ValidatingInt(value, ValidatingType.GreaterThanZero, ref count))
                {
                    if (count == 1)
                    {
                        return;
                    }

                    List<SegmentData> segmentList = new List<SegmentData>();
                    // The pieces replace the original segment at the same index, so rows after it
                    // move down by count − 1.
                    SegmentData.AverageSegmentData(m_SegmentDataList[curRowIndex], count, ref segmentList);
                    m_SegmentDataList.RemoveAt(curRowIndex);
                    m_SegmentDataList.InsertRange(curRowIndex, segmentList);
                    // Rebuilding the rows here, while the grid is handling the key, is avoided by
                    // posting the update so it runs later.
                    PostMessage(Handle, WM_SEGMENTLIST_UPDATE, new IntPtr(), new IntPtr());
                }
                Refresh();
            }
        }
        /// <summary>
        /// Runs on every keystroke in an edited cell. Valid text is written straight into the
        /// segment, and invalid text is replaced with the stored value, which raises this handler
        /// again with text that passes.
        /// </summary>
        private void DGVTextBoxTextChanged(object sender, EventArgs e)
        {
            int curRowIndex = dgvSegmentSInfo.CurrentCell.RowIndex;
            string value = (sender as TextBox).Text;
            int count = 0;
            double elevation = 0.0;
            switch (dgvSegmentSInfo.CurrentCell.ColumnIndex)
            {
                case 1:
                    if (ValidatingDouble(value, ValidatingType.LevelValue, ref elevation))
                    {
                        m_SegmentDataList[curRowIndex].StartElevation = elevation * 1000.0;
                        // The edited start also becomes the previous segment's end, so
                        // neighbouring segments stay joined. The first segment has no predecessor
                        // to update.
                        if (curRowIndex > 0)
                        {
                            m_SegmentDataList[curRowIndex - 1].EndElevation = elevation * 1000.0;
                            // Values are converted ×1000 to millimetres in the data but kept in
                            // metres in the neighbouring cell.
                            dgvSegmentSInfo.Rows[curRowIndex - 1].Cells[2].Value = elevation;
                            UpdateRowsBackColor();
                        }
                    }
                    else
                    {
                        (sender as TextBox).Text = (m_SegmentDataList[curRowIndex].StartElevation / 1000.0).ToString("f3");
                    }
                    break;
                case 2:
                    if (ValidatingDouble(value, ValidatingType.LevelValue, ref elevation))
                    {
                        m_SegmentDataList[curRowIndex].EndElevation = elevation * 1000.0;
                        // The same joining rule applies forward: the next segment's start follows
                        // this segment's end. The last row has no successor.
                        if (curRowIndex < m_SegmentDataList.Count - 1)
                        {
                            m_SegmentDataList[curRowIndex + 1].StartElevation = elevation * 1000.0;
                            dgvSegmentSInfo.Rows[curRowIndex + 1].Cells[1].Value = elevation;
                            UpdateRowsBackColor();
                        }
                    }
                    else
                    {
                        (sender as TextBox).Text = (m_SegmentDataList[curRowIndex].EndElevation / 1000.0).ToString("f3");
                    }
                    break;
                case 3:
                    // The width is checked in millimetres, 1–5000, and changes only this segment.
                    // Rows are recoloured because different widths can stop neighbours from being
                    // mergeable.
                    if (ValidatingDouble(value, ValidatingType.WidthValue, ref elevation))
                    {
                        m_SegmentDataList[curRowIndex].LeftWidth = elevation;
                        UpdateRowsBackColor();
                    }
                    else
                    {
                        (sender as TextBox).Text = m_SegmentDataList[curRowIndex].LeftWidth.ToString("f0");
                    }
                    break;
                case 4:
                    if (ValidatingDouble(value, ValidatingType.WidthValue, ref elevation))
                    {
                        m_SegmentDataList[curRowIndex].RightWidth = elevation;
                        UpdateRowsBackColor();
                    }
                    else
                    {
                        (sender as TextBox).Text = m_SegmentDataList[curRowIndex].RightWidth.ToString("f0");
                    }
                    break;
                case 10:
                    // Only checks the count. The split itself waits for Enter in
                    // dgvSegmentSInfo_KeyPress.
                    if (!ValidatingInt(value, ValidatingType.GreaterThanZero, ref count))
                    {
                        (sender as TextBox).Text = "1";
                    }
                    break;
                default:
                    return;
            }
            Refresh();
        }
        /// <summary>
        /// Merges the selected rows into one segment. Fewer than two selected rows, or any pair
        /// MergeSegmentData rejects, leaves the list unchanged.
        /// </summary>
        private void btnMerge_Click(object sender, EventArgs e)
        {
            List<int> rowIndexList = SelectRowIndexList();
            if (rowIndexList.Count < 2) { return; }

            SegmentData newSegmentData = null;
            for (int i = 0; i < rowIndexList.Count; ++i)
            {
                if (i != 0)
                {
                    int prevIndex = rowIndexList[i - 1];
                    int nowIndex = rowIndexList[i];
                    SegmentData prevData = m_SegmentDataList[prevIndex];
                    if (newSegmentData != null) { prevData = newSegmentData; }
                    // Merges build up in a chain: from the second pair on, the result so far is
                    // merged with the next row. Example: rows 2, 3 and 4 give merge(2,3) = N, then
                    // merge(N,4).
                    if (!SegmentData.MergeSegmentData(prevData, m_SegmentDataList[nowIndex], ref newSegmentData))
                    { return; }
                }
            }

            // Removing from the highest index down keeps the lower indexes valid while earlier
            // rows are removed.
            for (int i = rowIndexList.Count - 1; i >= 0; --i)
            {
                m_SegmentDataList.RemoveAt(rowIndexList[i]);
            }
            // The merged segment takes the place of the first selected row.
            m_SegmentDataList.Insert(rowIndexList[0], newSegmentData);
            PostMessage(Handle, WM_SEGMENTLIST_UPDATE, new IntPtr(), new IntPtr());
            Refresh();
        }
        /// <summary>
        /// Clicking the number column switches to whole-row selection for merging, and any other
        /// column switches to cell selection for editing. Merge is enabled only when two or more
        /// rows are selected and every pair of neighbours in sorted order passes CanBeMerged.
        /// </summary>
        private void dgvSegmentSInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int curColumnIndex = dgvSegmentSInfo.CurrentCell.ColumnIndex;
            if (curColumnIndex == 0)
            {
                dgvSegmentSInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                List<int> rowIndexList = SelectRowIndexList();
                if (rowIndexList.Count < 2) { btnMerge.Enabled = false; Refresh(); return; }

                for (int i = 0; i < rowIndexList.Count; ++i)
                {
                    if (i != 0)
                    {
                        int prevIndex = rowIndexList[i - 1];
                        int nowIndex = rowIndexList[i];
                        if (!SegmentData.CanBeMerged(m_SegmentDataList[prevIndex], m_SegmentDataList[nowIndex]))
                        { btnMerge.Enabled = false; Refresh(); return; }
                    }
                }
                btnMerge.Enabled = true;
                Refresh();
            }
            else
            {
                dgvSegmentSInfo.SelectionMode = DataGridViewSelectionMode.CellSelect;
                btnMerge.Enabled = false;
                Refresh();
            }
        }
        /// <summary>
        /// SelectedRows follows the order in which rows were selected, not their position, so the
        /// indexes are sorted ascending before pairs are compared or removed.
        /// </summary>
        private List<int> SelectRowIndexList()
        {
            DataGridViewSelectedRowCollection rows = dgvSegmentSInfo.SelectedRows;
            List<int> rowIndexList = new List<int>();
            for (int i = 0; i < rows.Count; ++i)
            {
                rowIndexList.Add(rows[i].Index);
            }
            rowIndexList.Sort();

            return rowIndexList;
        }
        /// <summary>
        /// Repeats the merge-eligibility check after a drag or multi-row selection, but only in
        /// whole-row mode, which a click in the number column turns on.
        /// </summary>
        private void dgvSegmentSInfo_MouseUp(object sender, MouseEventArgs e)
        {
            if (dgvSegmentSInfo.SelectionMode != DataGridViewSelectionMode.FullRowSelect)
            {
                return;
            }

            List<int> rowIndexList = SelectRowIndexList();
            if (rowIndexList.Count < 2) 
            { 
                btnMerge.Enabled = false; 
                Refresh(); 
                return; 
            }

            for (int i = 0; i < rowIndexList.Count; ++i)
            {
                if (i != 0)
                {
                    int prevIndex = rowIndexList[i - 1];
                    int nowIndex = rowIndexList[i];
                    if (!SegmentData.CanBeMerged(m_SegmentDataList[prevIndex], m_SegmentDataList[nowIndex]))
                    { 
                        btnMerge.Enabled = false; 
                        Refresh(); 
                        return; 
                    }
                }
            }
            btnMerge.Enabled = true;
            Refresh();
        }
    }
}
