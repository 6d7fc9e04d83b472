/*
 * Keeps a set of public fields in step with the leader-note window's controls, so a caller holding
 * the modeless window can read the current choices at any time. The Load handler fills the lists
 * and picks defaults, then copies every control into the fields. After that, each text, selection
 * or check change copies them again through ReadControls. So does each time the mouse leaves the
 * window, which also hands focus back to the host window whose handle CmdLeaderDim holds.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// 引出标注窗体: the leader's arrow and text types, the text above and below the line, its
    /// alignment, the fixed angle and how further leaders share the note. CmdLeaderDim reads the
    /// public fields while the modeless window stays open.
    /// </summary>
    public class DlgLeaderDim : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 SendMessage from user32; here it is called only when the pointer leaves this
        /// window, to message the host's window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        #region 字段
        public string arrowType;                    //箭头样式
        public string fontType;                     //文字类型
        public string alignStyle;                   //文字对齐: 末端对齐, 居中对齐 or 始端对齐
        public string LineUpText;                   //线上文字
        public string LineDownText;                 //线下文字
        public bool ckbFixAngle;                    //固定角度
        /// <summary>
        /// Kept as the combo's text, not a number; the list offers 30, 45 and 60, and typed keys
        /// pass through Helper.TxtSetNum.
        /// </summary>
        public string ckbfixAngleSelect;            //固定角度值
        public bool isCheckedShareLeader;           //多点共用引线 (共指定点)
        public bool isMorePointShareLine;           //多点共线
        public string LineUpmaxLenth;               //线上文字最长行
        public string LineDownmaxLent;              //线下文字最长行
        /// <summary>
        /// Number of lines in the upper text box, as TextBox.Lines splits its text.
        /// </summary>
        public int lineUpRows;                      //线上文字行数
        #endregion

        public DlgLeaderDim()
        {
            InitializeComponent();
        }

        private void DlgLeaderDim_Load(object sender, EventArgs e)
        {
            Helper.AddCombItems(DimDate.ArrowType, cboArrowType);
            Helper.AddCombItems(DimDate.FontFamily, cboFontType);
            cboAlign.Items.AddRange(new object[] { Helper.ENDALIGN, Helper.MIDDLEALIGN, Helper.STARTALIGN });
            // Index 0 is Helper.ENDALIGN, so end alignment is the default.
            cboAlign.SelectedIndex = 0;
            cboFixAngle.Items.AddRange(new object[] { "30", "45", "60" });
            // Index 1, so 45 is the default fixed angle.
            cboFixAngle.SelectedIndex = 1;
            // Single-point leader is the default; rdoNone has no CheckedChanged handler, but
            // checking it unchecks the other radio button in the panel, whose handler then
            // refreshes the fields.
            rdoNone.Checked = true;
            // One final read so every field holds the defaults once all controls are set.
            ReadControls();
        }

        /// <summary>把控件的值写入公共字段</summary>
        private void ReadControls()
        {
            // SelectedItem is null while a list has no selection, so the field is then null rather
            // than throwing.
            arrowType = cboArrowType.SelectedItem?.ToString();
            fontType = cboFontType.SelectedItem?.ToString();
            alignStyle = cboAlign.SelectedItem?.ToString();
            LineUpText = txtLineUp.Text;
            LineDownText = txtLineDown.Text;
            LineUpmaxLenth = Helper.ReadTextMaxLenth(txtLineUp);
            LineDownmaxLent = Helper.ReadTextMaxLenth(txtLineDown);
            lineUpRows = txtLineUp.Lines.Length;
            ckbFixAngle = chkFixAngle.Checked;
            ckbfixAngleSelect = cboFixAngle.Text;
            // Only the two sharing modes are stored; both false means rdoNone, the single-point
            // leader.
            isCheckedShareLeader = rdoShareLeader.Checked;
            isMorePointShareLine = rdoShareLine.Checked;
        }

        /// <summary>
        /// Hooked to TextChanged, SelectedIndexChanged and CheckedChanged in InitializeComponent,
        /// so the fields follow each edit.
        /// </summary>
        private void Control_Changed(object sender, EventArgs e)
        {
            ReadControls();
        }

        /// <summary>
        /// Hands each key typed into the editable angle combo to Helper.TxtSetNum.
        /// </summary>
        private void cboFixAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            Helper.TxtSetNum(sender, e);
        }

        /// <summary>鼠标移出窗口时激活Revit窗口</summary>
        private void DlgLeaderDim_MouseLeave(object sender, EventArgs e)
        {
            // A form's MouseLeave also fires when the pointer moves onto a child control, so the
            // cursor is tested against the client area and only a real exit hands focus to the
            // host window.
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                // Sends message 0x0007 with empty parameters to the host's main window handle held
                // by CmdLeaderDim.
                SendMessage(CmdLeaderDim._hWndRevit.Handle, 0x0007, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // The pointer is still inside, over a child control, so this window keeps the
                // focus.
                this.Focus();
            }
            ReadControls();
        }

        private void InitializeComponent()
        {
            this.cboArrowType = new System.Windows.Forms.ComboBox();
            this.cboFontType = new System.Windows.Forms.ComboBox();
            this.cboAlign = new System.Windows.Forms.ComboBox();
            this.txtLineUp = new System.Windows.Forms.TextBox();
            this.txtLineDown = new System.Windows.Forms.TextBox();
            this.chkFixAngle = new System.Windows.Forms.CheckBox();
            this.cboFixAngle = new System.Windows.Forms.ComboBox();
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.rdoShareLeader = new System.Windows.Forms.RadioButton();
            this.rdoShareLine = new System.Windows.Forms.RadioButton();
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            this.SuspendLayout();
            this.cboArrowType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFontType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAlign.DropDownStyle = ComboBoxStyle.DropDownList;
            this.chkFixAngle.Text = "固定角度";
            this.rdoNone.Text = "单点引出";
            this.rdoShareLeader.Text = "多点共用引线";
            this.rdoShareLine.Text = "多点共线";
            foreach (Control control in new Control[] { cboArrowType, cboFontType, cboAlign, txtLineUp, txtLineDown, cboFixAngle })
            {
                control.TextChanged += new EventHandler(this.Control_Changed);
            }
            foreach (ComboBox combo in new[] { cboArrowType, cboFontType, cboAlign, cboFixAngle })
            {
                combo.SelectedIndexChanged += new EventHandler(this.Control_Changed);
            }
            foreach (ButtonBase check in new ButtonBase[] { chkFixAngle, rdoNone, rdoShareLeader, rdoShareLine })
            {
                check.AutoSize = true;
            }
            this.chkFixAngle.CheckedChanged += new EventHandler(this.Control_Changed);
            this.rdoShareLeader.CheckedChanged += new EventHandler(this.Control_Changed);
            this.rdoShareLine.CheckedChanged += new EventHandler(this.Control_Changed);
            this.cboFixAngle.KeyPress += new KeyPressEventHandler(this.cboFixAngle_KeyPress);
            table.Controls.Add(new Label { Text = "箭头样式", AutoSize = true });
            table.Controls.Add(this.cboArrowType);
            table.Controls.Add(new Label { Text = "文字类型", AutoSize = true });
            table.Controls.Add(this.cboFontType);
            table.Controls.Add(new Label { Text = "对齐方式", AutoSize = true });
            table.Controls.Add(this.cboAlign);
            table.Controls.Add(new Label { Text = "线上文字", AutoSize = true });
            table.Controls.Add(this.txtLineUp);
            table.Controls.Add(new Label { Text = "线下文字", AutoSize = true });
            table.Controls.Add(this.txtLineDown);
            table.Controls.Add(this.chkFixAngle);
            table.Controls.Add(this.cboFixAngle);
            table.Controls.Add(this.rdoNone);
            table.Controls.Add(this.rdoShareLeader);
            table.Controls.Add(this.rdoShareLine);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 240);
            this.Controls.Add(table);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLeaderDim";
            this.ShowInTaskbar = false;
            this.Text = "引出标注";
            this.Load += new EventHandler(this.DlgLeaderDim_Load);
            this.MouseLeave += new EventHandler(this.DlgLeaderDim_MouseLeave);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboArrowType;
        private System.Windows.Forms.ComboBox cboFontType;
        private System.Windows.Forms.ComboBox cboAlign;
        private System.Windows.Forms.TextBox txtLineUp;
        private System.Windows.Forms.TextBox txtLineDown;
        private System.Windows.Forms.CheckBox chkFixAngle;
        private System.Windows.Forms.ComboBox cboFixAngle;
        private System.Windows.Forms.RadioButton rdoNone;
        private System.Windows.Forms.RadioButton rdoShareLeader;
        private System.Windows.Forms.RadioButton rdoShareLine;
    }
}
