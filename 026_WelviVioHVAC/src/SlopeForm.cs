/*
 * Asks either for a slope or for an elevation at the start or end of a pipe, restoring the choice
 * from the "slope" user settings. On 确定 the mode and end are turned into 0/1 codes and only the
 * chosen box is parsed. Then all four values are saved and the dialog returns OK. The caller reads
 * slope or elevation according to iSlopeorElevation, and uses iStartorEnd in elevation mode.
 */
using System;
using System.Windows.Forms;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 标高定坡度: either a slope in percent, from which the pipe's end elevation is worked out
    /// (iSlopeorElevation 0), or an elevation in millimetres for the pipe's start or end
    /// (iSlopeorElevation 1, iStartorEnd 0 start, 1 end), from which its slope follows. The last
    /// values are kept in the user settings.
    /// </summary>
    public class SlopeForm : Form
    {
        private const string userSetName = "slope";

        public double slope;
        public double elevation;
        public int iStartorEnd;
        public int iSlopeorElevation;

        private UserSetting userSetting;
        private RadioButton rbSlope;
        private TextBox textBoxSlope;
        private RadioButton rbElevation;
        private TextBox textBoxElevation;
        private RadioButton rbStart;
        private RadioButton rbEnd;
        /// <summary>
        /// Holds rbStart and rbEnd, so they form a radio group of their own, apart from rbSlope and
        /// rbElevation.
        /// </summary>
        private Panel panelStartorEnd;
        private Button btnOk;
        private Button btnCancel;

        public SlopeForm(UserSetting userSetting)
        {
            InitializeComponent();
            this.userSetting = userSetting;
            textBoxSlope.Text = userSetting.GetValue(userSetName, "slope");
            textBoxElevation.Text = userSetting.GetValue(userSetName, "elevation");
            // Any stored value other than "1" leaves rbSlope, checked by default, selected.
            rbElevation.Checked = userSetting.GetValue(userSetName, "slopeorelevation") == "1";
            rbEnd.Checked = userSetting.GetValue(userSetName, "startorend") == "1";
        }

        private void InitializeComponent()
        {
            this.rbSlope = new RadioButton();
            this.textBoxSlope = new TextBox();
            this.rbElevation = new RadioButton();
            this.textBoxElevation = new TextBox();
            this.panelStartorEnd = new Panel();
            this.rbStart = new RadioButton();
            this.rbEnd = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.rbSlope.Location = new System.Drawing.Point(12, 12);
            this.rbSlope.Size = new System.Drawing.Size(110, 20);
            this.rbSlope.Text = "坡度(%)：";
            this.rbSlope.Checked = true;
            this.textBoxSlope.Location = new System.Drawing.Point(128, 12);
            this.textBoxSlope.Size = new System.Drawing.Size(100, 21);
            this.rbElevation.Location = new System.Drawing.Point(12, 42);
            this.rbElevation.Size = new System.Drawing.Size(110, 20);
            this.rbElevation.Text = "标高(mm)：";
            this.textBoxElevation.Location = new System.Drawing.Point(128, 42);
            this.textBoxElevation.Size = new System.Drawing.Size(100, 21);
            this.panelStartorEnd.Location = new System.Drawing.Point(128, 68);
            this.panelStartorEnd.Size = new System.Drawing.Size(110, 24);
            this.rbStart.Location = new System.Drawing.Point(0, 2);
            this.rbStart.Size = new System.Drawing.Size(50, 20);
            this.rbStart.Text = "起点";
            this.rbStart.Checked = true;
            this.rbEnd.Location = new System.Drawing.Point(55, 2);
            this.rbEnd.Size = new System.Drawing.Size(50, 20);
            this.rbEnd.Text = "终点";
            this.panelStartorEnd.Controls.AddRange(new Control[] { this.rbStart, this.rbEnd });
            this.btnOk.Location = new System.Drawing.Point(72, 102);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(153, 102);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 137);
            this.Controls.AddRange(new Control[] { this.rbSlope, this.textBoxSlope, this.rbElevation, this.textBoxElevation, this.panelStartorEnd, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "标高定坡度";
            this.ResumeLayout(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            iSlopeorElevation = rbSlope.Checked ? 0 : 1;
            // The end choice is recorded even in slope mode.
            iStartorEnd = rbStart.Checked ? 0 : 1;
            // Only the box for the chosen mode must parse. With elevation chosen, slope text "abc"
            // is accepted and slope keeps its earlier value.
            bool parsed = iSlopeorElevation == 0 ? double.TryParse(textBoxSlope.Text, out slope) : double.TryParse(textBoxElevation.Text, out elevation);
            if (!parsed)
            {
                MessageBox.Show("请输入正确的数值！", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Both texts are saved as typed, including the one that was not parsed, so the next
            // opening shows both.
            userSetting.WriteValue(userSetName, "slope", textBoxSlope.Text);
            userSetting.WriteValue(userSetName, "elevation", textBoxElevation.Text);
            userSetting.WriteValue(userSetName, "slopeorelevation", iSlopeorElevation.ToString());
            userSetting.WriteValue(userSetName, "startorend", iStartorEnd.ToString());
            this.DialogResult = DialogResult.OK;
        }
    }
}
