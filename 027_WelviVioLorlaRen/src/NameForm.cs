using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// The name dialogs' window: a name box with 确定 and 取消. 确定 returns Yes once the typed name
    /// is not empty and Accept takes it.
    /// </summary>
    public abstract class NameForm : Form
    {
        protected TextBox txtName;

        protected NameForm(string title)
        {
            Text = title;
            Icon = LIB.Resources.WelviVioIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(230, 80);
            Controls.Add(new Label { Text = "名称：", AutoSize = true, Location = new Point(12, 15) });
            txtName = new TextBox { Location = new Point(60, 12), Size = new Size(158, 21) };
            Button btnSure = new Button { Text = "确定", Location = new Point(82, 45), Size = new Size(65, 25) };
            Button btnCancle = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(153, 45), Size = new Size(65, 25) };
            btnSure.Click += new EventHandler(btnSure_Click);
            Controls.Add(txtName);
            Controls.Add(btnSure);
            Controls.Add(btnCancle);
            AcceptButton = btnSure;
            CancelButton = btnCancle;
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                txtName.Focus();
                return;
            }
            if (!Accept(name))
            {
                txtName.SelectAll();
                return;
            }
            DialogResult = DialogResult.Yes;
        }

        /// <summary>Takes the name, or says why not and returns false.</summary>
        protected abstract bool Accept(string name);
    }
}
