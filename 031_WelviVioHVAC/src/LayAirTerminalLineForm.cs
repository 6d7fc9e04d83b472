/*
 * Shows a small dialog for laying devices along a picked line, either by count with an end-spacing
 * ratio or by spacing in millimetres. The name given to the constructor sets the title and the
 * settings section that is read and written. On Load, the four boxes and the mode are filled from
 * that section. On OK, all four values are checked, parsed into layLineParameter and saved back,
 * and only then does the dialog close with OK. Callers read layLineParameter after ShowDialog
 * returns.
 */
using System;
using System.Windows.Forms;
using WelviVio.Controls;
using WelviVio.DataModel;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 沿线布置设置: how many devices go along a picked line and how far from its ends (by count and
    /// side ratio), or at which spacing (by distance, mm). The air outlet, fan coil and plumbing
    /// fixture windows open it; each device type keeps its own saved values.
    /// </summary>
    public class LayAirTerminalLineForm : Form
    {
        /// <summary>
        /// Settings store, keyed by xmlbootname; it is read in the Load handler and written in
        /// btnOk_Click.
        /// </summary>
        UserSetting userSettingS = new UserSetting();
        /// <summary>
        /// Filled field by field in btnOk_Click, so it holds the entered values only when the
        /// dialog returned OK.
        /// </summary>
        public LayLineParameter layLineParameter = new LayLineParameter();
        /// <summary>
        /// Settings section name; it stays "ductlayline" for any name other than the three matched
        /// in InitializeComponent.
        /// </summary>
        string xmlbootname = "ductlayline";

        private RadioButton rdoLimitNumber = new RadioButton();
        private RadioButton rdoLimitDistance = new RadioButton();
        private HYTextBox hytbCount = new HYTextBox();
        private HYTextBox hytbRatio = new HYTextBox();
        private HYTextBox hytbDistance = new HYTextBox();
        private HYTextBox hytbDistanceSide = new HYTextBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public LayAirTerminalLineForm(HVACUserSetting userSetting, string name)
        {
            InitializeComponent(name);
        }

        public LayAirTerminalLineForm(UserSetting userSetting, string name)
        {
            InitializeComponent(name);
        }

        /// <summary>
        /// Stacks six rows from top = 12, each 27 px high, so top ends at 174; the buttons then sit
        /// at y = 182 and the client height becomes 219.
        /// </summary>
        private void InitializeComponent(string name)
        {
            this.Text = name + "沿线布置";
            if (name == "风盘")
            {
                xmlbootname = "coillayline";
            }
            else if (name == "喷头")
            {
                xmlbootname = "pipelayline";
            }
            else if (name == "器具")
            {
                xmlbootname = "PlumbingFixturelayline";
            }
            rdoLimitNumber.Text = "按数量";
            rdoLimitDistance.Text = "按间距";
            int top = 12;
            AddRow(rdoLimitNumber, null, ref top);
            AddRow(new Label { Text = "数量：" }, hytbCount, ref top);
            AddRow(new Label { Text = "两侧间距比例：" }, hytbRatio, ref top);
            AddRow(rdoLimitDistance, null, ref top);
            AddRow(new Label { Text = "间距(mm)：" }, hytbDistance, ref top);
            AddRow(new Label { Text = "侧边间距(mm)：" }, hytbDistanceSide, ref top);
            hytbCount.IsInt = NumberType.Int;
            hytbRatio.IsInt = NumberType.Double;
            hytbDistance.IsInt = NumberType.Double;
            hytbDistanceSide.IsInt = NumberType.Double;
            btnOk.Text = "确定";
            btnOk.Location = new System.Drawing.Point(60, top + 8);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(145, top + 8);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(240, top + 45);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(LayAirTerminalLineForm_Load);
        }

        /// <summary>
        /// Labels start at x = 12 and boxes at x = 125; a row without a box (the radio rows) gets a
        /// 200 px label so its text is not cut off.
        /// </summary>
        private void AddRow(Control label, Control box, ref int top)
        {
            label.Location = new System.Drawing.Point(12, top + 3);
            label.Width = box == null ? 200 : 110;
            this.Controls.Add(label);
            if (box != null)
            {
                box.Location = new System.Drawing.Point(125, top);
                box.Width = 90;
                this.Controls.Add(box);
            }
            top += 27;
        }

        private void LayAirTerminalLineForm_Load(object sender, EventArgs e)
        {
            hytbCount.Text = userSettingS.GetValue(xmlbootname, "count");
            hytbRatio.Text = userSettingS.GetValue(xmlbootname, "ratio");
            hytbDistance.Text = userSettingS.GetValue(xmlbootname, "distance");
            hytbDistanceSide.Text = userSettingS.GetValue(xmlbootname, "sidedistance");
            // Only the stored text "2" selects distance mode; any other value falls back to count
            // mode, and exactly one radio ends up checked.
            rdoLimitDistance.Checked = userSettingS.GetValue(xmlbootname, "limit") == "2";
            rdoLimitNumber.Checked = !rdoLimitDistance.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All four boxes are required whichever mode is checked, because all four are parsed
            // and saved.
            if (hytbCount.Text.Trim() == "" || hytbRatio.Text.Trim() == "" || hytbDistance.Text.Trim() == "" || hytbDistanceSide.Text.Trim() == "")
            {
                MessageBox.Show("所有参数均不能为空", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // 2 means by spacing and 1 means by count; the same code is saved under "limit" and
            // read back by the Load handler.
            layLineParameter.LimitFlag = rdoLimitDistance.Checked ? 2 : 1;
            try
            {
                layLineParameter.Count = Convert.ToInt32(hytbCount.Text.Trim());
                layLineParameter.Ratio = Convert.ToDouble(hytbRatio.Text.Trim());
                layLineParameter.Distance = Convert.ToDouble(hytbDistance.Text.Trim());
                layLineParameter.DistanceSide = Convert.ToDouble(hytbDistanceSide.Text.Trim());
            }
            catch (FormatException)
            {
                MessageBox.Show("参数必须为数字", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Settings are written only after every parse succeeded, so the saved text always
            // matches layLineParameter.
            userSettingS.WriteValue(xmlbootname, "count", hytbCount.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "ratio", hytbRatio.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "distance", hytbDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "sidedistance", hytbDistanceSide.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "limit", layLineParameter.LimitFlag.ToString());
            // btnOk has no DialogResult of its own, so validation failures return early and keep
            // the dialog open; setting it here closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
