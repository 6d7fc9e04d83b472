/*
 * Edits which roles of one group each user holds. On Load the group's roles become checkboxes and
 * every user fills a drop-down. Choosing a user re-checks the boxes from that user's roles. Saving
 * passes the checked set and the group to UpdateRole. The roles must be listed before the first
 * user is selected, because the selection handler reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 职位设置: the roles of the group that each user holds.
    /// </summary>
    public class DlgSetRole : Form
    {
        private string mGroup;
        private ComboBox cbxUser = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckedListBox clbRole = new CheckedListBox();

        public DlgSetRole(string group)
        {
            mGroup = group;
            Text = "职位设置";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "保存" };
            btnOK.Click += btnOK_Click;
            cbxUser.SelectedIndexChanged += cbxUser_SelectedIndexChanged;
            panel.Controls.AddRange(new Control[] { cbxUser, clbRole, btnOK });
            Controls.Add(panel);
            Load += DlgSetRole_Load;
        }

        private void DlgSetRole_Load(object sender, EventArgs e)
        {
            try
            {
                SqlServerDb db = SqlServerDb.Default;
                foreach (DbRole role in DbRole.GetAllRoles(db, mGroup))
                {
                    clbRole.Items.Add(role);
                }
                foreach (DbUser user in DbUser.GetAllUsers(db))
                {
                    cbxUser.Items.Add(user);
                }
                // Selecting index 0 raises SelectedIndexChanged and so sets the first user's
                // checks; with no users nothing is selected and Save returns at once.
                if (cbxUser.Items.Count > 0)
                {
                    cbxUser.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbxUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<DbRole> held = ((DbUser)cbxUser.SelectedItem).GetRoles();
            for (int i = 0; i < clbRole.Items.Count; i++)
            {
                // Roles are matched by Id, so a held role outside this group's list simply has no
                // box and is not shown.
                clbRole.SetItemChecked(i, held.Exists(r => r.Id == ((DbRole)clbRole.Items[i]).Id));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxUser.SelectedItem == null) return;
            List<DbRole> roles = new List<DbRole>();
            foreach (DbRole role in clbRole.CheckedItems)
            {
                roles.Add(role);
            }
            ((DbUser)cbxUser.SelectedItem).UpdateRole(roles, mGroup);
            MessageBox.Show("职位已保存。");
        }
    }
}
