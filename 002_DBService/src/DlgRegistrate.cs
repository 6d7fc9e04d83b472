/*
 * Registers a new user with name, e-mail and a password typed twice. The click handler checks the
 * input before any database work, then looks the name up to refuse duplicates. It then stores a
 * new DbUser with the MD5 form of the password in the default SQL Server database. A database
 * exception is shown as a message and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 注册: adds a new user (name, e-mail, password stored as its MD5) to the database.
    /// </summary>
    public class DlgRegistrate : Form
    {
        private string mGroup;
        private TextBox txtUser = new TextBox();
        private TextBox txtEmail = new TextBox();
        private TextBox txtPw = new TextBox { PasswordChar = '*' };
        private TextBox txtPw1 = new TextBox { PasswordChar = '*' };

        public DlgRegistrate(string group)
        {
            mGroup = group;
            Text = "注册";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "注册" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "用户名" }, txtUser, new Label { Text = "邮箱" }, txtEmail,
                new Label { Text = "密码" }, txtPw, new Label { Text = "确认密码" }, txtPw1, btnOK });
            Controls.Add(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rejects an empty or whitespace-only name or password, or a confirmation that
            // differs; the comparison uses the untrimmed text, so "abc " and "abc" count as a
            // mismatch even though the password is trimmed before hashing.
            if (txtUser.Text.Trim() == "" || txtPw.Text.Trim() == "" || txtPw.Text != txtPw1.Text)
            {
                MessageBox.Show("请正确填写用户名和密码。");
                return;
            }
            try
            {
                SqlServerDb db = SqlServerDb.Default;
                // Looks up the trimmed name, the same form AddToDb stores, so a name that differs
                // only by surrounding spaces is caught as taken.
                if (DbUser.GetUser(txtUser.Text.Trim(), db) != null)
                {
                    MessageBox.Show("用户已存在。");
                    return;
                }
                new DbUser(txtUser.Text.Trim(), txtEmail.Text.Trim(), DbUser.ToMd5(txtPw.Text.Trim())).AddToDb(db);
                MessageBox.Show("注册成功。");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
