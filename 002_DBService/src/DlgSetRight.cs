/*
 * Edits which rights each role of one group holds. On Load every right becomes a checkbox and the
 * group's roles fill a drop-down. Choosing a role re-checks the boxes to match what that role
 * holds. Saving replaces that role's rights with the checked set. The checks always describe the
 * selected role, so the rights must be listed before any role is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 权限设置: the rights each role of the group holds.
    /// </summary>
    public class DlgSetRight : Form
    {
        private string mGroup;
        private ComboBox cbxRole = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckedListBox clbRight = new CheckedListBox();

        public DlgSetRight(string group)
        {
            mGroup = group;
            Text = "权限设置";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "保存" };
            btnOK.Click += btnOK_Click;
            cbxRole.SelectedIndexChanged += cbxRole_SelectedIndexChanged;
            panel.Controls.AddRange(new Control[] { cbxRole, clbRight, btnOK });
            Controls.Add(panel);
            Load += DlgSetRight_Load;
        }

        private void DlgSetRight_Load(object sender, EventArgs e)
        {
            try
            {
                SqlServerDb db = SqlServerDb.Default;
                foreach (DbRight right in DbRight.GetAllRights(db))
                {
                    clbRight.Items.Add(right);
                }
                foreach (DbRole role in DbRole.GetAllRoles(db, mGroup))
                {
                    cbxRole.Items.Add(role);
                }
                // Selecting index 0 raises SelectedIndexChanged, which reads clbRight, so this
                // runs after the rights loop; with no roles nothing is selected and Save returns
                // at once.
                if (cbxRole.Items.Count > 0)
                {
                    cbxRole.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbxRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<DbRight> held = ((DbRole)cbxRole.SelectedItem).GetRights();
            for (int i = 0; i < clbRight.Items.Count; i++)
            {
                // Matches by Id rather than by object reference, so the held list and the listed
                // items need not be the same instances; e.g. a role holding Ids 3 and 7 checks
                // exactly the items with those Ids and unchecks the rest.
                clbRight.SetItemChecked(i, held.Exists(r => r.Id == ((DbRight)clbRight.Items[i]).Id));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxRole.SelectedItem == null) return;
            List<DbRight> rights = new List<DbRight>();
            foreach (DbRight right in clbRight.CheckedItems)
            {
                rights.Add(right);
            }
            ((DbRole)cbxRole.SelectedItem).UpdateRights(rights);
            MessageBox.Show("权限已保存。");
        }
    }
}
