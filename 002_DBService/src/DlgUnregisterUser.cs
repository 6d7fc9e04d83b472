/*
 * Unregisters users. On Load it lists every user from the default database whose status is
 * anything other than NoCheck, meaning users already past verification. The button unregisters the
 * selected one and drops it from the list. Errors from loading or unregistering are shown as
 * messages.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 注销用户: lists the verified users; OK unregisters the one chosen.
    /// </summary>
    public class DlgUnregisterUser : Form
    {
        private ListBox lbxUser = new ListBox();

        public DlgUnregisterUser()
        {
            Text = "注销用户";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "注销用户" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { lbxUser, btnOK });
            Controls.Add(panel);
            Load += DlgUnregisterUser_Load;
        }

        private void DlgUnregisterUser_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (DbUser user in DbUser.GetAllUsers(SqlServerDb.Default))
                {
                    // Users still at NoCheck are left out here; they are the ones DlgVerifyUser
                    // lists instead.
                    if (user.Stsaus != UserStatus.NoCheck) lbxUser.Items.Add(user);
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
                user.Unregister();
                // The entry is removed only after Unregister returns, so a failure leaves the user
                // listed.
                lbxUser.Items.Remove(user);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
