/*
 * WinForms dialog that edits a name through a StringBuilder owned by the caller, so the caller
 * sees the result without any return value.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 图层配置名称: asks for the name of an export template. The name given is shown first, and on
    /// OK the name entered is written back into it.
    /// </summary>
    public class AddLaySettingForm : Form
    {
        private StringBuilder layerName;
        private Label label1;
        private TextBox tbName;
        private Button btnOK;
        private Button btnCancel;

        public AddLaySettingForm(StringBuilder layerName)
        {
            InitializeComponent();
            this.layerName = layerName;
            tbName.Text = layerName.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is written back trimmed, and only on OK; Cancel leaves the builder holding
            // the original text. An entry of only spaces becomes empty.
            layerName.Clear();
            layerName.Append(tbName.Text.Trim());
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "配置名称";
            this.tbName.Location = new System.Drawing.Point(71, 12);
            this.tbName.Size = new System.Drawing.Size(180, 21);
            this.btnOK.Location = new System.Drawing.Point(95, 45);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(176, 45);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(263, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图层配置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
