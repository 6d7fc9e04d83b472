/*
 * Fills a list with the user's messages when the form loads. Selecting a message shows its text,
 * marks it read and saves that status at once.
 */
using System;
using System.Windows.Forms;

namespace DBService
{
    /// <summary>
    /// 收件箱: the user's messages; the one chosen is shown and marked read.
    /// </summary>
    public class DlgMessageBox : Form
    {
        private DbUser mUser;
        private ListBox lbxMessage = new ListBox { Width = 300 };
        private TextBox txtMessage = new TextBox { Multiline = true, ReadOnly = true, Width = 300, Height = 80 };

        public DlgMessageBox(DbUser user)
        {
            mUser = user;
            Text = "收件箱";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // Each entry is shown as its status text, sender and date joined by spaces, instead of
            // the object's ToString.
            lbxMessage.Format += (s, e) => e.Value = ((DbUserMessage)e.ListItem).StatusString + " " + ((DbUserMessage)e.ListItem).Sender + " " + ((DbUserMessage)e.ListItem).Date;
            lbxMessage.SelectedIndexChanged += lbxMessage_SelectedIndexChanged;
            panel.Controls.AddRange(new Control[] { lbxMessage, txtMessage });
            Controls.Add(panel);
            Load += DlgMessageBox_Load;
        }

        private void DlgMessageBox_Load(object sender, EventArgs e)
        {
            try
            {
                // A database error while loading is shown, and the list is left partly or fully
                // empty.
                foreach (DbUserMessage message in mUser.GetMessage())
                {
                    lbxMessage.Items.Add(message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void lbxMessage_SelectedIndexChanged(object sender, EventArgs e)
        {
            DbUserMessage message = lbxMessage.SelectedItem as DbUserMessage;
            // Clearing the selection gives a null item, and nothing is done then.
            if (message == null) return;
            txtMessage.Text = message.Text;
            // Selecting a message that is already read still writes the status back to the
            // database.
            message.SetStatus(ReadStatus.Readed);
            message.UpdateToDb();
        }
    }
}
