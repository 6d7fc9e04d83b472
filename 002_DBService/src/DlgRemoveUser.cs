/*
 * Deletes users. On Load it fills the list with every user from the default database, and the
 * button deletes the selected one. Loading in the Load event means a database error shows as a
 * message when the form opens, rather than being thrown from the constructor.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 删除用户: lists the users; OK deletes the one chosen.
    /// </summary>
    public class DlgRemoveUser : Form
    {
        private ListBox lbxUser = new ListBox();

        public DlgRemoveUser()
        {
            Text = "删除用户";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "删除用户" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { lbxUser, btnOK });
            Controls.Add(panel);
            Load += DlgRemoveUser_Load;
        }

        private void DlgRemoveUser_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (DbUser user in DbUser.GetAllUsers(SqlServerDb.Default))
                {
                    lbxUser.Items.Add(user);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DbUser user = lbxUser.SelectedItem as DbUser;
            // With nothing selected the click does nothing and shows no message.
            if (user == null) return;
            try
            {
                user.RemoveFromDb();
                // The entry leaves the list only after RemoveFromDb returns, so a failed delete
                // keeps the user visible and reports the error.
                lbxUser.Items.Remove(user);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
