using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.PowerSystem
{
    /// <summary>
    /// 系统图设置：the system diagram settings window. Which settings it holds is in no file of the
    /// sources; it is the window's frame, confirmed (OK) or cancelled.
    /// </summary>
    public class CSystemGraphSetDlg : Form
    {
        private Button btnOK;
        private Button btnCancel;

        public CSystemGraphSetDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(60, 20) };
            this.btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(145, 20) };
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 60);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统图设置";
            this.ResumeLayout(false);
        }
    }
}
