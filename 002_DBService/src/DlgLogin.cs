/*
 * Looks up the typed user name in the default database and compares the stored password with the
 * MD5 of the typed password. On a match it keeps the user and sets DialogResult.OK, which ends the
 * dialog. Otherwise it shows a message and stays open.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 登录: asks a user name and password; OK gives the user whose stored password is the
    /// password's MD5.
    /// </summary>
    public class DlgLogin : Form
    {
        private TextBox txtUser = new TextBox();
        private TextBox txtPw = new TextBox { PasswordChar = '*' };
        /// <summary>
        /// Null until a login succeeds; callers read it through User after an OK result.
        /// </summary>
        private DbUser user;

        public DbUser User
        {
            get { return user; }
        }

        public DlgLogin()
        {
            Text = "登录";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "登录" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "用户名" }, txtUser, new Label { Text = "密码" }, txtPw, btnOK });
            Controls.Add(panel);
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                DbUser found = DbUser.GetUser(txtUser.Text.Trim(), SqlServerDb.Default);
                // An unknown user and a wrong password give the same message. The password is
                // trimmed before hashing.
                if (found == null || !found.Password.Equals(DbUser.ToMd5(txtPw.Text.Trim())))
                {
                    MessageBox.Show("用户名或密码不正确。");
                    return;
                }
                user = found;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
