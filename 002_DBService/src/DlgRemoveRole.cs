/*
 * A fixed-size dialog lists the roles of one group and deletes the chosen one from the database.
 * The Load handler fills the combo box from DbRole.GetAllRoles on a fresh default connection,
 * using the group given to the constructor. The Remove button refuses the role with one fixed
 * name, deletes the selected role, drops it from the list and reselects the first entry. Errors
 * are shown in message boxes and not passed on.
 */
using System;
using System.Windows.Forms;
using DBService;

namespace DBService
{
    /// <summary>
    /// 删除职位
    /// </summary>
    public partial class DlgRemoveRole : Form
    {
        private string mGroup = "";
        public DlgRemoveRole(string group)
        {
            // Set before InitializeComponent; it is first read in the Load handler.
            mGroup = group;
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing when nothing is selected. The database delete runs before the item is
        /// removed, so a failed delete keeps the role listed.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (cbxRole.SelectedItem != null)
            {
                try
                {
                    DbRole role = (DbRole)cbxRole.SelectedItem;
                    if (role.Name == "系统管理员")
                    {
                        MessageBox.Show("无法删除管理员职位！");
                        return;
                    }
                    role.RemoveFromDb();
                    cbxRole.Items.RemoveAt(cbxRole.SelectedIndex);
                    if (cbxRole.Items.Count > 0)
                    {
                        // Keeps a selection after removal so the next click acts on a listed role;
                        // with the list empty, SelectedItem is null and clicks do nothing.
                        cbxRole.SelectedIndex = 0;
                    }
                    System.Windows.Forms.MessageBox.Show(role.ToString() + "职位已经删除。");
                }
                catch (Exception eX)
                {
                    System.Windows.Forms.MessageBox.Show(eX.Message);
                }
            }
        }

        private void DlgRemoveRole_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (DbRole role in DbRole.GetAllRoles(DBService.SqlServerDb.Default, mGroup))
                {
                    cbxRole.Items.Add(role);
                }
                if (cbxRole.Items.Count > 0)
                {
                    cbxRole.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
