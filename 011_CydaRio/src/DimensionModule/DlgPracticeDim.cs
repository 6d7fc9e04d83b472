/*
 * Collects note text and settings for a Revit annotation in a small dialog. Load fills the style
 * list from Helper.AddCombItems and the active document's text note types, then restores the last
 * session from a temp file. The user can type multi-line text, insert symbols at the caret, take
 * text from the dictionary dialog, and choose between two text placements. The text, its lines,
 * the line count, the longest-line value, the style name and the placement flag are copied into
 * public fields on text change, style change and mouse leave. FormClosed writes the form state
 * back to the temp file and then injects an ESC key press.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

namespace CydaRio.DimensionModule
{
    #region 做法标注
    /// <summary>
    /// 做法标注窗体
    /// </summary>
    public class DlgPracticeDim : System.Windows.Forms.Form
    {
        #region 字段
        /// <summary>
        /// Holds the command data that supplies the active UI document for the style list and is
        /// passed to the dictionary dialog.
        /// </summary>
        private ExternalCommandData m_Revit;        //Revit外部命令数据
        /// <summary>
        /// textarea, textStrArray and lineUpRows hold txtArea as one string, as its lines and as
        /// the line count; they are refreshed on every text change and again on mouse leave.
        /// </summary>
        public String textarea;
        public int lineUpRows = 1;                  //文字行数
        /// <summary>
        /// Starts true, but the radio handlers overwrite it whenever either button's checked state
        /// changes.
        /// </summary>
        public bool ischeck = true;
        /// <summary>
        /// Holds the selected item's text, while the saved file stores the index instead.
        /// </summary>
        public string fontType;
        public string[] textStrArray;
        /// <summary>
        /// Refreshed only while the box is non-empty, so clearing the text keeps the previous
        /// value.
        /// </summary>
        public string LineUpmaxLenth;               //线端文字最长值
        #endregion

        #region 构件
        public DlgPracticeDim(ExternalCommandData cmdData)
        {            
            // Only stored here; the document is read in Load, not in the constructor.
            m_Revit = cmdData;

            InitializeComponent();
        }
        #endregion

        #region 事件

        /// <summary>
        /// 类型窗体的Load事件
        /// </summary>
        private void DlgPracticeDim_Load(object sender, EventArgs e)
        {
            // 添加文字类型
            Helper.AddCombItems(DimDate.FontFamily, cboFontType);

            // 添加文字类型
            TextNoteTypeSet txtTypeSet = m_Revit.Application.ActiveUIDocument.Document.TextNoteTypes;
            // Text note type names are appended after the items Helper.AddCombItems already added,
            // so the list holds both sets in that order.
            foreach (TextNoteType textType in txtTypeSet)
            {
                cboFontType.Items.Add(textType.Name);
            }
            if (cboFontType.Items.Count > 0)
            {
                cboFontType.SelectedIndex = 0;//默认选中第一个
            }
            // Line-up placement is the default; ReadDlgData then overrides both radios when a
            // saved file exists, and it must run after the list is filled so its stored index can
            // be checked against the item count.
            rdoLineEndText.Checked = false;
            rdoLineUptext.Checked = true;
            this.ReadDlgData();
        }

        /// <summary>
        /// 特殊字符“°”的Click响应函数
        /// </summary>
        private void btnSymbol1_Click(object sender, EventArgs e)
        {
            AddTextToTextBox("°");
        }

        /// <summary>
        /// 特殊字符“±”的Click响应函数
        /// </summary>
        private void btnSymbol2_Click(object sender, EventArgs e)
        {
            AddTextToTextBox("±");
        }

        /// <summary>
        /// 特殊字符“Φ”的Click响应函数
        /// </summary>
        private void btnSymbol3_Click(object sender, EventArgs e)
        {
            AddTextToTextBox("φ");
        }

        /// <summary>
        /// 特殊字符“%”的Click响应函数
        /// </summary>
        private void btnSymbol4_Click(object sender, EventArgs e)
        {
            AddTextToTextBox("%");
        }

        /// <summary>
        /// “专业词库”Click响应函数
        /// </summary>
        private void btnLexicon_Click(object sender, EventArgs e)
        {
            // 打开“专业词库”窗体
            CydaRio.DictModule.DlgDict dlg = CydaRio.DictModule.DlgDict.GetInstance(m_Revit);
            // On OK the whole box is replaced by the dictionary dialog's rich text, not appended
            // to.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txtArea.Text = dlg.richTextBox1.Text;
            }
            this.SetFocusWithTextBox();
        }

        /// <summary>
        /// 鼠标移出窗口时激活Revit窗口
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        //模拟ESC
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(
        byte bVk,//虚拟键值    ESC键对应的是27
        byte bScan,//0   
        int dwFlags,//0   
        int dwExtraInfo//0    
       );

        /// <summary>
        /// 鼠标移出窗口范围时执行的操作
        /// </summary>
        private void DlgPracticeDim_MouseLeave(object sender, EventArgs e)
        {
            // 判断当前坐标是否超出对话框范围
            if (!this.ClientRectangle.Contains(this.PointToClient(System.Windows.Forms.Cursor.Position)))
            {
                // Sent to the Revit window handle kept by CmdPracticeDim only when the cursor has
                // left the client area; otherwise the form keeps focus.
                int Msg = 0x0007;     // 消息ID
                SendMessage(CmdPracticeDim._hWndRevit.Handle, Msg, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                this.Focus();
            }
            // The fields are refreshed on every mouse leave, whichever branch ran, so fontType is
            // current even if no text change happened since the style was picked.
            textarea = txtArea.Text;
            fontType = cboFontType.SelectedItem.ToString();
            lineUpRows = txtArea.Lines.Length;
            textStrArray = txtArea.Lines;
            if (txtArea.Text.Length > 0)
            {
                LineUpmaxLenth = Helper.ReadTextMaxLenth(txtArea);
            }
        }

        /// <summary>
        /// 做法标注文本框改变事件
        /// </summary>
        private void txtArea_TextChanged(object sender, EventArgs e)
        {
            textarea = txtArea.Text;
            textStrArray = txtArea.Lines;
            lineUpRows = txtArea.Lines.Length;
            // Also copied to DateStr.TextStr, so it follows every change, including text set by
            // ReadDlgData, AddTextToTextBox and the dictionary button.
            DateStr.TextStr = txtArea.Text;//获取标注文字
            if (txtArea.Text.Length > 0)
            {
                LineUpmaxLenth = Helper.ReadTextMaxLenth(txtArea);
            }
        }

        /// <summary>
        /// 字体类型改变时响应函数
        /// </summary>
        private void cboFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the item's text, then returns focus to the form after each pick.
            fontType = cboFontType.SelectedItem.ToString();
            this.Focus();
        }

        /// <summary>
        /// Fires both when this button is checked and when it is unchecked, and either transition
        /// sets ischeck to true.
        /// </summary>
        private void rdoLineEndText_CheckedChanged(object sender, EventArgs e)
        {
            ischeck = true;
        }

        /// <summary>
        /// Fires on both transitions of this button, and either one sets ischeck to false.
        /// </summary>
        private void rdoLineUptext_CheckedChanged(object sender, EventArgs e)
        {
            ischeck = false;
        }

        private void btnRebarSymbol1_Click(object sender, EventArgs e)
        {
            // The single byte is decoded through ISO-8859-1 into one character and inserted at the
            // caret; the other three rebar handlers differ only in the byte value.
            Encoding gb2312 = Encoding.GetEncoding("iso-8859-1");
            string s = gb2312.GetString(new byte[] { 0xc0 });
            AddTextToTextBox(s);
        }

        private void btnRebarSymbol2_Click(object sender, EventArgs e)
        {
            Encoding gb2312 = Encoding.GetEncoding("iso-8859-1");
            string s = gb2312.GetString(new byte[] { 0xc1 });
            AddTextToTextBox(s);
        }

        private void btnRebarSymbol3_Click(object sender, EventArgs e)
        {
            Encoding gb2312 = Encoding.GetEncoding("iso-8859-1");
            string s = gb2312.GetString(new byte[] { 0xc2 });
            AddTextToTextBox(s);
        }

        private void btnRebarSymbol4_Click(object sender, EventArgs e)
        {
            Encoding gb2312 = Encoding.GetEncoding("iso-8859-1");
            string s = gb2312.GetString(new byte[] { 0xc3 });
            AddTextToTextBox(s);
        }

        private void DlgPracticeDim_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves before the ESC is simulated, so the file holds the form as it was when closed.
            this.SaveDlgData();

            // 模拟按ESC
            byte key = 27;
            int extra = 0;
            int down = 0x0000;
            int up = 0x0002;
            // Injects a key-down followed by a key-up (flag 0x0002) of virtual key 27 into the
            // input stream after the dialog closes.
            keybd_event(key, 0, down, extra);
            keybd_event(key, 0, up, extra);
        }

        #endregion

        #region 自定义函数
        /// <summary>
        /// 在文本框里添加文字
        /// </summary>
        private void AddTextToTextBox(string str)
        {
            int si = txtArea.SelectionStart;
            if (si >= 0)
            {
                // Rewriting Text moves the caret, so it is put back after the inserted string:
                // text "ab" with caret 1 plus "°" gives "a°b" with caret 2.
                txtArea.Text = txtArea.Text.Insert(si, str);
                txtArea.Focus();
                txtArea.SelectionStart = si + str.Length;
            }
            else
            {
                txtArea.Text += str;
                txtArea.Focus();
                txtArea.SelectionStart = si + str.Length;
            }
        }

        /// <summary>
        /// 设置文本框获得焦点，同时将光标定位到末尾
        /// </summary>
        private void SetFocusWithTextBox()
        {
            txtArea.Focus();
            // Places the caret at the end, which is where the user continues after the dictionary
            // dialog returns.
            txtArea.SelectionStart = txtArea.Text.Length;
        }

        /// <summary>
        /// 保存窗体数据
        /// </summary>
        private void SaveDlgData()
        {
            // 创建文件夹和文件，使用FileStream 直接打开
            System.String TempPath = System.IO.Path.GetTempPath();
            // Uses a fixed name in the user's temp folder; FileMode.Create truncates any earlier
            // copy.
            System.String FileName = TempPath + "PracticeDimForm.dat";
            System.IO.FileStream fs = new System.IO.FileStream(FileName, System.IO.FileMode.Create);

            // 写入数据到文件中
            System.IO.StreamWriter m_streamWriter = new System.IO.StreamWriter(fs);
            String[] strTemp = txtArea.Lines;
            // Writes one value per line: the line count, that many text lines, the style index,
            // then the two radio flags, where 0 means checked. For lines "a","b", index 1 and
            // line-up selected this gives 2, a, b, 1, 1, 0.
            m_streamWriter.WriteLine(strTemp.Length.ToString());    //写入文字框行数
            foreach (String str in strTemp)                         //写入文字框内容
            {
                m_streamWriter.WriteLine(str);
            }
            m_streamWriter.WriteLine(cboFontType.SelectedIndex.ToString()); // 写入所用文字类型
            
            String tempStr;
            if (rdoLineEndText.Checked == true)
                tempStr = "0";
            else
                tempStr = "1";
            m_streamWriter.WriteLine(tempStr);                 

            if (rdoLineUptext.Checked == true)
                tempStr = "0";
            else
                tempStr = "1";
            m_streamWriter.WriteLine(tempStr);                      // 标注位置（线上/线端）

            // 关闭文件
            m_streamWriter.Flush();
            m_streamWriter.Close();
            fs.Close();
        }

        /// <summary>
        /// 读取窗体数据
        /// </summary>
        private bool ReadDlgData()
        {
            // 如果文件不存在，返回失败
            System.String TempPath = System.IO.Path.GetTempPath() + "PracticeDimForm.dat";
            // A missing file returns false and leaves the defaults set in Load.
            if (!System.IO.File.Exists(TempPath))
            {
                return false;
            }

            // 打开文件
            System.IO.FileStream fs = new System.IO.FileStream(TempPath, System.IO.FileMode.Open);
            System.IO.StreamReader m_streamReader = new System.IO.StreamReader(fs);
            m_streamReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            // 读出文件中的信息，并显示在窗体上
            String tn = m_streamReader.ReadLine();
            // The first value decides how many following lines belong to the text, so the reads
            // must follow the write order in SaveDlgData exactly.
            int row = System.Convert.ToInt32(tn);//文字框行数
            int i = 0;
            String[] strTemp = new String[row];
            while (i < row)
            {
                strTemp[i] = m_streamReader.ReadLine();
                i++;
            }
            txtArea.Lines = strTemp;	            //文字框内容
            tn = m_streamReader.ReadLine();
            row = System.Convert.ToInt32(tn);       //文字类型
            // A stored index at or past the item count falls back to the first item.
            if (cboFontType.Items.Count > row)
                cboFontType.SelectedIndex = row;
            else
                cboFontType.SelectedIndex = 0;

            tn = m_streamReader.ReadLine();     //标注位置
            row = System.Convert.ToInt32(tn);
            // Each flag line sets its own radio, with 0 meaning checked, mirroring the two flags
            // written by SaveDlgData.
            if (row == 0)
                rdoLineEndText.Checked = true;
            else
                rdoLineEndText.Checked = false;

            tn = m_streamReader.ReadLine();     //标注位置
            row = System.Convert.ToInt32(tn);
            if (row == 0)
                rdoLineUptext.Checked = true;
            else
                rdoLineUptext.Checked = false;

            // 关闭文件
            m_streamReader.Close();
            fs.Close();

            // Returns true only after every value has been read and applied.
            return true;
        }

        #endregion

        #region Windows Form Designer generated code        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPracticeDim));
            this.btnLexicon = new System.Windows.Forms.Button();
            this.btnRebarSymbol4 = new System.Windows.Forms.Button();
            this.btnRebarSymbol3 = new System.Windows.Forms.Button();
            this.btnRebarSymbol2 = new System.Windows.Forms.Button();
            this.btnRebarSymbol1 = new System.Windows.Forms.Button();
            this.btnSymbol4 = new System.Windows.Forms.Button();
            this.btnSymbol3 = new System.Windows.Forms.Button();
            this.btnSymbol2 = new System.Windows.Forms.Button();
            this.btnSymbol1 = new System.Windows.Forms.Button();
            this.txtArea = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboFontType = new global::Assist.HYComboBox();
            this.rdoLineEndText = new System.Windows.Forms.RadioButton();
            this.rdoLineUptext = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // btnLexicon
            // 
            this.btnLexicon.Location = new System.Drawing.Point(317, 7);
            this.btnLexicon.Name = "btnLexicon";
            this.btnLexicon.Size = new System.Drawing.Size(30, 30);
            this.btnLexicon.TabIndex = 29;
            this.btnLexicon.Text = "词";
            this.btnLexicon.UseVisualStyleBackColor = true;
            this.btnLexicon.Click += new System.EventHandler(this.btnLexicon_Click);
            // 
            // btnRebarSymbol4
            // 
            this.btnRebarSymbol4.Image = ((System.Drawing.Image)(resources.GetObject("btnRebarSymbol4.Image")));
            this.btnRebarSymbol4.Location = new System.Drawing.Point(281, 7);
            this.btnRebarSymbol4.Name = "btnRebarSymbol4";
            this.btnRebarSymbol4.Size = new System.Drawing.Size(30, 30);
            this.btnRebarSymbol4.TabIndex = 28;
            this.btnRebarSymbol4.UseVisualStyleBackColor = true;
            this.btnRebarSymbol4.Click += new System.EventHandler(this.btnRebarSymbol4_Click);
            // 
            // btnRebarSymbol3
            // 
            this.btnRebarSymbol3.Image = ((System.Drawing.Image)(resources.GetObject("btnRebarSymbol3.Image")));
            this.btnRebarSymbol3.Location = new System.Drawing.Point(243, 7);
            this.btnRebarSymbol3.Name = "btnRebarSymbol3";
            this.btnRebarSymbol3.Size = new System.Drawing.Size(30, 30);
            this.btnRebarSymbol3.TabIndex = 27;
            this.btnRebarSymbol3.UseVisualStyleBackColor = true;
            this.btnRebarSymbol3.Click += new System.EventHandler(this.btnRebarSymbol3_Click);
            // 
            // btnRebarSymbol2
            // 
            this.btnRebarSymbol2.Image = ((System.Drawing.Image)(resources.GetObject("btnRebarSymbol2.Image")));
            this.btnRebarSymbol2.Location = new System.Drawing.Point(204, 7);
            this.btnRebarSymbol2.Name = "btnRebarSymbol2";
            this.btnRebarSymbol2.Size = new System.Drawing.Size(30, 30);
            this.btnRebarSymbol2.TabIndex = 26;
            this.btnRebarSymbol2.UseVisualStyleBackColor = true;
            this.btnRebarSymbol2.Click += new System.EventHandler(this.btnRebarSymbol2_Click);
            // 
            // btnRebarSymbol1
            // 
            this.btnRebarSymbol1.Image = ((System.Drawing.Image)(resources.GetObject("btnRebarSymbol1.Image")));
            this.btnRebarSymbol1.Location = new System.Drawing.Point(165, 6);
            this.btnRebarSymbol1.Name = "btnRebarSymbol1";
            this.btnRebarSymbol1.Size = new System.Drawing.Size(30, 30);
            this.btnRebarSymbol1.TabIndex = 25;
            this.btnRebarSymbol1.UseVisualStyleBackColor = true;
            this.btnRebarSymbol1.Click += new System.EventHandler(this.btnRebarSymbol1_Click);
            // 
            // btnSymbol4
            // 
            this.btnSymbol4.Location = new System.Drawing.Point(124, 7);
            this.btnSymbol4.Name = "btnSymbol4";
            this.btnSymbol4.Size = new System.Drawing.Size(30, 30);
            this.btnSymbol4.TabIndex = 24;
            this.btnSymbol4.Text = "%";
            this.btnSymbol4.UseVisualStyleBackColor = true;
            this.btnSymbol4.Click += new System.EventHandler(this.btnSymbol4_Click);
            // 
            // btnSymbol3
            // 
            this.btnSymbol3.Location = new System.Drawing.Point(87, 7);
            this.btnSymbol3.Name = "btnSymbol3";
            this.btnSymbol3.Size = new System.Drawing.Size(30, 30);
            this.btnSymbol3.TabIndex = 23;
            this.btnSymbol3.Text = "φ";
            this.btnSymbol3.UseVisualStyleBackColor = true;
            this.btnSymbol3.Click += new System.EventHandler(this.btnSymbol3_Click);
            // 
            // btnSymbol2
            // 
            this.btnSymbol2.Location = new System.Drawing.Point(49, 7);
            this.btnSymbol2.Name = "btnSymbol2";
            this.btnSymbol2.Size = new System.Drawing.Size(30, 30);
            this.btnSymbol2.TabIndex = 22;
            this.btnSymbol2.Text = "±";
            this.btnSymbol2.UseVisualStyleBackColor = true;
            this.btnSymbol2.Click += new System.EventHandler(this.btnSymbol2_Click);
            // 
            // btnSymbol1
            // 
            this.btnSymbol1.Location = new System.Drawing.Point(9, 7);
            this.btnSymbol1.Name = "btnSymbol1";
            this.btnSymbol1.Size = new System.Drawing.Size(30, 30);
            this.btnSymbol1.TabIndex = 21;
            this.btnSymbol1.Text = "°";
            this.btnSymbol1.UseVisualStyleBackColor = true;
            this.btnSymbol1.Click += new System.EventHandler(this.btnSymbol1_Click);
            // 
            // txtArea
            // 
            this.txtArea.Font = new System.Drawing.Font("HY Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.txtArea.ImeMode = System.Windows.Forms.ImeMode.HangulFull;
            this.txtArea.Location = new System.Drawing.Point(9, 43);
            this.txtArea.Multiline = true;
            this.txtArea.Name = "txtArea";
            this.txtArea.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtArea.Size = new System.Drawing.Size(338, 62);
            this.txtArea.TabIndex = 30;
            this.txtArea.TextChanged += new System.EventHandler(this.txtArea_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "文字样式";
            // 
            // cboFontType
            // 
            this.cboFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFontType.FormattingEnabled = true;
            this.cboFontType.Location = new System.Drawing.Point(68, 116);
            this.cboFontType.Name = "cboFontType";
            this.cboFontType.Size = new System.Drawing.Size(96, 20);
            this.cboFontType.TabIndex = 32;
            this.cboFontType.SelectedIndexChanged += new System.EventHandler(this.cboFontType_SelectedIndexChanged);
            // 
            // rdoLineEndText
            // 
            this.rdoLineEndText.AutoSize = true;
            this.rdoLineEndText.Location = new System.Drawing.Point(178, 119);
            this.rdoLineEndText.Name = "rdoLineEndText";
            this.rdoLineEndText.Size = new System.Drawing.Size(83, 16);
            this.rdoLineEndText.TabIndex = 33;
            this.rdoLineEndText.TabStop = true;
            this.rdoLineEndText.Text = "文字在线端";
            this.rdoLineEndText.UseVisualStyleBackColor = true;
            this.rdoLineEndText.CheckedChanged += new System.EventHandler(this.rdoLineEndText_CheckedChanged);
            // 
            // rdoLineUptext
            // 
            this.rdoLineUptext.AutoSize = true;
            this.rdoLineUptext.Location = new System.Drawing.Point(270, 119);
            this.rdoLineUptext.Name = "rdoLineUptext";
            this.rdoLineUptext.Size = new System.Drawing.Size(83, 16);
            this.rdoLineUptext.TabIndex = 34;
            this.rdoLineUptext.TabStop = true;
            this.rdoLineUptext.Text = "文字在线上";
            this.rdoLineUptext.UseVisualStyleBackColor = true;
            this.rdoLineUptext.CheckedChanged += new System.EventHandler(this.rdoLineUptext_CheckedChanged);
            // 
            // DlgPracticeDim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 149);
            this.Controls.Add(this.rdoLineUptext);
            this.Controls.Add(this.rdoLineEndText);
            this.Controls.Add(this.cboFontType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtArea);
            this.Controls.Add(this.btnLexicon);
            this.Controls.Add(this.btnRebarSymbol4);
            this.Controls.Add(this.btnRebarSymbol3);
            this.Controls.Add(this.btnRebarSymbol2);
            this.Controls.Add(this.btnRebarSymbol1);
            this.Controls.Add(this.btnSymbol4);
            this.Controls.Add(this.btnSymbol3);
            this.Controls.Add(this.btnSymbol2);
            this.Controls.Add(this.btnSymbol1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPracticeDim";
            this.Text = "做法标注";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgPracticeDim_FormClosed);
            this.Load += new System.EventHandler(this.DlgPracticeDim_Load);
            this.MouseLeave += new System.EventHandler(this.DlgPracticeDim_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 控件定义
        private System.Windows.Forms.Button btnLexicon;
        private System.Windows.Forms.Button btnRebarSymbol4;
        private System.Windows.Forms.Button btnRebarSymbol3;
        private System.Windows.Forms.Button btnRebarSymbol2;
        private System.Windows.Forms.Button btnRebarSymbol1;
        private System.Windows.Forms.Button btnSymbol4;
        private System.Windows.Forms.Button btnSymbol3;
        private System.Windows.Forms.Button btnSymbol2;
        private System.Windows.Forms.Button btnSymbol1;
        /// <summary>
        /// Read by the change and mouse-leave handlers and by SaveDlgData.
        /// </summary>
        private System.Windows.Forms.TextBox txtArea;
        private System.Windows.Forms.Label label1;
        private global::Assist.HYComboBox cboFontType;
        private System.Windows.Forms.RadioButton rdoLineEndText;
        private System.Windows.Forms.RadioButton rdoLineUptext;
        #endregion
        #endregion
    }
    #endregion
}
