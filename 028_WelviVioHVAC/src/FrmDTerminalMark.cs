using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风口标注: asks whether the duct terminal tags show the air flow. Mark closes it with Yes,
    /// Cancel with Cancel.
    /// </summary>
    public class FrmDTerminalMark : Form
    {
        public bool isHaveFlow;
        private CheckBox ckbFlow;

        public FrmDTerminalMark()
        {
            this.Text = "风口标注";
            this.Icon = Resources.WelviVioIcon;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(200, 80);

            this.ckbFlow = new CheckBox { Text = "标注风量", Location = new Point(12, 12), AutoSize = true };
            Button btnMark = new Button { Text = "标注", Location = new Point(12, 45) };
            // Cancel closes the dialog through its DialogResult alone; as CancelButton it also
            // answers Esc.
            Button btnCancle = new Button { Text = "取消", Location = new Point(110, 45), DialogResult = DialogResult.Cancel };
            btnMark.Click += btnMark_Click;
            this.Controls.AddRange(new Control[] { ckbFlow, btnMark, btnCancle });
            this.CancelButton = btnCancle;
        }

        private void btnMark_Click(object sender, EventArgs e)
        {
            // isHaveFlow is set only here, so after Cancel it keeps false.
            this.isHaveFlow = this.ckbFlow.Checked;
            // Setting DialogResult closes the modal dialog with Yes, not OK.
            this.DialogResult = DialogResult.Yes;
        }
    }
}
