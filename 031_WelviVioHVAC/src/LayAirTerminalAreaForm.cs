/*
 * Collects the parameters for laying items over a rectangular area in one of two modes. Count mode
 * takes row and column counts plus an edge ratio; distance mode takes row and column spacings plus
 * the distances of the first item from the edges. The name passed in fills the captions and picks
 * the settings section to use. On load, saved text fills the boxes, selects the mode and primes
 * layAreaParameter. On OK, the active group is parsed into layAreaParameter and every box's text
 * is saved with the mode.
 */
using System.Windows.Forms;
using System;
using WelviVio.LIB;



namespace WelviVio.HVAC
{
    public partial class LayAirTerminalAreaForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox ckbRadius;
        private Controls.HYTextBox hytbRadius;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private Controls.HYTextBox hytbColDistanceSide;
        private Controls.HYTextBox hytbRowDistanceSide;
        private Label label6;
        private Label label7;
        private Controls.HYTextBox hytbColDistance;
        private Controls.HYTextBox hytbRowDistance;
        private Label label3;
        private Label label4;
        private RadioButton rdoLimitDistance;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private Label label5;
        private Controls.HYTextBox hytbRatio;
        private Controls.HYTextBox hytbColCount;
        private Controls.HYTextBox hytbRowCount;
        private RadioButton rdoLimitNumber;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Both reads (LaySettingInit) and writes (LaySettingWrite) go through this object, always
        /// under the section named by xmlbootname.
        /// </summary>
        private DataModel.UserSetting userSettingS = new DataModel.UserSetting();//用于设置风口输入界面保留
        /// <summary>
        /// LimitFlag 1 means RowCount, ColCount and Ratio are filled; LimitFlag 2 means the four
        /// distance fields are filled. Only the active mode's fields are assigned.
        /// </summary>
        public LayAreaParameter layAreaParameter = new LayAreaParameter();
        private string xmlbootname = "ductlaybatch";
        /// <summary>
        /// InitializeComponent must run first, because initlbText writes to controls it creates.
        /// Both constructors do exactly the same work.
        /// </summary>
        public LayAirTerminalAreaForm(DataModel.HVACUserSetting userSetting, string name)
        {
            this.InitializeComponent();
            initlbText(name);
            initXmlboot(name);
        }
        public LayAirTerminalAreaForm(DataModel.UserSetting userSetting, string name)
        {
            this.InitializeComponent();
            initlbText(name);
            initXmlboot(name);
        }
        /// <summary>
        /// Splices the name into each caption. For example, "风盘" gives the title "风盘区域布置".
        /// </summary>
        private void initlbText(string name)
        {

            this.Text = name+"区域布置";
            groupBox4.Text = "首个"+name+"与边的距离";
            label5.Text = "和"+name+"间距的比值：";
            groupBox5.Text = "第一个"+name+"与边的距离";
        }
        /// <summary>
        /// Three names map to their own sections. Any other name keeps the initializer value
        /// "ductlaybatch", so it shares settings with "风口".
        /// </summary>
        private void initXmlboot(string name)
        {
            if (name=="风口")
            {
                xmlbootname = "ductlaybatch";
                return;
            }
            if (name=="风盘")
            {
                xmlbootname = "ductcoillaybatch";
                return;
            }
            if (name=="器具")
            {
                xmlbootname = "PlumbingFixtureslaybatch";
                return;
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            String limitstrs="1";
            if (this.rdoLimitNumber.Checked == true)
            {
                layAreaParameter.LimitFlag = 1;
                int rowCount, colCount;
                double ratio;
                // int.TryParse rejects text such as "4.5" for the counts. Any failed parse shows a
                // message and returns with the dialog still open, though LimitFlag has already
                // been set.
                if (!int.TryParse(hytbRowCount.Text.Trim(), out rowCount)
                    || !int.TryParse(hytbColCount.Text.Trim(), out colCount)
                    || !double.TryParse(hytbRatio.Text.Trim(), out ratio))
                {
                    MessageBox.Show("请输入有效的数值。");
                    return;
                }
                layAreaParameter.RowCount = rowCount;
                layAreaParameter.ColCount = colCount;
                layAreaParameter.Ratio = ratio;
                limitstrs="1";
            }
            else if (this.rdoLimitDistance.Checked == true)
            {
                layAreaParameter.LimitFlag = 2;
                double rowDistance, colDistance, rowDistanceSide, colDistanceSide;
                // All four boxes must parse before anything is assigned. Their designer defaults
                // are "2000" for the spacings and "1000" for the edge distances.
                if (!double.TryParse(hytbRowDistance.Text.Trim(), out rowDistance)
                    || !double.TryParse(hytbColDistance.Text.Trim(), out colDistance)
                    || !double.TryParse(hytbRowDistanceSide.Text.Trim(), out rowDistanceSide)
                    || !double.TryParse(hytbColDistanceSide.Text.Trim(), out colDistanceSide))
                {
                    MessageBox.Show("请输入有效的数值。");
                    return;
                }
                layAreaParameter.RowDistance = rowDistance;
                layAreaParameter.ColDistance = colDistance;
                layAreaParameter.RowDistanceSide = rowDistanceSide;
                layAreaParameter.ColDistanceSide = colDistanceSide;
                limitstrs="2";
            }
            // This runs only after every parse above succeeds, because a failed parse leaves
            // the method before settings are written. All seven fields are stored
            // whatever the mode, so both groups come back on the next open.
            LaySettingWrite(limitstrs);
            // Assigning DialogResult on a modal form closes it and hands OK back to the ShowDialog
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void LayAirTerminalAreaForm_Load(object sender, EventArgs e)
        {
            // Load runs before the form is first shown, so the saved values replace the designer
            // defaults before the user sees them.
            LaySettingInit();
        }
        //用于保留窗体的记忆数据
        private void LaySettingInit()
        {
            hytbRowCount.Text = userSettingS.GetValue(xmlbootname, "rowcount");
            hytbColCount.Text = userSettingS.GetValue(xmlbootname, "colcount");
            hytbRatio.Text = userSettingS.GetValue(xmlbootname, "ratio");
            hytbRowDistance.Text = userSettingS.GetValue(xmlbootname, "rowdistance");
            hytbColDistance.Text = userSettingS.GetValue(xmlbootname, "coldistance");
            hytbRowDistanceSide.Text = userSettingS.GetValue(xmlbootname, "rowsidedistance");
            hytbColDistanceSide.Text = userSettingS.GetValue(xmlbootname, "colsidedistance");
            string limitstrs = userSettingS.GetValue(xmlbootname, "limit");
            // Only the stored text "2" selects distance mode; any other value falls back to count
            // mode. Setting Checked raises the CheckedChanged handlers, which enable the matching
            // box group.
            if (limitstrs=="2")
            {
                this.rdoLimitDistance.Checked = true;
                this.rdoLimitNumber.Checked = false;
                layAreaParameter.LimitFlag = 2;
                layAreaParameter.RowDistance = Convert.ToDouble(hytbRowDistance.Text.Trim());
                layAreaParameter.ColDistance = Convert.ToDouble(hytbColDistance.Text.Trim());
                layAreaParameter.RowDistanceSide = Convert.ToDouble(hytbRowDistanceSide.Text.Trim());
                layAreaParameter.ColDistanceSide = Convert.ToDouble(hytbColDistanceSide.Text.Trim());
            }
            else
            {
                this.rdoLimitNumber.Checked = true;
                this.rdoLimitDistance.Checked = false;
                layAreaParameter.LimitFlag = 1;
                layAreaParameter.RowCount = Convert.ToInt32(hytbRowCount.Text.Trim());
                layAreaParameter.ColCount = Convert.ToInt32(hytbColCount.Text.Trim());
                layAreaParameter.Ratio = Convert.ToDouble(hytbRatio.Text.Trim());
            }
        }
        //用于保留窗体的记忆END
        private void LaySettingWrite(string limitStr)
        {
            // Trimmed text is saved rather than parsed values, so " 4 " is stored as "4" and read
            // back into the box as is.
            userSettingS.WriteValue(xmlbootname, "rowcount", this.hytbRowCount.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "colcount", hytbColCount.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "ratio", hytbRatio.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "rowdistance", hytbRowDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "coldistance", hytbColDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "rowsidedistance", hytbRowDistanceSide.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "colsidedistance", hytbColDistanceSide.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "limit", limitStr);

        }
        /// <summary>
        /// The two radio buttons sit in different group boxes, and WinForms only auto-unchecks
        /// radios that share a container. Each handler therefore clears the other radio itself, and
        /// that other radio's handler then disables its own group.
        /// </summary>
        private void rdoLimitNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLimitNumber.Checked == true)
            {
                this.rdoLimitDistance.Checked = false;
                RdoNumberGroup(true);
            }
            else
            {
                RdoNumberGroup(false);
            }
        }
        /// <summary>
        /// Enables or disables the count, column and ratio boxes together. The distance boxes are
        /// handled separately by RdoDistanceGroup.
        /// </summary>
        private void RdoNumberGroup(Boolean check)
        {
            this.hytbRowCount.Enabled = check;
            this.hytbColCount.Enabled = check;
            this.hytbRatio.Enabled = check;
        }
        private void RdoDistanceGroup(Boolean check)
        {
            this.hytbRowDistance.Enabled = check;
            this.hytbColDistance.Enabled = check;
            this.hytbRowDistanceSide.Enabled = check;
            this.hytbColDistanceSide.Enabled = check;
        }

        /// <summary>
        /// Mirrors rdoLimitNumber_CheckedChanged. Checking this radio clears the count radio, whose
        /// handler disables the count boxes, and then enables the four distance boxes.
        /// </summary>
        private void rdoLimitDistance_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLimitDistance.Checked == true)
            {
                this.rdoLimitNumber.Checked = false;
                RdoDistanceGroup(true);
            }
            else
            {
                RdoDistanceGroup(false);
            }
        }

       
    }
}
