/*
 * Builds a form with name and information boxes whose button inserts a new project into the
 * default database, closing the form once the insert succeeds.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 创建项目: adds a project with its name and information; its model files are set in the
    /// project manager's property grid.
    /// </summary>
    public class DlgAddProject : Form
    {
        private TextBox txtName = new TextBox();
        private TextBox txtInfomation = new TextBox();

        public DlgAddProject()
        {
            Text = "创建项目";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "创建" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "名称" }, txtName, new Label { Text = "信息" }, txtInfomation, btnOK });
            Controls.Add(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A blank or all-space name stops here, before any database call.
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("项目名不能为空！");
                return;
            }
            try
            {
                // The three model file fields are saved empty. A database error is shown and the
                // form stays open so the user can try again.
                new DbProject(txtName.Text.Trim(), txtInfomation.Text.Trim(), "", "", "").AddToDb(SqlServerDb.Default);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
