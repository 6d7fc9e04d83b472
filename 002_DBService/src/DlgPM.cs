/*
 * Shows a project-management window whose controls are gated by the signed-in user's rights. On
 * load it tries a silent login from the app's Data\Config.xml, falls back to the login dialog, and
 * then fills the project list from SqlServerDb.Default. The list, the property grid and the
 * create/save/delete handlers share the selected DbProject: selecting binds it to the grid, and
 * saving writes the grid's object back and reloads the list. Every login or logout path ends in
 * initPermission, and a 5-second timer keeps recomputing permissions and unread-message captions
 * while a user is signed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Assist;
using XmlUtils = WelviVio.Revit.MEP.Opening.XmlUtils;

namespace DBService
{
    public partial class DlgPM : Form
    {
        /// <summary>
        /// Group key handed to the role, right and role-assignment dialogs so they work on this
        /// window's group only.
        /// </summary>
        string mGroup = "PM";
        public DlgPM()
        {
            InitializeComponent();
        }
        static DlgPM dpm;
        /// <summary>
        /// Lazily creates the shared window and recreates it once the old one is disposed.
        /// DlgPM_FormClosed disposes on close, so the next call after a close returns a fresh
        /// window.
        /// </summary>
        public static DlgPM GetInstance()
        {
            if (dpm == null || dpm.IsDisposed)
            {
                dpm = new DlgPM();

            }
            return dpm;
        }
        /// <summary>
        /// Null whenever nobody is signed in; initPermission and the timer read it to decide what
        /// is enabled.
        /// </summary>
        DbUser currentUser;

        public DbUser CurrentUser
        {
            get { return currentUser; }
        }


        private void button5_Click(object sender, EventArgs e)
        {

        }


        private void btnPM_Click(object sender, EventArgs e)
        {

        }

        private void tsmiRegiste_Click(object sender, EventArgs e)
        {

        }

        private void tsmiFindPW_Click(object sender, EventArgs e)
        {

        }

        private void tsmiChangePW_Click(object sender, EventArgs e)
        {

        }

        private void tsmiLogin_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens a separate modal instance rather than the shared one returned by GetInstance.
        /// </summary>
        private void tsmiPM_Click(object sender, EventArgs e)
        {
            DlgPM dlg = new DlgPM();
            dlg.ShowDialog(this);
        }
        public DateTime LoginTime
        {
            get { return _LoginTime; }
            set { _LoginTime = value; }
        }
        private DateTime _LoginTime;
        private void tsmiRegiste_Click_1(object sender, EventArgs e)
        {
            DlgRegistrate dlg = new DlgRegistrate(("PM"));
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Changing a password needs a signed-in user because the dialog is keyed by
        /// currentUser.Name.
        /// </summary>
        private void tsmiChangePW_Click_1(object sender, EventArgs e)
        {
            if (currentUser != null)
            {
                DlgChangePassword dlg = new DlgChangePassword(currentUser.Name);
                dlg.ShowDialog(this);
            }
            else
            {
                MessageBox.Show("请先登录。");
            }

        }


        /// <summary>
        /// Shows the login dialog and, on OK with a user, rejects unverified accounts before any
        /// state changes. For an accepted account it bumps the login count before the welcome text
        /// reads GetCount, clears the previous list and grid, and reloads every project. A
        /// cancelled dialog leaves currentUser as it was. The unverified branch returns before
        /// initPermission, so control states stay as they were before the attempt.
        /// </summary>
        private void cmdLogin()
        {
            DlgLogin dlg = new DlgLogin();
            if (dlg.ShowDialog(this) == DialogResult.OK && dlg.User != null)
            {
                if (dlg.User.Stsaus == UserStatus.NoCheck)
                {
                    MessageBox.Show("您的账号未通过验证，请联系系统管理员。");
                    return;
                }
                dlg.User.IncreaseCount();
                currentUser = dlg.User;
                tsslWelcom.Text = "";
                lbxProject.Items.Clear();
                propertyGrid1.SelectedObject = null;
                MessageBox.Show("登录成功！");
                tsslWelcom.Text = currentUser.ToString() + "你好！这是你第" + currentUser.GetCount().ToString() + "次登录。";
                var sqldb = SqlServerDb.Default;
                List<DbProject> lstPro = DbProject.GetFromDB(sqldb);
                foreach (DbProject dbp in lstPro)
                {
                    lbxProject.Items.Add(dbp);
                }
            }
            initPermission();
        }
        /// <summary>
        /// When someone is already signed in, switching needs a Yes. cmdLogout runs first, which
        /// also wipes the stored auto-login entries, and only then is the login dialog shown;
        /// answering No changes nothing.
        /// </summary>
        private void tsmiLogin_Click_1(object sender, EventArgs e)
        {
            if (currentUser != null)
            {
                if (MessageBox.Show("当前已登录的账户：" + currentUser.Name + "，是否注销并更改用户登录？", "注销", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    cmdLogout();
                    cmdLogin();
                }
            }
            else cmdLogin();
        }

        private void tsmiAddRole_Click(object sender, EventArgs e)
        {
            DlgAddRole dlg = new DlgAddRole((mGroup));
            dlg.ShowDialog(this);
        }

        private void tsmiRemove_Click(object sender, EventArgs e)
        {
            DlgRemoveRole dlg = new DlgRemoveRole((mGroup));
            dlg.ShowDialog(this);
        }

        private void tsmiSetRight_Click(object sender, EventArgs e)
        {
            DlgSetRight dlg = new DlgSetRight((mGroup));
            dlg.ShowDialog(this);
        }

        private void tsmiVerifyUser_Click(object sender, EventArgs e)
        {
            DlgVerifyUser dlg = new DlgVerifyUser();
            dlg.ShowDialog(this);
        }

        private void tsmiUnregUser_Click(object sender, EventArgs e)
        {
            DlgUnregisterUser dlg = new DlgUnregisterUser();
            dlg.ShowDialog(this);
        }

        private void tsmiSetRole_Click(object sender, EventArgs e)
        {
            DlgSetRole dlg = new DlgSetRole((mGroup));
            dlg.ShowDialog(this);

        }

        /// <summary>
        /// Its menu item is hidden in the designer, so this runs only if something makes it
        /// visible.
        /// </summary>
        private void 连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DlgConfig dlg = new DlgConfig();
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Reachable through the menu only while tsmiSent is enabled, which initPermission allows
        /// only when currentUser is set.
        /// </summary>
        private void 发信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DlgSendMessage dlg = new DlgSendMessage(currentUser);
            dlg.ShowDialog(this);
        }

        private void 收件箱ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DlgMessageBox dlg = new DlgMessageBox(this.CurrentUser);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Auto-login runs first, then permissions are applied, and the login dialog appears only
        /// if auto-login did not set a user. Any exception, including one rethrown from autoLogin,
        /// is shown and the window is closed.
        /// </summary>
        private void DlgPM_Load(object sender, EventArgs e)
        {
            try
            {
                //auto login.
                autoLogin();
                initPermission();
                if (currentUser == null)
                    cmdLogin();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Close();
            }

        }
        /// <summary>
        /// Reads AutoUser and AutoPwd from Data\Config.xml under the app root. It gives up silently
        /// if the user is not found or is unverified, or if the MD5 of the stored password does not
        /// equal the user's saved Password. So the config holds the value before hashing. Unlike
        /// cmdLogin, it does not call IncreaseCount. Errors go to DlgPM_Load.
        /// </summary>
        void autoLogin()
        {
            try
            {
                string fileName = AssistFunc.GetAppRootPath() + "\\Data\\Config.xml";
                string userName = XmlUtils.GetDataFromConfigFile(fileName, "AutoUser", "value");
                DbUser dbuser = DbUser.GetUser(userName, SqlServerDb.Default);
                if (dbuser == null) return;
                if (dbuser.Stsaus == UserStatus.NoCheck) return;
                string pwd = XmlUtils.GetDataFromConfigFile(fileName, "AutoPwd", "value");
                if (!dbuser.Password.Equals(DbUser.ToMd5(pwd))) return;
                currentUser = dbuser;
                tsslWelcom.Text = "";
                lbxProject.Items.Clear();
                propertyGrid1.SelectedObject = null;

                tsslWelcom.Text = currentUser.ToString() + "你好！这是你第" + currentUser.GetCount().ToString() + "次登录。";
                var sqldb = SqlServerDb.Default;
                List<DbProject> lstPro = DbProject.GetFromDB(sqldb);
                foreach (DbProject dbp in lstPro)
                {
                    lbxProject.Items.Add(dbp);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }



        private void btnAdd_Click(object sender, EventArgs e)
        {
            cmdAddProject();
        }
        /// <summary>
        /// Reloads the whole list from the database after the dialog closes, whatever its result.
        /// The list is cleared first, so the old selection is gone.
        /// </summary>
        private void cmdAddProject()
        {
            DlgAddProject dlg = new DlgAddProject();
            dlg.ShowDialog(this);
            lbxProject.Items.Clear();
            var sqldb = SqlServerDb.Default;
            List<DbProject> lstPro = DbProject.GetFromDB(sqldb);
            foreach (DbProject dbp in lstPro)
            {
                lbxProject.Items.Add(dbp);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            cmdDelProject();

        }

        /// <summary>
        /// Needs a selection and a Yes. The database row is removed before the list entry, so if
        /// RemoveFromDb throws, the message is shown and the list and grid are left as they were.
        /// </summary>
        private void cmdDelProject()
        {
            if (lbxProject.SelectedItem != null && MessageBox.Show("是否需要删除选定项目？", "项目管理", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    ((DbProject)lbxProject.SelectedItem).RemoveFromDb();
                    lbxProject.Items.Remove(lbxProject.SelectedItem);
                    propertyGrid1.SelectedObject = null;

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// The grid edits the very DbProject object held in the list; cmdUpdate later saves that
        /// same object. Clearing the selection leaves the grid showing the last project.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbxProject.SelectedItem != null)
            {


                propertyGrid1.SelectedObject = ((DbProject)lbxProject.SelectedItem);

            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            cmdUpdate();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            cmdDetails();
        }

        /// <summary>
        /// Opens a read-only view of the selected project; nothing happens with no selection.
        /// </summary>
        private void cmdDetails()
        {
            if (lbxProject.SelectedItem != null)
            {
                if (lbxProject.SelectedItem != null)
                {
                    DlgProjectView dlg = new DlgProjectView(((DbProject)lbxProject.SelectedItem));
                    dlg.ShowDialog(this);
                }

            }

        }

        private void tsmiCreate_Click(object sender, EventArgs e)
        {
            cmdAddProject();
        }

        private void tsmiDel_Click(object sender, EventArgs e)
        {
            cmdDelProject();
        }

        private void tsmiUpdate_Click(object sender, EventArgs e)
        {
            cmdUpdate();
        }
        /// <summary>
        /// Sends both the chosen project and the signed-in user to the join dialog, and refuses
        /// with a message if no project is selected.
        /// </summary>
        private void cmdApproval()
        {
            if (lbxProject.SelectedItem == null)
            {
                MessageBox.Show("请先选择项目。");
                return;
            }
            var dbp = (DbProject)lbxProject.SelectedItem;
            DlgProjectUser dlg = new DlgProjectUser(dbp, currentUser);
            dlg.ShowDialog(this);
        }
        /// <summary>
        /// Saves the object currently in the grid, not a fresh read. Only a name exactly equal to
        /// "" is refused, so a name of spaces passes. After saving, the list is rebuilt from the
        /// database.
        /// </summary>
        private void cmdUpdate()
        {
            if (lbxProject.SelectedItem != null)
            {
                if (((DbProject)propertyGrid1.SelectedObject).Name == "")
                {
                    MessageBox.Show("项目名不能为空！");
                    return;
                }
                ((DbProject)propertyGrid1.SelectedObject).UpdateToDb();
                lbxProject.Items.Clear();
                var sqldb = SqlServerDb.Default;
                List<DbProject> lstPro = DbProject.GetFromDB(sqldb);
                foreach (DbProject dbp in lstPro)
                {
                    lbxProject.Items.Add(dbp);
                }
            }

        }

        private void tsmiLogout_Click(object sender, EventArgs e)
        {
            cmdLogout();
        }
        /// <summary>
        /// Clears in-memory state first, then overwrites both auto-login entries so the next load
        /// does not sign this user in again. initPermission then sees a null user and disables
        /// everything it manages.
        /// </summary>
        private void cmdLogout()
        {
            currentUser = null;
            tsslWelcom.Text = "";
            lbxProject.Items.Clear();
            propertyGrid1.SelectedObject = null;
            string fileName = AssistFunc.GetAppRootPath() + "\\Data\\Config.xml";
            //清空用户配置
            XmlUtils.WriteConfigFile(fileName, "AutoUser", "value", "");
            XmlUtils.WriteConfigFile(fileName, "AutoPwd", "value", "");
            initPermission();
        }
        /// <summary>
        /// Starts from everything disabled or hidden, then opens messaging and the join item for
        /// any signed-in user. After that it grants features from the trimmed names of every right
        /// in every role. Grants add up across roles: with one role holding 删除项目 and another
        /// holding 修改项目, delete and save are enabled while create stays disabled.
        /// </summary>
        void initPermission()
        {
            btnCreate.Enabled = false;
            btnEdit.Enabled = false;
            btnDel.Enabled = false;
            tsmiCreate.Enabled = false;
            tsmiDel.Enabled = false;
            tsmiUpdate.Enabled = false;
            tsmiApproval.Enabled = false;
            tsmiInbox.Enabled = false;
            tsmiSent.Enabled = false;
            tsmiAdmin.Visible = false;
            tsmiApproval.Enabled = false;
            if (currentUser != null)
            {
                tsmiInbox.Enabled = true;
                tsmiSent.Enabled = true;
                tsmiApproval.Enabled = true;
                foreach (DbRole dr in currentUser.GetRoles())
                {
                    foreach (DbRight drgt in dr.GetRights())
                    {
                        if (drgt.Name.Trim() == "创建项目")
                        {
                            btnCreate.Enabled = true;
                            tsmiCreate.Enabled = true;
                        }
                        if (drgt.Name.Trim() == "删除项目")
                        {
                            btnDel.Enabled = true;
                            tsmiDel.Enabled = true;
                        }
                        if (drgt.Name.Trim() == "修改项目")
                        {
                            btnEdit.Enabled = true;
                            tsmiUpdate.Enabled = true;
                        }
                        if (drgt.Name.Trim() == "加入项目")
                        {
                            tsmiApproval.Enabled = true;
                        }
                        if (drgt.Name.Trim() == "项目管理")
                        {
                            tsmiAdmin.Visible = true;
                        }
                    }
                }

            }

        }


        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmiDelUser_Click(object sender, EventArgs e)
        {
            DlgRemoveUser dlg = new DlgRemoveUser();
            dlg.ShowDialog(this);

        }

        /// <summary>
        /// Runs every 5000 ms (designer settings) and does nothing while signed out. With three
        /// unread messages, for example, the captions become 通讯(3) and 收件箱(3); with zero they
        /// return to the plain text. Permissions are recomputed on each tick, and errors are shown
        /// in a message box.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (currentUser != null)
                {
                    if (currentUser.NewMessageCount > 0)
                    {
                        tsmiCommunication.Text = "通讯(" + currentUser.NewMessageCount + ")";
                        tsmiInbox.Text = "收件箱(" + currentUser.NewMessageCount + ")";
                    }
                    else
                    {
                        tsmiCommunication.Text = "通讯";
                        tsmiInbox.Text = "收件箱";
                    }
                    initPermission();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiApproval_Click(object sender, EventArgs e)
        {
            cmdApproval();
        }

        private void tsmiUPApproval_Click(object sender, EventArgs e)
        {
            DlgPorjectUserApproval dlg = new DlgPorjectUserApproval();
            dlg.ShowDialog(this);
        }

        private void 审批操作ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing here is what makes GetInstance build a new window the next time it is asked.
        /// </summary>
        private void DlgPM_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }
    }
}
