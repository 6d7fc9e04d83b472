/*
 * Builds a form whose button inserts a role into the default database, with the name and
 * description the user typed, under the group given at construction.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 添加职位: adds a role to the group.
    /// </summary>
    public class DlgAddRole : Form
    {
        /// <summary>
        /// The group that every role added through this form belongs to.
        /// </summary>
        private string mGroup;
        private TextBox txtName = new TextBox();
        private TextBox txtDescription = new TextBox();

        public DlgAddRole(string group)
        {
            mGroup = group;
            Text = "添加职位";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "添加" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "职位" }, txtName, new Label { Text = "描述" }, txtDescription, btnOK });
            Controls.Add(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Blank names are rejected before the insert.
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("职位名不能为空！");
                return;
            }
            try
            {
                // On success a confirmation is shown before the form closes; any error leaves the
                // form open and shows the message.
                new DbRole(txtName.Text.Trim(), txtDescription.Text.Trim(), mGroup).AddToDb(SqlServerDb.Default);
                MessageBox.Show(txtName.Text.Trim() + "职位已经添加。");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
