/*
 * Asks for a pipe slope and a start elevation, filled in from the "pipeslope" user settings.
 * Pressing 确定 parses the slope and keeps the trimmed elevation text. It also writes both values
 * back and closes the dialog with OK. The caller then reads the public slope and startElevation
 * fields.
 */
using System;
using System.Windows.Forms;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 水管坡度调整: asks for the slope in percent and an optional start elevation in millimetres
    /// (left empty, the first pipe keeps its inlet height); the last values are kept in the user
    /// settings.
    /// </summary>
    public class PipeSlopeForm : Form
    {
        private const string userSetName = "pipeslope";

        public double slope;
        /// <summary>
        /// Kept as text and never parsed here, so an empty value can pass.
        /// </summary>
        public string startElevation = "";

        private UserSetting userSetting;
        private Label labelSlope;
        private TextBox textBoxSlope;
        private Label labelStartElevation;
        private TextBox textBoxStartElevation;
        private Button btnOk;
        private Button btnCancel;

        public PipeSlopeForm(UserSetting userSetting)
        {
            InitializeComponent();
            this.userSetting = userSetting;
            textBoxSlope.Text = userSetting.GetValue(userSetName, "slope");
            textBoxStartElevation.Text = userSetting.GetValue(userSetName, "startelevation");
        }

        private void InitializeComponent()
        {
            this.labelSlope = new Label();
            this.textBoxSlope = new TextBox();
            this.labelStartElevation = new Label();
            this.textBoxStartElevation = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.labelSlope.Location = new System.Drawing.Point(12, 15);
            this.labelSlope.Size = new System.Drawing.Size(110, 20);
            this.labelSlope.Text = "坡度(%)：";
            this.textBoxSlope.Location = new System.Drawing.Point(128, 12);
            this.textBoxSlope.Size = new System.Drawing.Size(100, 21);
            this.labelStartElevation.Location = new System.Drawing.Point(12, 45);
            this.labelStartElevation.Size = new System.Drawing.Size(110, 20);
            this.labelStartElevation.Text = "起点标高(mm)：";
            this.textBoxStartElevation.Location = new System.Drawing.Point(128, 42);
            this.textBoxStartElevation.Size = new System.Drawing.Size(100, 21);
            this.btnOk.Location = new System.Drawing.Point(72, 78);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(153, 78);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 113);
            this.Controls.AddRange(new Control[] { this.labelSlope, this.textBoxSlope, this.labelStartElevation, this.textBoxStartElevation, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "水管坡度调整";
            this.ResumeLayout(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A slope that does not parse leaves the dialog open, and TryParse sets slope to 0.
            if (!double.TryParse(textBoxSlope.Text, out slope))
            {
                MessageBox.Show("请输入正确的坡度！", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            startElevation = textBoxStartElevation.Text.Trim();
            // The raw slope text is saved, untrimmed, exactly as typed.
            userSetting.WriteValue(userSetName, "slope", textBoxSlope.Text);
            userSetting.WriteValue(userSetName, "startelevation", startElevation);
            // Setting DialogResult closes a modal dialog. 取消 closes it through its own
            // DialogResult and saves nothing.
            this.DialogResult = DialogResult.OK;
        }
    }
}
