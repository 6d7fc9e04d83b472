/*
 * Verifies new users. On Load it lists only users from the default database whose status is
 * NoCheck. The button calls Verify on the selected one and takes it off the list. Load and click
 * errors are shown as messages rather than thrown.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 审核用户: lists the users not yet verified; OK verifies the one chosen.
    /// </summary>
    public class DlgVerifyUser : Form
    {
        private ListBox lbxUser = new ListBox();

        public DlgVerifyUser()
        {
            Text = "审核用户";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "审核用户" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { lbxUser, btnOK });
            Controls.Add(panel);
            Load += DlgVerifyUser_Load;
        }

        private void DlgVerifyUser_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (DbUser user in DbUser.GetAllUsers(SqlServerDb.Default))
                {
                    // This filter is the exact complement of the one in DlgUnregisterUser, so each
                    // user appears in exactly one of the two dialogs.
                    if (user.Stsaus == UserStatus.NoCheck) lbxUser.Items.Add(user);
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
            if (user == null) return;
            try
            {
                user.Verify();
                // A verified user no longer has NoCheck status, so removing it locally matches
                // what a reload would show.
                lbxUser.Items.Remove(user);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
