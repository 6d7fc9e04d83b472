/*
 * Lists every tbProjectUserRelation row with Valid=0 as a request, loading its project and user by
 * Id. The button approves the selected request through DbUser.Approval with its project and
 * discipline. An approved request is only removed from the list; the list is not read again.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 审批: the requests to join a project not yet approved; OK approves the one chosen.
    /// </summary>
    public class DlgPorjectUserApproval : Form
    {
        private ListBox lbxRequest = new ListBox { Width = 300 };

        public DlgPorjectUserApproval()
        {
            Text = "审批";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "批准" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { lbxRequest, btnOK });
            Controls.Add(panel);
            Load += DlgPorjectUserApproval_Load;
        }

        private void DlgPorjectUserApproval_Load(object sender, EventArgs e)
        {
            try
            {
                SqlServerDb db = SqlServerDb.Default;
                // Each row costs two further reads, one for the project and one for the user.
                foreach (DataRow row in db.ExecQuery("SELECT ProjectId,UserId,UserType FROM tbProjectUserRelation WHERE Valid=0").Rows)
                {
                    // UserType is the stored integer cast to the enum, e.g. 1 gives 结构工程师.
                    lbxRequest.Items.Add(new Request(DbProject.GetFromDB(Convert.ToInt32(row["ProjectId"]), db),
                        DbUser.GetFromDB(Convert.ToInt32(row["UserId"]), db), (UserType)Convert.ToInt32(row["UserType"])));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Request request = lbxRequest.SelectedItem as Request;
            // With nothing selected the button does nothing.
            if (request == null) return;
            request.User.Approval(request.Type, request.Project);
            lbxRequest.Items.Remove(request);
        }

        /// <summary>
        /// Pairs a request's project, user and discipline for the list box.
        /// </summary>
        private class Request
        {
            public DbProject Project;
            public DbUser User;
            public UserType Type;

            public Request(DbProject project, DbUser user, UserType type)
            {
                Project = project;
                User = user;
                Type = type;
            }

            /// <summary>
            /// The list text is the project, a colon, the user, and the discipline in brackets,
            /// each through its own ToString.
            /// </summary>
            public override string ToString()
            {
                return Project + ": " + User + " (" + Type + ")";
            }
        }
    }
}
