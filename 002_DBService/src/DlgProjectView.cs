/*
 * Shows a read-only list of a project's members under the project's name: architectural engineers
 * first, then structural, then MEP. Each line carries its discipline label and the user's string
 * form. The lists are read once in the constructor, so the dialog does not refresh while it is
 * open.
 */
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 项目详情: the project's architectural, structural and MEP engineers.
    /// </summary>
    public class DlgProjectView : Form
    {
        public DlgProjectView(DbProject project)
        {
            Text = project.Name;
            ListBox lbxUser = new ListBox { Dock = DockStyle.Fill };
            foreach (DbUser user in project.GetAllArchEngineer())
            {
                lbxUser.Items.Add("建筑工程师: " + user);
            }
            foreach (DbUser user in project.GetAllStructureEngineer())
            {
                lbxUser.Items.Add("结构工程师: " + user);
            }
            foreach (DbUser user in project.GetAllMEPEngineer())
            {
                lbxUser.Items.Add("水暖电工程师: " + user);
            }
            Controls.Add(lbxUser);
        }
    }
}
