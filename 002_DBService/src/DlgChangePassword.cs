/*
 * Lets the user named at construction change their password: OK checks that all fields are filled
 * and both new entries match, loads the user from SqlServerDb.Default, and calls ChangePassword
 * only when the stored password equals the MD5 of the old entry.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    public partial class DlgChangePassword : Form
    {
        public DlgChangePassword(string userName)
        {
            InitializeComponent();

            // The name box is disabled, so this name is the only account the dialog changes.
            txtUser.Text = userName;
         
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Fields are trimmed first, so whitespace-only input counts as empty.
            if (txtUser.Text.Trim() != "" && txtOldPw.Text.Trim() != "" && txtPw.Text.Trim() != "" && txtPw1.Text.Trim() != "")
            {
                if (txtPw.Text.Trim() != txtPw1.Text.Trim())
                {
                    MessageBox.Show("两次输入的新密码不一致。");
                    return;
                }
                try
                {
                    DbUser user = DbUser.GetUser(txtUser.Text.Trim(), SqlServerDb.Default);
                    // The stored value is compared with the MD5 form of the old entry, not its
                    // plain text.
                    if (user.Password.Equals(DbUser.ToMd5(txtOldPw.Text.Trim())))
                    {
                        user.ChangePassword(txtPw1.Text.Trim());
                        MessageBox.Show("密码修改成功。");
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("原密码不正确。");
                    }

                }
                catch (Exception ex)
                {
                    // Lookup or save failures are shown here rather than thrown.
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("请正确填写密码。");
            }
          
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DlgChangePassword_Load(object sender, EventArgs e)
        {
   
        }
    }
}
