/*
 * Dialog for choosing a linear dimension type and one of three dimension modes for a Revit
 * document, with the choice exposed through the public fields m_sDimType and m_nDimType. On load
 * it fills the combo from the document's linear dimension types and widens its drop-down. It then
 * restores the last mode and combo index from a temp file. On closing it writes them back and
 * sends an Escape keystroke. When the pointer leaves the form, it sends a message to the window
 * held by CmdQuickDim.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Autodesk.Revit.DB;

namespace CydaRio.DimensionModule
{
    public class DlgQuickDim : System.Windows.Forms.Form
    {
        public Autodesk.Revit.DB.Document m_doc;
        /// <summary>
        /// Dimension mode set by the radio handlers: 0 for rbBoth, 1 for rbTotal, 2 for rbSingle;
        /// it is also the first value saved to the temp file.
        /// </summary>
        public int m_nDimType;
        /// <summary>
        /// Name of the selected combo item, kept in step by cmbAlignDimType_SelectedIndexChanged;
        /// it stays null if the document has no linear dimension types.
        /// </summary>
        public string m_sDimType;

        public DlgQuickDim(Autodesk.Revit.DB.Document doc)
        {
            m_doc = doc;
            InitializeComponent();
        }

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// MouseLeave also fires when the pointer moves onto a child control, so the
        /// client-rectangle test separates that case, where the form keeps focus, from a real exit,
        /// where a message goes to the handle in CmdQuickDim._hWndRevit.
        /// </summary>
        private void DlgQuickDim_MouseLeave(object sender, EventArgs e)
        {
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                int WM_MOUSEMOVE = 7;
                SendMessage(CmdQuickDim._hWndRevit.Handle, WM_MOUSEMOVE, System.IntPtr.Zero, System.IntPtr.Zero);
            }
            else
            {
                this.Focus();
            }
        }

        private void DlgQuickDim_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDlgData();
            // Settings are saved first, then an Escape press and release are synthesized at system
            // level, so they reach whichever window gets keyboard input next.
            byte ESCAPE = 0x1B;
            int KEYEVENTF_EXTENDEDKEY = 0;
            int KEYEVENTF_KEYUP = 0x0002;
            keybd_event(ESCAPE, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(ESCAPE, 0, KEYEVENTF_KEYUP, 0);
        }

        private void DlgQuickDim_Load(object sender, EventArgs e)
        {
            DimensionTypeSet elems = m_doc.DimensionTypes;
            foreach (Element elem in elems)
            {
                DimensionType dimType = elem as DimensionType;

                // Only linear-style types are listed and a repeated name is skipped, so the combo
                // holds distinct names; because the combo is Sorted, index 0 is the alphabetically
                // first name.
                if (dimType.StyleType == DimensionStyleType.Linear)
                {
                    if (!cmbAlignDimType.Items.Contains(dimType.Name))
                        cmbAlignDimType.Items.Add(dimType.Name);
                }
            }

            if (cmbAlignDimType.Items.Count > 0)
            {
                cmbAlignDimType.SelectedIndex = 0;
                m_sDimType = cmbAlignDimType.SelectedItem.ToString();
            }

            SetWidth(cmbAlignDimType);

            //初始化
            m_nDimType = 0;
            // m_nDimType is reset first so that, when no saved file exists, it matches rbBoth,
            // which the designer checks by default.
            ReadDlgData();
        }

        private void SaveDlgData()
        {
            //保存界面数据
            string sPath = System.IO.Path.GetTempPath();
            // The file holds two lines, the mode number and the combo index; for example, rbTotal
            // with the third name selected writes 1 then 2. FileMode.Create overwrites any earlier
            // file.
            string sData = sPath + "dqd.dat";
            System.IO.FileStream fs = new System.IO.FileStream(sData, System.IO.FileMode.Create);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);

            string s = System.Convert.ToString(m_nDimType);
            writer.WriteLine(s);

            s = System.Convert.ToString(cmbAlignDimType.SelectedIndex);
            writer.WriteLine(s);

            writer.Flush();
            writer.Close();
            fs.Close();
        }

        private bool ReadDlgData()
        {
            //读取界面数据
            string sPath = System.IO.Path.GetTempPath();
            string sData = sPath + "dqd.dat";

            if (!File.Exists(sData))
                return false;

            System.IO.FileStream fs = new System.IO.FileStream(sData, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);

            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            string strLine;
            strLine = sr.ReadLine();
            int nDimType = System.Convert.ToInt32(strLine);
            // Any value other than 0 or 1 selects rbSingle; a missing line reads as null, which
            // Convert.ToInt32 turns into 0.
            if (nDimType == 0)
                rbBoth.Checked = true;
            else if (nDimType == 1)
                rbTotal.Checked = true;
            else
                rbSingle.Checked = true;

            strLine = sr.ReadLine();
            int nSelIndex = System.Convert.ToInt32(strLine);
            // The saved index is applied only when it is below the current item count, because the
            // list is rebuilt from the current document on each load.
            if (cmbAlignDimType.Items.Count > nSelIndex)
                cmbAlignDimType.SelectedIndex = nSelIndex;
            sr.Close();
            fs.Close();
            return true;
        }


        //设置控件自动适应宽度
        private void SetWidth(ComboBox cbx)
        {
            int nMaxWidth = 0;
            Graphics g = this.CreateGraphics();
            // Each item is selected in turn so its text can be measured in the combo's font, and
            // this fires SelectedIndexChanged for every item.
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                cbx.SelectedIndex = i;
                SizeF size = g.MeasureString(cbx.Text, cbx.Font);

                if (nMaxWidth < (int)size.Width)
                    nMaxWidth = (int)size.Width;
            }
            // The drop-down is never narrower than the combo itself: with a combo width of 143 and
            // a longest name measuring 180, it becomes 180.
            cbx.DropDownWidth = cbx.Width;
            if (cbx.DropDownWidth < nMaxWidth)
                cbx.DropDownWidth = nMaxWidth;
        }

        private void rbBoth_CheckedChanged(object sender, EventArgs e)
        {
            m_nDimType = 0;
        }

        private void rbTotal_CheckedChanged(object sender, EventArgs e)
        {
            m_nDimType = 1;
        }

        private void rbSingle_CheckedChanged(object sender, EventArgs e)
        {
            m_nDimType = 2;
        }

        private void cmbAlignDimType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_sDimType = cmbAlignDimType.SelectedItem.ToString();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cmbAlignDimType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbBoth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbSingle;
        private System.Windows.Forms.RadioButton rbTotal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgQuickDim));
            this.cmbAlignDimType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbBoth = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbSingle = new System.Windows.Forms.RadioButton();
            this.rbTotal = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbAlignDimType
            // 
            this.cmbAlignDimType.DisplayMember = "Name";
            this.cmbAlignDimType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAlignDimType.FormattingEnabled = true;
            this.cmbAlignDimType.Location = new System.Drawing.Point(83, 9);
            this.cmbAlignDimType.Name = "cmbAlignDimType";
            this.cmbAlignDimType.Size = new System.Drawing.Size(143, 20);
            this.cmbAlignDimType.Sorted = true;
            this.cmbAlignDimType.TabIndex = 0;
            this.cmbAlignDimType.SelectedIndexChanged += new System.EventHandler(this.cmbAlignDimType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "标注样式：";
            // 
            // rbBoth
            // 
            this.rbBoth.AutoSize = true;
            this.rbBoth.Checked = true;
            this.rbBoth.Location = new System.Drawing.Point(14, 20);
            this.rbBoth.Name = "rbBoth";
            this.rbBoth.Size = new System.Drawing.Size(77, 16);
            this.rbBoth.TabIndex = 2;
            this.rbBoth.TabStop = true;
            this.rbBoth.Text = "整体+分段";
            this.rbBoth.UseVisualStyleBackColor = true;
            this.rbBoth.CheckedChanged += new System.EventHandler(this.rbBoth_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbSingle);
            this.groupBox1.Controls.Add(this.rbTotal);
            this.groupBox1.Controls.Add(this.rbBoth);
            this.groupBox1.Location = new System.Drawing.Point(14, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(212, 44);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标注方式";
            // 
            // rbSingle
            // 
            this.rbSingle.AutoSize = true;
            this.rbSingle.Location = new System.Drawing.Point(159, 20);
            this.rbSingle.Name = "rbSingle";
            this.rbSingle.Size = new System.Drawing.Size(47, 16);
            this.rbSingle.TabIndex = 2;
            this.rbSingle.Text = "分段";
            this.rbSingle.UseVisualStyleBackColor = true;
            this.rbSingle.CheckedChanged += new System.EventHandler(this.rbSingle_CheckedChanged);
            // 
            // rbTotal
            // 
            this.rbTotal.AutoSize = true;
            this.rbTotal.Location = new System.Drawing.Point(97, 20);
            this.rbTotal.Name = "rbTotal";
            this.rbTotal.Size = new System.Drawing.Size(47, 16);
            this.rbTotal.TabIndex = 2;
            this.rbTotal.Text = "整体";
            this.rbTotal.UseVisualStyleBackColor = true;
            this.rbTotal.CheckedChanged += new System.EventHandler(this.rbTotal_CheckedChanged);
            // 
            // DlgQuickDim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(239, 86);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbAlignDimType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgQuickDim";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "快速标注";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgQuickDim_FormClosing);
            this.Load += new System.EventHandler(this.DlgQuickDim_Load);
            this.MouseLeave += new System.EventHandler(this.DlgQuickDim_MouseLeave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
