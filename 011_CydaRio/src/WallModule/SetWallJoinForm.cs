/*
 * Shows three image buttons that each pick a wall-disconnect mode, storing 0, 1 or 2 in m_Type,
 * which TheType exposes read-only. A click also raises the PickButton flag, sends a window message
 * to the handle in CmdSetWallJoin._hWndRevit, and then synthesizes an Esc press and release
 * through user32. Closing the form sends the same Esc pair. Leaving the form sends the message
 * again. Hovering a button copies its Tag text into the shared tooltip.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DBService;
using System.Runtime.InteropServices;

namespace CydaRio.WallModule
{
    public partial class SetWallJoinForm : System.Windows.Forms.Form
    {
        ExternalCommandData m_Revit;
        int m_Type;//0:单选墙，断开选择点近的一端与相交墙的连接;1:单选墙，断开墙体两端与相交墙的连接;2:多选墙，断开所有墙的两端与相交墙的连接
        /// <summary>
        /// Every button click sets this to true and nothing in this class clears it, so the public
        /// setter is the only way to reset it.
        /// </summary>
        bool m_PickButton;

        public SetWallJoinForm(ExternalCommandData cmdData)
        {
            this.m_Revit = cmdData;
            InitializeComponent();
        }
        public int TheType
        {
            get
            {
                return m_Type;
            }
        }
        public bool PickButton
        {
            get
            {
                return m_PickButton;
            }
            set
            {
                m_PickButton = value;
            }
        }
        //模拟Esc键退出
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        //发送键盘快捷键消息通知目标控件
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        //点击单选墙，断开选择点近的一端与相交墙的连接
        private void btnSingle_Click(object sender, EventArgs e)
        {
            m_Type = 0;
            // The mode and flag are set before any message or key is sent, so both already hold
            // the new values when the synthesized Esc arrives.
            m_PickButton = true;

            byte keyCode = 0x1B;
            int EVENT_KEYDOWN = 0;
            int EVENT_KEYUP = 2;
            const int WM_KEYDOWN = 0x0007;
            SendMessage(CmdSetWallJoin._hWndRevit.Handle, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
            // 0x1B is the Esc virtual-key code. A flags value of 0 presses the key and 2 releases
            // it, so these two calls make one complete keystroke for the foreground window.
            keybd_event(keyCode, 0, EVENT_KEYDOWN, 0);
            keybd_event(keyCode, 0, EVENT_KEYUP, 0);
        }

        //点击单选墙，断开墙体两端与相交墙的连接
        private void btnOne_Click(object sender, EventArgs e)
        {
            m_Type = 1;
            m_PickButton = true;

            byte keyCode = 0x1B;//Esc键
            int EVENT_KEYDOWN = 0;
            int EVENT_KEYUP = 2;
            const int WM_KEYDOWN = 0x0007;
            SendMessage(CmdSetWallJoin._hWndRevit.Handle, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
            keybd_event(keyCode, 0, EVENT_KEYDOWN, 0);
            keybd_event(keyCode, 0, EVENT_KEYUP, 0);
        }

        //点击多选墙，断开所有墙的两端与相交墙的连接
        private void btnMulti_Click(object sender, EventArgs e)
        {
            m_Type = 2;
            m_PickButton = true;

            byte keyCode = 0x1B;
            int EVENT_KEYDOWN = 0;
            int EVENT_KEYUP = 2;
            const int WM_KEYDOWN = 0x0007;
            SendMessage(CmdSetWallJoin._hWndRevit.Handle, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
            keybd_event(keyCode, 0, EVENT_KEYDOWN, 0);
            keybd_event(keyCode, 0, EVENT_KEYUP, 0);
        }

        private void SetWallJoinForm_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the cursor moves from the form onto one of its buttons.
            // Testing the cursor against the client area means the message is sent only when the
            // cursor has left the form itself.
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                const int WM_KEYDOWN = 0x0007;
                SendMessage(CmdSetWallJoin._hWndRevit.Handle, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
                return;
            }
            // The cursor is still over the form, for example on a button, so focus returns to the
            // form.
            this.Focus();
        }

        private void SetWallJoinForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only the Esc pair is sent here, without the window message the button handlers send
            // first.
            byte keyCode = 0x1B;
            int EVENT_KEYDOWN = 0;
            int EVENT_KEYUP = 2;
            keybd_event(keyCode, 0, EVENT_KEYDOWN, 0);
            keybd_event(keyCode, 0, EVENT_KEYUP, 0);
        }

        private void btnSingle_MouseMove(object sender, MouseEventArgs e)
        {
            // The tooltip is set only when its text differs from the button's Tag, so repeated
            // MouseMove events do not reassign it on every move.
            if (toolTipSetWallJoin.GetToolTip(btnSingle) == btnSingle.Tag.ToString())
            {
                return;
            }
            else
            {
                toolTipSetWallJoin.SetToolTip(btnSingle, btnSingle.Tag.ToString());
            }
        }

        private void btnOne_MouseMove(object sender, MouseEventArgs e)
        {
            if (toolTipSetWallJoin.GetToolTip(btnOne) == btnOne.Tag.ToString())
            {
                return;
            }
            else
            {
                toolTipSetWallJoin.SetToolTip(btnOne, btnOne.Tag.ToString());
            }
        }

        private void btnMulti_MouseMove(object sender, MouseEventArgs e)
        {
            if (toolTipSetWallJoin.GetToolTip(btnMulti) == btnMulti.Tag.ToString())
            {
                return;
            }
            else
            {
                toolTipSetWallJoin.SetToolTip(btnMulti, btnMulti.Tag.ToString());
            }
        }
    }
}
