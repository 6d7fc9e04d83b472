/*
 * Lets the user pick one of three label placements and remembers that choice in a file in the temp
 * folder between uses. Load restores the radio buttons from the file, and FormClosing writes them
 * back in the same order. A caller reads the choice through TheLabelType. On closing, the form
 * also sends an Escape key press. When the mouse leaves, it sends an activation message to a
 * window handle held by CmdLabelPipeElevation.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace SystemDiagram
{
    public partial class LabelPipeElevationForm : Form
    {

        /// <summary>
        /// Used on closing to send an Escape press and release.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Used on mouse leave to send WM_ACTIVATE to the handle held by CmdLabelPipeElevation.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        public enum LabelType : int
        {
            LT_NearInside = 0,
            LT_NearExternal = 1,
            LT_SelectPoint = 2
        }
        public LabelPipeElevationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the buttons in order, so if neither of the first two is checked it reports
        /// LT_SelectPoint, even when no button is checked.
        /// </summary>
        public LabelType TheLabelType()
        {
            if(rdbNearInside.Checked)
            {
                return LabelType.LT_NearInside;
            }
            else if(rdbNearExternal.Checked)
            {
                return LabelType.LT_NearExternal;
            }
            else
            {
                return LabelType.LT_SelectPoint;
            }
        }
        private void LabelPipeElevationForm_Load(object sender, EventArgs e)
        {
            string strTempFileDir = Path.GetTempPath();
            // GetTempPath ends with a separator, so plain concatenation gives a full file path.
            string strTempFilePath = strTempFileDir + "LabelPipeElevationForm.dat";
            if (!File.Exists(strTempFilePath))
            {
                rdbNearInside.Checked = true;
                rdbNearExternal.Checked = false;
                rdbSelectPoint.Checked = false;
                return;
            }
            FileStream fs = new FileStream(strTempFilePath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            // Expects three "True"/"False" lines in the order FormClosing writes them; a missing
            // line reads as null, which Convert.ToBoolean turns into false, while any other text
            // throws.
            rdbNearInside.Checked = Convert.ToBoolean(sr.ReadLine());
            rdbNearExternal.Checked = Convert.ToBoolean(sr.ReadLine());
            rdbSelectPoint.Checked = Convert.ToBoolean(sr.ReadLine());
            sr.Close();
            fs.Close();

        }

        private void LabelPipeElevationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            string strTempFileDir = Path.GetTempPath();
            string strTempFilePath = strTempFileDir + "LabelPipeElevationForm.dat";
            // FileMode.Create overwrites the previous file, so only the latest choice is kept.
            FileStream fs = new FileStream(strTempFilePath, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(rdbNearInside.Checked);
            sw.WriteLine(rdbNearExternal.Checked);
            sw.WriteLine(rdbSelectPoint.Checked);
            sw.Flush();
            sw.Close();
            fs.Close();


            //收回键值
            byte vk_esc = 0x1B;
            int KEYEVENTF_KEYUP = 0x0002;
            int KEYEVENTF_KEYDOWN = 0x0000;
            // A key-down followed by a key-up, so the key is not left held.
            keybd_event(vk_esc, 0, KEYEVENTF_KEYDOWN, 0);
            keybd_event(vk_esc, 0, KEYEVENTF_KEYUP, 0);
        }

        private void LabelPipeElevationForm_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control, so the cursor is
            // checked against the client area first.
            if(!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                int WM_ACTIVATE = 0x0007;//窗口失去焦点消息
                SendMessage(CmdLabelPipeElevation._hWndRevit.Handle, WM_ACTIVATE, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                this.Focus();
            }
        }
    }
}
