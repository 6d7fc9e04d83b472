/*
 * Collects the parameters for drawing steps in Revit and reports which of five step shapes was
 * picked. Level names and elevations come in from the caller and fill the two level combo boxes,
 * whose selection writes elevations in metres into the top and bottom text boxes. Every change to
 * an elevation or to the step count calls CalculateStepHeight, which refreshes the read-only
 * step-height box. Load restores the last values from a temp file; a non-cancel close checks the
 * elevations and saves them again. After the dialog closes, the caller reads theResultType and the
 * public properties, which pass their millimetre values through mmToFeet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.UI;
using CydaRio.BalAndStepModule.CreateFootstep.Utils;
using Winform = System.Windows.Forms;
using Geometry = CydaRio.Ramp.Utils.Geometry;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    using Assist = global::Assist;

    public partial class CreateFootstepForm : Form
    {
        /// <summary>
        /// Records which shape button closed the dialog.
        /// </summary>
        public enum ResultType
        {
            /// <summary>
            /// Stays RT_None when the form closes without a shape button, for example through
            /// Cancel.
            /// </summary>
            RT_None = 0,
            RT_Rect1,
            RT_Rect2,
            RT_Rect3,
            RT_Bow,
            RT_Freedom,
        }

        /// <summary>
        /// m_Revit
        /// </summary>
        private ExternalCommandData m_Revit = null;
        /// <summary>
        /// m_ResultType
        /// </summary>
        private ResultType m_ResultType = ResultType.RT_None;
        /// <summary>
        /// m_Initialized
        /// </summary>
        private bool m_Initialized = false;
        /// <summary>
        /// m_LevelNames
        /// </summary>
        private List<string> m_LevelNames = new List<string>();
        /// <summary>
        /// m_LevelElevations
        /// </summary>
        private List<double> m_LevelElevations = new List<double>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public CreateFootstepForm(List<string> levelNames, List<double> levelElevations, ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
            // Held false until InitializeInfo finishes, so the combo SelectedIndexChanged handlers
            // return early while items are added and preselected.
            m_Initialized = false;
            InitializeComponent();
            this.m_LevelNames = levelNames;
            // List.Reverse works in place, so the caller's own lists are reversed too. Names and
            // elevations must be reversed together so one index addresses the same level in both
            // lists.
            this.m_LevelNames.Reverse();
            this.m_LevelElevations = levelElevations;
            this.m_LevelElevations.Reverse();
            InitializeInfo();
            m_Initialized = true;

            // 为台阶按钮设置注解
            Winform.ToolTip toolTip1 = new Winform.ToolTip();
            // The shape buttons show only images, so these tooltips are the only text that tells
            // them apart.
            string strTip1 = "创建单边矩形台阶";
            toolTip1.SetToolTip(this.btnRect1, strTip1);

            Winform.ToolTip toolTip2 = new Winform.ToolTip();
            string strTip2 = "创建双边矩形台阶";
            toolTip2.SetToolTip(this.btnRect2, strTip2);

            Winform.ToolTip toolTip3 = new Winform.ToolTip();
            string strTip3 = "创建三边矩形台阶";
            toolTip3.SetToolTip(this.btnRect3, strTip3);

            Winform.ToolTip toolTip4 = new Winform.ToolTip();
            string strTip4 = "创建弓形台阶";
            toolTip4.SetToolTip(this.btnBow, strTip4);

            Winform.ToolTip toolTip5 = new Winform.ToolTip();
            string strTip5 = "创建自由边台阶";
            toolTip5.SetToolTip(this.btnFreedom, strTip5);

            Winform.ToolTip toolTip6 = new Winform.ToolTip();
            string strTip6 = "退出";
            toolTip6.SetToolTip(this.btnCancel, strTip6);
        }

        /// <summary>
        /// InitializeInfo
        /// </summary>
        protected void InitializeInfo()
        {
            // Both combos get the same items in list order, so either combo's SelectedIndex is
            // also an index into m_LevelElevations.
            foreach (string levelName in m_LevelNames)
            {
                cmbTopLevel.Items.Add(levelName);
                cmbBottomLevel.Items.Add(levelName);
            }

            // With one level or none, the combos keep no selection and the elevation boxes are not
            // filled here.
            if (m_LevelNames.Count > 1)
            {
                this.cmbTopLevel.SelectedIndex = 1;
                this.cmbBottomLevel.SelectedIndex = 0;

                // The active view's level elevation is taken through feetToMM and divided by 1000,
                // giving metres to match the stored elevations.
                double currentElevation = this.m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel.Elevation;
                currentElevation = Assist.AssistFunc.feetToMM(currentElevation) / 1000;
                int bottomIndex = 0;
                int topIndex = 0;
                // Finds the first stored elevation that Geometry.IsEqual matches with the view's
                // level, or -1 if none matches.
                int ele_Index = m_LevelElevations.FindIndex(delegate(Double s) { return Geometry.IsEqual(currentElevation, s); });
                // Example: a match at index 2 gives bottom 2 and top 1. A match at index 0 gives
                // top = bottom = 0, and the zero height makes CalculateStepHeight return false.
                // With no match, bottom is 0 and top is the last index.
                if (ele_Index == -1)
                {
                    bottomIndex = 0;
                    topIndex = m_LevelElevations.Count - 1;
                }
                else
                {
                    bottomIndex = ele_Index;
                    if (ele_Index > 0)
                    {
                        topIndex = ele_Index - 1;
                    }
                    else
                    {
                        topIndex = bottomIndex;
                    }
                }


                this.cmbTopLevel.SelectedIndex = topIndex;
                this.cmbBottomLevel.SelectedIndex = bottomIndex;

                // The text is set directly because the SelectedIndexChanged handlers still return
                // early at this point; each assignment also fires TextChanged and so
                // CalculateStepHeight.
                this.tbTopElevation.Text = GetElevationByLevelIndex(topIndex);
                this.tbBottomElevation.Text = GetElevationByLevelIndex(bottomIndex);
            }

            // Registered in code next to the designer's ValueChanged hook, so typed edits in the
            // spin box also recompute the step height.
            this.nudStepCount.TextChanged += new EventHandler(nudStepCount_TextChanged);
        }

        /// <summary>
        /// theResultType
        /// </summary>
        public ResultType theResultType
        {
            // Set by the shape button Click handlers, which run before the button's DialogResult
            // closes the form.
            get { return m_ResultType; }
        }

        /// <summary>
        /// 平台宽度
        /// </summary>
        public bool IsInputPlatformWidth
        {
            // False means the pick-point option is selected instead.
            get { return this.rdbInput.Checked; }
        }

        /// <summary>
        /// 平台宽度
        /// </summary>
        public double PlatformWidth
        {
            get
            {
                string value = this.tbPlatformWidth.Text;
                double mmValue = Assist.AssistFunc.mmToFeet(Convert.ToDouble(value));
                // Adds every step except the last. Example: platform 5000 mm, 10 steps of 300 mm
                // gives 5000 + 9 × 300 = 7700 mm of input, combined after each part goes through
                // mmToFeet.
                mmValue += (StepCount - 1) * StepWidth; //加上除最后一个踏步以外的宽度
                return mmValue;
            }
        }

        /// <summary>
        /// 获得台阶离原点的高度
        /// </summary>
        public double Offset
        {
            get
            {
                // Taken in Revit's internal units, the same ones mmToFeet returns, so the
                // difference is the bottom elevation relative to the active view's level.
                double currentLevelElevation = this.m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel.Elevation;
                string value = this.tbBottomElevation.Text;
                // The box holds metres; × 1000 makes millimetres before the call to mmToFeet.
                // Example: 3.0 m becomes 3000 mm.
                double mmValue = Assist.AssistFunc.mmToFeet(Convert.ToDouble(value) * 1000);
                return mmValue - currentLevelElevation;
            }
        }

        /// <summary>
        /// StepWidth
        /// </summary>
        public double StepWidth
        {
            get
            {
                string value = this.tbStepWidth.Text;
                return Assist.AssistFunc.mmToFeet(Convert.ToDouble(value));
            }
        }

        /// <summary>
        /// StepHeight
        /// </summary>
        public double StepHeight
        {
            get
            {
                string value = this.tbStepHeight.Text;
                // Reads the box that CalculateStepHeight fills with two decimals, so the height is
                // already rounded to 0.01 mm.
                return Assist.AssistFunc.mmToFeet(Convert.ToDouble(value));
            }
        }

        /// <summary>
        /// StepCount
        /// </summary>
        public int StepCount
        {
            get
            {
                // Value is a decimal whose designer Minimum is 1, so StepCount is at least 1 and
                // the division in CalculateStepHeight never divides by zero.
                string value = this.nudStepCount.Value.ToString();

                return Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// 顶部高程输入合法性验证
        /// </summary>
        private void tbTopElevation_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The parse only checks the format; the value is not used. CalculateStepHeight
                // re-reads both boxes. Setting e.Cancel keeps focus in the box until the input is
                // accepted.
                double value = double.Parse(tbTopElevation.Text);
                if (!CalculateStepHeight())
                {
                    Winform.MessageBox.Show("顶部高度入值小于底部高度值，输入无效。");
                    e.Cancel = true;
                }
            }
            catch (FormatException fe)
            {
                Winform.MessageBox.Show("顶标高输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 底部高程输入合法性验证
        /// </summary>
        private void tbBottomElevation_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // As in the top-elevation check, the parsed value only confirms the format before
                // CalculateStepHeight compares both boxes.
                double value = double.Parse(this.tbBottomElevation.Text);
                if (!CalculateStepHeight())
                {
                    Winform.MessageBox.Show("底部高度值大于顶部高度值，输入无效。");
                    e.Cancel = true;
                }
            }
            catch (FormatException fe)
            {
                Winform.MessageBox.Show("底标高输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// tbPlatformWidth_Validating
        /// </summary>
        private void tbPlatformWidth_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double value = double.Parse(tbPlatformWidth.Text);
                // Rejects zero and negative widths as well as non-numeric text.
                if (Geometry.Lessthan_Or_Equal(value, 0))
                {
                    Winform.MessageBox.Show("底部平台宽度输入值无效.");
                    e.Cancel = true;
                    return;
                }
            }
            catch (FormatException fe)
            {
                Winform.MessageBox.Show("底部平台宽度输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// tbStepWidth_Validating
        /// </summary>
        private void tbStepWidth_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double value = double.Parse(tbStepWidth.Text);
                // The same rule as for the platform width: the step width must parse and be
                // greater than zero.
                if (Geometry.Lessthan_Or_Equal(value, 0))
                {
                    Winform.MessageBox.Show("踏步宽度输入值无效.");
                    e.Cancel = true;
                    return;
                }
            }
            catch (FormatException fe)
            {
                Winform.MessageBox.Show("踏步宽度输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// nudStepCount_Validating
        /// </summary>
        private void nudStepCount_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int value = int.Parse(this.nudStepCount.Value.ToString());
                if (value <= 0)
                {
                    Winform.MessageBox.Show("踏步数输入值无效.");
                    e.Cancel = true;
                    return;
                }

                // Called again so the height shown matches the committed count; its result is
                // ignored here.
                CalculateStepHeight();
            }
            catch (FormatException fe)
            {
                Winform.MessageBox.Show("踏步数输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// cmbTopLevel_SelectedIndexChanged
        /// </summary>
        private void cmbTopLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_Initialized)
            {
                return;
            }

            // The index maps straight into m_LevelElevations. Writing Text fires
            // tbTopElevation_TextChanged, which recomputes the step height.
            int index = this.cmbTopLevel.SelectedIndex;
            this.tbTopElevation.Text = GetElevationByLevelIndex(index);
        }

        /// <summary>
        /// cmbBottomLevel_SelectedIndexChanged
        /// </summary>
        private void cmbBottomLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_Initialized)
            {
                return;
            }

            // As for the top level, the new text triggers a step-height refresh through
            // tbBottomElevation_TextChanged.
            int index = this.cmbBottomLevel.SelectedIndex;
            this.tbBottomElevation.Text = GetElevationByLevelIndex(index);
        }

        /// <summary>
        /// btnRect1_Click
        /// </summary>
        private void btnRect1_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so after this handler the form starts closing and
            // FormClosing runs with the shape already recorded.
            m_ResultType = ResultType.RT_Rect1;
        }

        /// <summary>
        /// btnRect2_Click
        /// </summary>
        private void btnRect2_Click(object sender, EventArgs e)
        {
            m_ResultType = ResultType.RT_Rect2;
        }

        /// <summary>
        /// btnRect3_Click
        /// </summary>
        private void btnRect3_Click(object sender, EventArgs e)
        {
            m_ResultType = ResultType.RT_Rect3;
        }

        /// <summary>
        /// btnBow_Click
        /// </summary>
        private void btnBow_Click(object sender, EventArgs e)
        {
            m_ResultType = ResultType.RT_Bow;
        }

        /// <summary>
        /// btnFreedom_Click
        /// </summary>
        private void btnFreedom_Click(object sender, EventArgs e)
        {
            m_ResultType = ResultType.RT_Freedom;
        }

        /// <summary>
        /// rdbInput_CheckedChanged
        /// </summary>
        private void rdbInput_CheckedChanged(object sender, EventArgs e)
        {
            // The typed platform width is editable only while the input option is chosen.
            if (rdbInput.Checked)
            {
                tbPlatformWidth.Enabled = true;
            }
            else
            {
                tbPlatformWidth.Enabled = false;
            }
        }

        #region TextChanged
        /// <summary>
        /// nudStepCount_ValueChanged
        /// </summary>
        private void nudStepCount_ValueChanged(object sender, EventArgs e)
        {
            // All four handlers in this region funnel into CalculateStepHeight, so any change to
            // the elevations or the count refreshes the height box.
            CalculateStepHeight();
        }

        /// <summary>
        /// tbTopElevation_TextChanged
        /// </summary>
        private void tbTopElevation_TextChanged(object sender, EventArgs e)
        {
            CalculateStepHeight();
        }

        /// <summary>
        /// tbBottomElevation_TextChanged
        /// </summary>
        private void tbBottomElevation_TextChanged(object sender, EventArgs e)
        {
            CalculateStepHeight();
        }

        /// <summary>
        /// nudStepCount_TextChanged
        /// </summary>
        private void nudStepCount_TextChanged(object sender, EventArgs e)
        {
            CalculateStepHeight();
        }
        #endregion TextChanged

        /// <summary>
        /// GetElevationByLevelIndex
        /// </summary>
        protected string GetElevationByLevelIndex(int index)
        {
            // Uses the current culture's default number format, and the validators parse it back
            // the same way.
            return m_LevelElevations[index].ToString();
        }

        /// <summary>
        /// 更新台阶高度
        /// </summary>
        private bool CalculateStepHeight()
        {
            // Example: top 3.0 m and bottom 0.0 m with 10 steps give 3000 / 10 = 300 and the text
            // "300.00".
            double topElevation = 0;
            double bottomElevation = 0;
            try
            {
                //因为标高是米制单位，所以这里直接换算成mm计算, 下同
                topElevation = Convert.ToDouble(this.tbTopElevation.Text) * 1000;
                bottomElevation = Convert.ToDouble(this.tbBottomElevation.Text) * 1000;
            }
            catch (Exception ex)
            { 
                // On a parse failure or a height of zero or less, the method returns false and
                // leaves the previous step height in place; the validators treat false as
                // rejection.
                return false;
            }
            double totalHeight = topElevation - bottomElevation;
            if (Geometry.Lessthan_Or_Equal(totalHeight, 0))
            {
                return false;
            }

            tbStepHeight.Text = (totalHeight / StepCount).ToString("f2");
            return true;
        }

        /// <summary>
        /// 载入上一次使用情况下的参数
        /// </summary>
        private void LoadCompornentData()
        {
            //定义文件储存路径  
            string tempPath = Path.GetTempPath();
            // A fixed file name in the user's temp folder, so every instance of this form reads
            // and writes the same file.
            string fileName = tempPath + @"CreateFootstepForm.dat";
            if (File.Exists(fileName) == false)
            { //文件不存在则使用默认配置

                // Defaults used the first time: 10 steps, a 5000 mm platform and 300 mm steps.
                this.nudStepCount.Value = 10;
                this.tbPlatformWidth.Text = "5000";
                this.tbStepWidth.Text = "300";
                CalculateStepHeight();
                return;
            }

            //定义文本流  
            FileStream fs = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);

            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            //按行读取数据  
            this.rdbInput.Checked = Convert.ToBoolean(sr.ReadLine());
            // Both radio buttons are set explicitly, and the change to rdbInput fires its
            // CheckedChanged handler, which enables or disables the platform width box.
            if (!this.rdbInput.Checked)
            {
                this.rdbPickPoint.Checked = true;
            }
            else
            {
                this.rdbPickPoint.Checked = false;
            }

            this.tbPlatformWidth.Text = sr.ReadLine();
            this.nudStepCount.Value = Convert.ToInt32(sr.ReadLine());
            this.tbStepWidth.Text = sr.ReadLine();

            // A saved elevation replaces the level-based value from InitializeInfo even if the
            // combo shows another level; an empty line falls back to the combo's level.
            this.tbTopElevation.Text = sr.ReadLine();
            if (tbTopElevation.Text.CompareTo("") == 0)
            {
                this.tbTopElevation.Text = this.GetElevationByLevelIndex(this.cmbTopLevel.SelectedIndex);
            }

            this.tbBottomElevation.Text = sr.ReadLine();
            if (tbBottomElevation.Text.CompareTo("") == 0)
            {
                this.tbBottomElevation.Text = this.GetElevationByLevelIndex(this.cmbBottomLevel.SelectedIndex);
            }

            // Recomputed once all values are restored, because the step count was set before the
            // elevations were loaded.
            CalculateStepHeight();
      
            //释放文本流对象  
            sr.Close();
            //释放文件流对象  
            fs.Close();
        }

        /// <summary>
        /// 保存当下参数
        /// </summary>
        private void SaveCompornentData()
        {
            //定义文件储存路径  
            string tempPath = Path.GetTempPath();
            // FileMode.Create overwrites any earlier file, so only the last set of values is kept.
            string fileName = tempPath + @"CreateFootstepForm.dat";

            //定义文件流对象  
            FileStream fs = new FileStream(fileName, FileMode.Create);
            //定义文本流  
            StreamWriter sw = new StreamWriter(fs);


            //按行依次写数据  
            sw.WriteLine(this.rdbInput.Checked);
            sw.WriteLine(this.tbPlatformWidth.Text);
            sw.WriteLine(this.nudStepCount.Value.ToString());
            sw.WriteLine(this.tbStepWidth.Text);
            sw.WriteLine(this.tbTopElevation.Text);
            sw.WriteLine(this.tbBottomElevation.Text);

            //写入缓冲区  
            sw.Flush();
            //关闭文本流对象  
            sw.Close();
            //关闭文件流对象  
            fs.Close();
        }

        /// <summary>
        /// CreateFootstepForm_Load
        /// </summary>
        private void CreateFootstepForm_Load(object sender, EventArgs e)
        {
            LoadCompornentData();
        }

        /// <summary>
        /// CreateFootstepForm_FormClosing
        /// </summary>
        private void CreateFootstepForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel skips both the checks and the save, so the stored values stay as they were.
            if (this.DialogResult == Winform.DialogResult.Cancel)
            {
                return;
            }

            string value = this.tbBottomElevation.Text;
            double parsed;
            // Only checks that both boxes parse; the value in parsed is discarded. Setting
            // e.Cancel keeps the dialog open.
            if (!double.TryParse(value, out parsed) || !double.TryParse(this.tbTopElevation.Text, out parsed))
            {
                Winform.MessageBox.Show("标高输入值无效.");
                e.Cancel = true;
                return;
            }
            double bt = Assist.AssistFunc.mmToFeet(Convert.ToDouble(value) * 1000.0);

            string str_tv = this.tbTopElevation.Text;
            double tv = Assist.AssistFunc.mmToFeet(Convert.ToDouble(str_tv) * 1000.0);

            // Both sides are converted the same way before comparing. These two cases only show a
            // message; e.Cancel stays false, so the form still closes.
            if (Geometry.LessThan(tv, bt))
            {
                Winform.MessageBox.Show("底标高大于顶标高，无法创建楼梯.");
            }
            else if (Geometry.IsEqual(tv, bt))
            {
                Winform.MessageBox.Show("底标高等于顶标高，无法创建楼梯.");
            }

            // Runs for every non-cancel close whose elevations parse, so the next Load starts from
            // these values.
            SaveCompornentData();
        }
    }
}
