/*
 * Holds the room-number settings in text boxes and check boxes and exposes each as a read-write
 * property for the controller. The number is parsed with Common.ConvertToInt on each read, and
 * RoomNumberValidating uses the same call to warn the user. WndProc advances the number on the
 * custom message PickNumberControler.WM_MYMESSAGE and does not pass that message on, so the
 * controller moves the count by sending that message to the window.
 */
using System;
using System.Windows.Forms;

namespace CydaRio.NumberRoom
{
    /// <summary>
    /// 房间编号: the modeless window of the room numbering. The name given to each picked room is
    /// its prefix, number and suffix; after each tag the controller's message moves the number on
    /// by one (or two when the numbering is not continuous).
    /// </summary>
    public class PickNumberForm : System.Windows.Forms.Form
    {
        private TextBox txtFirstName = new TextBox();
        private TextBox txtNumber = new TextBox();
        private TextBox txtSecondName = new TextBox();
        /// <summary>
        /// On by default, each tag adds 1 to the number; off, each adds 2.
        /// </summary>
        private CheckBox chkContinuous = new CheckBox { Text = "连续编号", Checked = true, AutoSize = true };
        private CheckBox chkPromptSameName = new CheckBox { Text = "同名提示", Checked = false, AutoSize = true };
        private CheckBox chkCreateRoom = new CheckBox { Text = "自动创建房间", Checked = true, AutoSize = true };

        public PickNumberForm()
        {
            Text = "房间编号";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true };
            AddRow(table, "前缀", txtFirstName);
            AddRow(table, "编号", txtNumber);
            AddRow(table, "后缀", txtSecondName);
            table.Controls.Add(chkContinuous);
            table.Controls.Add(chkPromptSameName);
            table.Controls.Add(chkCreateRoom);
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Numbering starts at 1.
            txtNumber.Text = "1";
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        public string RoomTagFirstName { get { return txtFirstName.Text; } set { txtFirstName.Text = value; } }
        public string RoomTagSecondName { get { return txtSecondName.Text; } set { txtSecondName.Text = value; } }

        public int RoomTagNumber
        {
            get
            {
                int number = 0;
                // ConvertToInt's success flag is dropped here; RoomNumberValidating is the method
                // that reports it to the user.
                Common.ConvertToInt(txtNumber.Text, ref number);
                return number;
            }
            set { txtNumber.Text = value.ToString(); }
        }

        public bool IsContinuous { get { return chkContinuous.Checked; } set { chkContinuous.Checked = value; } }
        public bool PromptSameName { get { return chkPromptSameName.Checked; } set { chkPromptSameName.Checked = value; } }
        public bool CreateRoom { get { return chkCreateRoom.Checked; } set { chkCreateRoom.Checked = value; } }

        /// <summary>Whether the number is a whole number; else the user is told and nothing is tagged.</summary>
        public bool RoomNumberValidating()
        {
            int number = 0;
            // Same parse as the getter, so a value that passes here is one the getter reads.
            if (!Common.ConvertToInt(txtNumber.Text, ref number))
            {
                MessageBox.Show("编号必须为整数");
                return false;
            }
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == PickNumberControler.WM_MYMESSAGE)
            {
                // Example: number 5 becomes 6 when continuous and 7 otherwise, written back to the
                // box through the setter.
                RoomTagNumber = RoomTagNumber + (IsContinuous ? 1 : 2);
                // Handled here and not passed to the base window procedure.
                return;
            }
            base.WndProc(ref m);
        }
    }
}
