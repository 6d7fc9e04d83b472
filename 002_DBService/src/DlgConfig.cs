/*
 * Loads the Server, DbName, Uid and Pwd values from Data\Config.xml under the application root
 * into text boxes. It writes them back only after SqlServerDb.TestConnect succeeds with the
 * entered values. A failed test shows a message and leaves the file unchanged.
 */
using System;
using System.Windows.Forms;
using Assist;
using XmlUtils = WelviVio.Revit.MEP.Opening.XmlUtils;

namespace DBService
{
    /// <summary>
    /// 连接配置: the server, database and login written to Data\Config.xml once a test connection works.
    /// </summary>
    public class DlgConfig : Form
    {
        /// <summary>
        /// The path is fixed at construction from the application root.
        /// </summary>
        private string fileName = AssistFunc.GetAppRootPath() + "\\Data\\Config.xml";
        private TextBox txtServer = new TextBox();
        private TextBox txtDbName = new TextBox();
        private TextBox txtUid = new TextBox();
        private TextBox txtPwd = new TextBox { PasswordChar = '*' };

        public DlgConfig()
        {
            Text = "连接配置";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "保存" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "服务器" }, txtServer, new Label { Text = "数据库" }, txtDbName,
                new Label { Text = "用户" }, txtUid, new Label { Text = "密码" }, txtPwd, btnOK });
            Controls.Add(panel);
            txtServer.Text = XmlUtils.GetDataFromConfigFile(fileName, "Server", "value");
            txtDbName.Text = XmlUtils.GetDataFromConfigFile(fileName, "DbName", "value");
            txtUid.Text = XmlUtils.GetDataFromConfigFile(fileName, "Uid", "value");
            txtPwd.Text = XmlUtils.GetDataFromConfigFile(fileName, "Pwd", "value");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Server, database and user are trimmed, but the password is used as typed, both for
            // the test and when saved, so spaces in a password are kept.
            if (!SqlServerDb.TestConnect(txtServer.Text.Trim(), txtDbName.Text.Trim(), txtUid.Text.Trim(), txtPwd.Text))
            {
                MessageBox.Show("连接失败，请检查数据库服务器是否正常运行。");
                return;
            }
            // Each value is written with its own call, keyed by element name and its value
            // attribute.
            XmlUtils.WriteConfigFile(fileName, "Server", "value", txtServer.Text.Trim());
            XmlUtils.WriteConfigFile(fileName, "DbName", "value", txtDbName.Text.Trim());
            XmlUtils.WriteConfigFile(fileName, "Uid", "value", txtUid.Text.Trim());
            XmlUtils.WriteConfigFile(fileName, "Pwd", "value", txtPwd.Text);
            Close();
        }
    }
}
