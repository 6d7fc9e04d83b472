/*
 * Lets a user apply to join one project as an engineer of a chosen discipline. The drop-down lists
 * every UserType value. The apply button sends the project's Id, the chosen type and the default
 * SQL Server database to the user's SubmitToProject. On success it confirms and closes; on any
 * exception it shows the message and stays open for another try.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 申请加入: the user asks to join the project as an engineer of one discipline.
    /// </summary>
    public class DlgProjectUser : Form
    {
        private DbProject mProject;
        private DbUser mUser;
        private ComboBox cbxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public DlgProjectUser(DbProject project, DbUser user)
        {
            mProject = project;
            mUser = user;
            Text = "申请加入 " + project.Name;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "申请" };
            btnOK.Click += btnOK_Click;
            foreach (UserType type in Enum.GetValues(typeof(UserType)))
            {
                cbxType.Items.Add(type);
            }
            // Preselecting the first entry means SelectedItem is set when the button is clicked,
            // so the cast to UserType in btnOK_Click has a value to work on.
            cbxType.SelectedIndex = 0;
            panel.Controls.AddRange(new Control[] { cbxType, btnOK });
            Controls.Add(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                mUser.SubmitToProject(mProject.Id, (UserType)cbxType.SelectedItem, SqlServerDb.Default);
                MessageBox.Show("申请已提交，请等待审批。");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
