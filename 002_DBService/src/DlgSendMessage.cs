/*
 * Sends a message on behalf of the user passed in. The receiver is typed by name and the text is
 * free-form. The button passes the trimmed receiver name and the untrimmed text to the sender's
 * SendMessage. Success closes the dialog; any exception shows its message and keeps the typed
 * input for another try.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 发信息: sends a message from the user logged in to the user named.
    /// </summary>
    public class DlgSendMessage : Form
    {
        private DbUser mSender;
        private TextBox txtReceiver = new TextBox();
        private TextBox txtMessage = new TextBox { Multiline = true, Height = 80 };

        public DlgSendMessage(DbUser sender)
        {
            mSender = sender;
            Text = "发信息";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Button btnOK = new Button { Text = "发送" };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { new Label { Text = "收件人" }, txtReceiver, new Label { Text = "内容" }, txtMessage, btnOK });
            Controls.Add(panel);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                mSender.SendMessage(txtReceiver.Text.Trim(), txtMessage.Text);
                MessageBox.Show("信息已发送。");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
