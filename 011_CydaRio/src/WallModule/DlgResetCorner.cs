/*
 * Shows a small dialog for choosing how a wall corner is treated: a chamfer with two distances or
 * a fillet with one radius. The constructor sets defaults of 1000, then ReadData overwrites them
 * from WallCorner.dat in the user's temp folder, and FormClosing writes the boxes back through
 * SaveData. The public m_ fields are refreshed from the text boxes in ReadData and on every
 * MouseLeave, so a caller sees current values only after one of those has run. Window messages and
 * synthesized Escape presses go to the handle held by CmdWallCornerSet._hWndRevit or to the active
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CydaRio.WallModule
{
    public class DlgResetCorner : Form
    {
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk,byte bScan,int dwFlags,int dwExtraInfo);
        private IContainer components;
        private RadioButton radioButtonChamfer;
        private RadioButton radioButtonFillet;
        private Label label1;
        private TextBox textBoxDist1;
        private Label label2;
        private TextBox textBoxRadius;
        private Label label3;
        private TextBox textBoxDist2;
        /// <summary>
        /// True selects chamfer (m_dDist1, m_dDist2), false selects fillet (m_dRadius); an empty
        /// box yields 0.
        /// </summary>
        public bool m_bChamfer;
        public double m_dDist1;
        public double m_dDist2;
        public double m_dRadius;
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgResetCorner));
            this.radioButtonChamfer = new System.Windows.Forms.RadioButton();
            this.radioButtonFillet = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDist1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxRadius = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDist2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // radioButtonChamfer
            // 
            this.radioButtonChamfer.AutoSize = true;
            this.radioButtonChamfer.Checked = true;
            this.radioButtonChamfer.Location = new System.Drawing.Point(9, 12);
            this.radioButtonChamfer.Name = "radioButtonChamfer";
            this.radioButtonChamfer.Size = new System.Drawing.Size(59, 16);
            this.radioButtonChamfer.TabIndex = 0;
            this.radioButtonChamfer.TabStop = true;
            this.radioButtonChamfer.Text = "倒切角";
            this.radioButtonChamfer.UseVisualStyleBackColor = true;
            this.radioButtonChamfer.CheckedChanged += new System.EventHandler(this.radioButtonChamfer_CheckedChanged);
            // 
            // radioButtonFillet
            // 
            this.radioButtonFillet.AutoSize = true;
            this.radioButtonFillet.Location = new System.Drawing.Point(9, 41);
            this.radioButtonFillet.Name = "radioButtonFillet";
            this.radioButtonFillet.Size = new System.Drawing.Size(59, 16);
            this.radioButtonFillet.TabIndex = 0;
            this.radioButtonFillet.Text = "倒圆角";
            this.radioButtonFillet.UseVisualStyleBackColor = true;
            this.radioButtonFillet.CheckedChanged += new System.EventHandler(this.radioButtonFillet_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "距离1(mm)";
            // 
            // textBoxDist1
            // 
            this.textBoxDist1.Location = new System.Drawing.Point(126, 10);
            this.textBoxDist1.Name = "textBoxDist1";
            this.textBoxDist1.Size = new System.Drawing.Size(50, 21);
            this.textBoxDist1.TabIndex = 2;
            this.textBoxDist1.Text = "1000";
            this.textBoxDist1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDist1_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(66, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "半径 (mm)";
            // 
            // textBoxRadius
            // 
            this.textBoxRadius.Enabled = false;
            this.textBoxRadius.Location = new System.Drawing.Point(126, 39);
            this.textBoxRadius.Name = "textBoxRadius";
            this.textBoxRadius.Size = new System.Drawing.Size(50, 21);
            this.textBoxRadius.TabIndex = 2;
            this.textBoxRadius.Text = "1000";
            this.textBoxRadius.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRadius_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(179, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "距离2(mm)";
            // 
            // textBoxDist2
            // 
            this.textBoxDist2.Location = new System.Drawing.Point(239, 10);
            this.textBoxDist2.Name = "textBoxDist2";
            this.textBoxDist2.Size = new System.Drawing.Size(50, 21);
            this.textBoxDist2.TabIndex = 2;
            this.textBoxDist2.Text = "1000";
            this.textBoxDist2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDist2_KeyPress);
            // 
            // DlgResetCorner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 70);
            this.Controls.Add(this.textBoxDist2);
            this.Controls.Add(this.textBoxRadius);
            this.Controls.Add(this.textBoxDist1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButtonFillet);
            this.Controls.Add(this.radioButtonChamfer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgResetCorner";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "墙体倒角";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgResetCorner_FormClosing);
            this.MouseLeave += new System.EventHandler(this.DlgResetCorner_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public DlgResetCorner()
        {
            // Must come before ReadData, which writes into these controls.
            InitializeComponent();
            this.m_bChamfer = true;
            this.m_dDist1 = 1000.0f;
            this.m_dDist2 = 1000.0f;
            this.m_dRadius = 1000.0f;
            ReadData();
        }
        /// <summary>
        /// FileMode.Create truncates any old file. The four lines, flag then Dist1, Dist2 and
        /// Radius text, must stay in the order ReadData reads them.
        /// </summary>
        private void SaveData()
        {
            string str = System.IO.Path.GetTempPath();
            string strFilePath = str + "WallCorner.dat";
            System.IO.FileStream myFstream =
                new System.IO.FileStream(strFilePath, System.IO.FileMode.Create);
            System.IO.StreamWriter myWriter = new System.IO.StreamWriter(myFstream);
            string strLine = "";
            strLine = Convert.ToString(m_bChamfer);
            myWriter.WriteLine(strLine);
            myWriter.WriteLine(this.textBoxDist1.Text);
            myWriter.WriteLine(this.textBoxDist2.Text);
            myWriter.WriteLine(this.textBoxRadius.Text);
            myWriter.Flush();
            myWriter.Close();
            myFstream.Close();
        }
        /// <summary>
        /// Returns false when the file is absent, leaving the constructor defaults. A flag line
        /// that is not a boolean string, or non-numeric distance text, throws.
        /// </summary>
        private bool ReadData()
        {

            string str = System.IO.Path.GetTempPath();
            string strFilePath = str + "WallCorner.dat";


            if (!System.IO.File.Exists(strFilePath))
            {
                return false;
            }
            System.IO.FileStream myFstream =
                new System.IO.FileStream(strFilePath, System.IO.FileMode.Open);
            System.IO.StreamReader myReader = new System.IO.StreamReader(myFstream);
            myReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            string strLine = myReader.ReadLine();
            m_bChamfer = System.Convert.ToBoolean(strLine);
            this.radioButtonChamfer.Checked = m_bChamfer;
            this.radioButtonFillet.Checked = !m_bChamfer;
            this.textBoxDist1.Enabled = m_bChamfer;
            this.textBoxDist2.Enabled = m_bChamfer;
            this.textBoxRadius.Enabled = !m_bChamfer;
            // Past end of file ReadLine gives null, which leaves the box empty, and it then parses
            // as 0.
            this.textBoxDist1.Text = myReader.ReadLine();
            this.textBoxDist2.Text = myReader.ReadLine();
            this.textBoxRadius.Text = myReader.ReadLine();
            myReader.Close();
            myFstream.Close();
            m_bChamfer = this.radioButtonChamfer.Checked;
            m_dDist1 = (this.textBoxDist1.Text == "") ? 0 : Convert.ToDouble(this.textBoxDist1.Text);
            m_dDist2 = (this.textBoxDist2.Text == "") ? 0 : Convert.ToDouble(this.textBoxDist2.Text);
            m_dRadius = (this.textBoxRadius.Text == "") ? 0 : Convert.ToDouble(this.textBoxRadius.Text);
            return true;
        }
        private void textBoxDist1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char 8 (backspace) passes; any other non-digit is dropped, so only whole millimetres
            // can be typed.
            if (e.KeyChar == 8)
                return;
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }

        private void textBoxDist2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
                return;
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }

        private void textBoxRadius_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8)
                return;
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }

        private void DlgResetCorner_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control, so the cursor
            // position decides whether the pointer really left the form.
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                int iMessage = 0x0007;
                SendMessage(CmdWallCornerSet._hWndRevit.Handle, iMessage, new System.IntPtr(0), new System.IntPtr(0));
            }
            else
            {
                this.Focus();
            }
            m_bChamfer = this.radioButtonChamfer.Checked;
            m_dDist1 = (this.textBoxDist1.Text == "") ? 0 : Convert.ToDouble(this.textBoxDist1.Text);
            m_dDist2 = (this.textBoxDist2.Text == "") ? 0 : Convert.ToDouble(this.textBoxDist2.Text);
            m_dRadius = (this.textBoxRadius.Text == "") ? 0 : Convert.ToDouble(this.textBoxRadius.Text);
        }

        /// <summary>
        /// Runs on both check and uncheck. When switching to fillet it runs before the fillet
        /// handler, whose enabled states win.
        /// </summary>
        private void radioButtonChamfer_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxDist1.Enabled = true;
            this.textBoxDist2.Enabled = true;
            this.textBoxRadius.Enabled = false;
            int iMessage = 0x0007;
            SendMessage(CmdWallCornerSet._hWndRevit.Handle, iMessage, new System.IntPtr(0), new System.IntPtr(0));
            // SendWait delivers Escape to whichever window is active.
            System.Windows.Forms.SendKeys.SendWait("{ESC}");
        }

        private void radioButtonFillet_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxDist1.Enabled = false;
            this.textBoxDist2.Enabled = false;
            this.textBoxRadius.Enabled = true;
        }

        private void DlgResetCorner_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves before the Escape press, so the file holds the last box contents even if
            // parsing would fail.
            SaveData();
            //关闭对话框时，将键盘响应消息ESC传递给revit
            byte VK_ESC = 0x1B;
            const int KEYEVENTF_EXTENDEDKEY = 0;
            const int KEYEVENTF_KEYUP = 2;
            // Flag 0 presses the key and flag 2 releases it, giving one complete Escape keystroke.
            keybd_event(VK_ESC, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(VK_ESC, 0, KEYEVENTF_KEYUP, 0);
        }
    }
}
