/*
 * A fixed-size WinForms dialog holding the settings for laying out equipment along a dragged line:
 * arrangement by count or by spacing, alignment, angle, elevation and wire connection. The
 * constructor builds the controls and sets defaults. It then overwrites them from a per-user .dat
 * file through LoadDlgData, and closing the form writes them back through SaveDlgData in the same
 * line order. Two static fields, Ischeck and elevator, expose the angle checkbox state and the
 * parsed elevation to code outside the form. The check handlers keep the two arrangement
 * checkboxes exclusive and enable only the inputs the chosen mode uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Assist;
using WelviVio.LIB;

namespace CalriFen.EquipmentLayout
{
    public class DlgDragLineLayoutForm : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance of the form. It mirrors ckbAngle.Checked and
        /// is set by the constructor, the mouse-leave handler and checkBox3_CheckedChanged.
        /// </summary>
        public static bool Ischeck = true;
        /// <summary>
        /// Set only by the constructor and LoadDlgData, from whatever tbLevelOffet holds at that
        /// moment.
        /// </summary>
        public static double elevator = 0;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox2;
        private Label label6;
        public NumericUpDown nudAngle;

        public GroupBox groupBox3;
        public NumericUpDown nudLeftEv;
        public Label label2;
        private Label label3;
        public NumericUpDown nudDistince;
        public RadioButton rdoMiddle;
        public RadioButton rdoLeft;
        private GroupBox groupBox4;
        private Label label1;
        public NumericUpDown nudNum;
        private Label label5;
        public NumericUpDown nudDistinceRatio;
        public CheckBox ckbAngle;
        public CheckBox ckbMiddleArrangement;
        public CheckBox ckbNumArrangement;
        private Label label4;
        public Button btnParameter;
        private GroupBox groupBox1;
        public CheckBox ckbCheckLine;
        public Label lbLevelOffet;
        public TextBox tbLevelOffet;
        public ComboBox cmbWireType;


        /// <summary>
        /// Kept only so btnParameter_Click can pass it to the wire parameter dialog.
        /// </summary>
        private Autodesk.Revit.DB.Document doc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Event handlers are attached here, so the property sets made afterwards in the
        /// constructor and in LoadDlgData run those handlers. nudDistinceRatio uses scale-1
        /// decimals: {1,0,0,65536} is 0.1 and {5,0,0,65536} is 0.5.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbLevelOffet = new System.Windows.Forms.TextBox();
            this.lbLevelOffet = new System.Windows.Forms.Label();
            this.ckbAngle = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nudAngle = new System.Windows.Forms.NumericUpDown();
            this.cmbWireType = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckbMiddleArrangement = new System.Windows.Forms.CheckBox();
            this.nudLeftEv = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudDistince = new System.Windows.Forms.NumericUpDown();
            this.rdoMiddle = new System.Windows.Forms.RadioButton();
            this.rdoLeft = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ckbNumArrangement = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudNum = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudDistinceRatio = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.btnParameter = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbCheckLine = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngle)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeftEv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDistince)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDistinceRatio)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbLevelOffet);
            this.groupBox2.Controls.Add(this.lbLevelOffet);
            this.groupBox2.Controls.Add(this.ckbAngle);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.nudAngle);
            this.groupBox2.Location = new System.Drawing.Point(5, 188);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(163, 95);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "设备";
            // 
            // tbLevelOffet
            // 
            this.tbLevelOffet.Location = new System.Drawing.Point(74, 67);
            this.tbLevelOffet.Name = "tbLevelOffet";
            this.tbLevelOffet.Size = new System.Drawing.Size(79, 21);
            this.tbLevelOffet.TabIndex = 13;
            this.tbLevelOffet.Text = "3000";
            this.tbLevelOffet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbLevelOffet_KeyPress);
            // 
            // lbLevelOffet
            // 
            this.lbLevelOffet.AutoSize = true;
            this.lbLevelOffet.Location = new System.Drawing.Point(9, 71);
            this.lbLevelOffet.Name = "lbLevelOffet";
            this.lbLevelOffet.Size = new System.Drawing.Size(65, 12);
            this.lbLevelOffet.TabIndex = 12;
            this.lbLevelOffet.Text = "标高(mm)：";
            // 
            // ckbAngle
            // 
            this.ckbAngle.AutoSize = true;
            this.ckbAngle.Location = new System.Drawing.Point(11, 19);
            this.ckbAngle.Name = "ckbAngle";
            this.ckbAngle.Size = new System.Drawing.Size(72, 16);
            this.ckbAngle.TabIndex = 11;
            this.ckbAngle.Text = "相对角度";
            this.ckbAngle.UseVisualStyleBackColor = true;
            this.ckbAngle.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "角    度：";
            // 
            // nudAngle
            // 
            this.nudAngle.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudAngle.Location = new System.Drawing.Point(75, 40);
            this.nudAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudAngle.Name = "nudAngle";
            this.nudAngle.Size = new System.Drawing.Size(78, 21);
            this.nudAngle.TabIndex = 10;
            // 
            // cmbWireType
            // 
            this.cmbWireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWireType.FormattingEnabled = true;
            this.cmbWireType.Items.AddRange(new object[] {
            "倒角",
            "弧"});
            this.cmbWireType.Location = new System.Drawing.Point(49, 20);
            this.cmbWireType.Name = "cmbWireType";
            this.cmbWireType.Size = new System.Drawing.Size(49, 20);
            this.cmbWireType.TabIndex = 19;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ckbMiddleArrangement);
            this.groupBox3.Controls.Add(this.nudLeftEv);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.nudDistince);
            this.groupBox3.Controls.Add(this.rdoMiddle);
            this.groupBox3.Controls.Add(this.rdoLeft);
            this.groupBox3.Location = new System.Drawing.Point(5, 87);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(163, 96);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            // 
            // ckbMiddleArrangement
            // 
            this.ckbMiddleArrangement.AutoSize = true;
            this.ckbMiddleArrangement.Location = new System.Drawing.Point(10, -1);
            this.ckbMiddleArrangement.Name = "ckbMiddleArrangement";
            this.ckbMiddleArrangement.Size = new System.Drawing.Size(72, 16);
            this.ckbMiddleArrangement.TabIndex = 7;
            this.ckbMiddleArrangement.Text = "间距布置";
            this.ckbMiddleArrangement.UseVisualStyleBackColor = true;
            this.ckbMiddleArrangement.CheckedChanged += new System.EventHandler(this.ckbMiddleArrangement_CheckedChanged);
            // 
            // nudLeftEv
            // 
            this.nudLeftEv.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudLeftEv.Location = new System.Drawing.Point(75, 66);
            this.nudLeftEv.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudLeftEv.Name = "nudLeftEv";
            this.nudLeftEv.Size = new System.Drawing.Size(78, 21);
            this.nudLeftEv.TabIndex = 6;
            this.nudLeftEv.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "间    距：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "起端偏移：";
            // 
            // nudDistince
            // 
            this.nudDistince.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudDistince.Location = new System.Drawing.Point(75, 17);
            this.nudDistince.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudDistince.Name = "nudDistince";
            this.nudDistince.Size = new System.Drawing.Size(78, 21);
            this.nudDistince.TabIndex = 6;
            this.nudDistince.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // rdoMiddle
            // 
            this.rdoMiddle.AutoSize = true;
            this.rdoMiddle.Location = new System.Drawing.Point(11, 44);
            this.rdoMiddle.Name = "rdoMiddle";
            this.rdoMiddle.Size = new System.Drawing.Size(71, 16);
            this.rdoMiddle.TabIndex = 1;
            this.rdoMiddle.TabStop = true;
            this.rdoMiddle.Text = "中心对齐";
            this.rdoMiddle.UseVisualStyleBackColor = true;
            this.rdoMiddle.CheckedChanged += new System.EventHandler(this.rdoMiddle_CheckedChanged);
            // 
            // rdoLeft
            // 
            this.rdoLeft.AutoSize = true;
            this.rdoLeft.Location = new System.Drawing.Point(85, 44);
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.Size = new System.Drawing.Size(71, 16);
            this.rdoLeft.TabIndex = 0;
            this.rdoLeft.TabStop = true;
            this.rdoLeft.Text = "起端对齐";
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new System.EventHandler(this.rdoLeft_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ckbNumArrangement);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.nudNum);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.nudDistinceRatio);
            this.groupBox4.Location = new System.Drawing.Point(8, 9);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(163, 73);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            // 
            // ckbNumArrangement
            // 
            this.ckbNumArrangement.AutoSize = true;
            this.ckbNumArrangement.Location = new System.Drawing.Point(12, 0);
            this.ckbNumArrangement.Name = "ckbNumArrangement";
            this.ckbNumArrangement.Size = new System.Drawing.Size(72, 16);
            this.ckbNumArrangement.TabIndex = 12;
            this.ckbNumArrangement.Text = "数量布置";
            this.ckbNumArrangement.UseVisualStyleBackColor = true;
            this.ckbNumArrangement.CheckedChanged += new System.EventHandler(this.ckbNumArrangement_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "数    量：";
            // 
            // nudNum
            // 
            this.nudNum.Location = new System.Drawing.Point(75, 18);
            this.nudNum.Name = "nudNum";
            this.nudNum.Size = new System.Drawing.Size(78, 21);
            this.nudNum.TabIndex = 6;
            this.nudNum.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "边 距 比：";
            // 
            // nudDistinceRatio
            // 
            this.nudDistinceRatio.DecimalPlaces = 1;
            this.nudDistinceRatio.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudDistinceRatio.Location = new System.Drawing.Point(75, 43);
            this.nudDistinceRatio.Name = "nudDistinceRatio";
            this.nudDistinceRatio.Size = new System.Drawing.Size(78, 21);
            this.nudDistinceRatio.TabIndex = 11;
            this.nudDistinceRatio.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 25;
            this.label4.Text = "导线：";
            // 
            // btnParameter
            // 
            this.btnParameter.Location = new System.Drawing.Point(103, 19);
            this.btnParameter.Name = "btnParameter";
            this.btnParameter.Size = new System.Drawing.Size(49, 23);
            this.btnParameter.TabIndex = 26;
            this.btnParameter.Text = "参数...";
            this.btnParameter.UseVisualStyleBackColor = true;
            this.btnParameter.Click += new System.EventHandler(this.btnParameter_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.groupBox1.Controls.Add(this.ckbCheckLine);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnParameter);
            this.groupBox1.Controls.Add(this.cmbWireType);
            this.groupBox1.Location = new System.Drawing.Point(5, 288);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(163, 52);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            // 
            // ckbCheckLine
            // 
            this.ckbCheckLine.AutoSize = true;
            this.ckbCheckLine.Location = new System.Drawing.Point(13, 0);
            this.ckbCheckLine.Name = "ckbCheckLine";
            this.ckbCheckLine.Size = new System.Drawing.Size(48, 16);
            this.ckbCheckLine.TabIndex = 27;
            this.ckbCheckLine.Text = "连线";
            this.ckbCheckLine.UseVisualStyleBackColor = true;
            this.ckbCheckLine.CheckedChanged += new System.EventHandler(this.ckbCheckLine_CheckedChanged);
            // 
            // DlgDragLineLayoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(179, 348);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDragLineLayoutForm";
            this.Text = "拉线布置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgDragLineLayoutForm_FormClosing);
            this.Load += new System.EventHandler(this.DlgDragLineLayoutForm_Load);
            this.MouseLeave += new System.EventHandler(this.DlgLineLayoutForm_MouseLeave);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngle)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeftEv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDistince)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDistinceRatio)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Does not call InitializeComponent, so every control field stays null on an instance
        /// built this way.
        /// </summary>
        public DlgDragLineLayoutForm()
        {
        }
        /// <summary>
        /// A MianType of 0 shows the elevation row and makes groupBox2 95 high and the form 376.
        /// Any other value hides the row and shrinks them to 72 and 355.
        /// </summary>
        public DlgDragLineLayoutForm(int MianType, Autodesk.Revit.DB.Document doc)
        {
            InitializeComponent();
            this.Icon = Resources.WelviVioIcon;

            this.doc = doc;
            if (MianType != 0)
            {                
                groupBox2.Height = 72;
                this.Height = 355;
                lbLevelOffet.Visible = false;
                tbLevelOffet.Visible = false;
            }
            else
            {
                groupBox2.Height = 95;
                this.Height = 376;
                lbLevelOffet.Visible = true;
                tbLevelOffet.Visible = true;
            }

            // These defaults run the CheckedChanged handlers and stay in effect when no saved file
            // exists; LoadDlgData then overwrites them.
            ckbNumArrangement.Checked = true;
            rdoLeft.Checked = true;
            ckbCheckLine.Checked = true;
            ckbAngle.Checked = true;
            cmbWireType.SelectedIndex = 0;
                        
            LoadDlgData();

            try
            {
                elevator = Convert.ToDouble(tbLevelOffet.Text);
                if (this.ckbAngle.Checked == true)
                {
                    Ischeck = true;
                }
                else
                {
                    Ischeck = false;
                }
            }
            catch (Exception)
            {

            }
            
        }

        /// <summary>
        /// Resyncs Ischeck with the checkbox whenever the pointer leaves the form.
        /// </summary>
        private void DlgLineLayoutForm_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (this.ckbAngle.Checked == true)
                {
                    Ischeck = true;
                }
                else
                {
                    Ischeck = false;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Writes one value per line. FileMode.Create truncates any earlier file, and the line
        /// order must match the reads in LoadDlgData.
        /// </summary>
        private void SaveDlgData()
        {
            string str = AssistFunc.GetAppRootPath();
            str += "\\UserWork\\";

            string strFile = str + "LampLineEquipLayout.dat";
            System.IO.FileStream txtFile = new System.IO.FileStream(strFile, System.IO.FileMode.Create);
            //写
            System.IO.StreamWriter sw =
                new System.IO.StreamWriter(txtFile);
            string sValue = "";
            sValue = Convert.ToString(nudNum.Value);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(nudDistince.Value);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(nudLeftEv.Value);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(nudDistinceRatio.Value);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(nudAngle.Value);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(ckbAngle.Checked);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(ckbCheckLine.Checked);
            sw.WriteLine(sValue);
            sValue = Convert.ToString(cmbWireType.SelectedIndex);
            sw.WriteLine(sValue);
            // Only the middle option is stored; when it reads back as anything but "True", rdoLeft
            // is selected.
            sValue = Convert.ToString(rdoMiddle.Checked);
            sw.WriteLine(sValue);
            sValue = ckbNumArrangement.Checked.ToString();
            sw.WriteLine(sValue);
            sValue = this.tbLevelOffet.Text;
            sw.WriteLine(sValue);

            // Writes the elevation text a second time. LoadDlgData reads eleven lines, so this
            // twelfth line is not read back.
            sw.WriteLine(sValue);

            ///刷新缓存
            sw.Flush();
            sw.Close();

            ///再关闭文件流
            txtFile.Close();
                     

        }
        /// <summary>
        /// Returns early when the file is absent, leaving the constructor defaults.
        /// Convert.ToDecimal parses using the current culture.
        /// </summary>
        private void LoadDlgData()
        {
            string str = AssistFunc.GetAppRootPath();
            str += "\\UserWork\\";

            string strFile = str + "LampLineEquipLayout.dat";
            if (System.IO.File.Exists(strFile) == false)
                return;

            System.IO.FileStream txtFile = new System.IO.FileStream(strFile, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(txtFile);
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            string sLine = sr.ReadLine();
            // The saved line "5" gives nudNum.Value 5. A value outside the control's
            // Minimum..Maximum range makes the Value setter throw.
            nudNum.Value = Convert.ToDecimal(sLine);
            sLine = sr.ReadLine();
            nudDistince.Value = Convert.ToDecimal(sLine);
            sLine = sr.ReadLine();
            nudLeftEv.Value = Convert.ToDecimal(sLine);
            sLine = sr.ReadLine();
            nudDistinceRatio.Value = Convert.ToDecimal(sLine);
            sLine = sr.ReadLine();
            nudAngle.Value = Convert.ToDecimal(sLine);
            sLine = sr.ReadLine();
            // Any text other than "True", including a missing line, leaves the box unchecked.
            switch (sLine)
            {
                case "True":
                    ckbAngle.Checked = true;
                    break;
                default:
                    ckbAngle.Checked = false;
                    break;
            }
            sLine = sr.ReadLine();
            switch (sLine)
            {
                case "True":
                    ckbCheckLine.Checked = true;
                    break;
                default:
                    ckbCheckLine.Checked = false;
                    break;
            }
            sLine = sr.ReadLine();
            // The index is stored as an integer, so "1" selects the second wire-type item.
            cmbWireType.SelectedIndex = Convert.ToInt32(sLine);
                        
            sLine = sr.ReadLine();
            switch (sLine)
            {
                case "True":
                    rdoMiddle.Checked = true;
                    break;
                default:
                    rdoLeft.Checked = true;
                    break;
            }
            // Sets both checkboxes explicitly so that exactly one arrangement mode is on after
            // loading.
            sLine = sr.ReadLine();
            switch (sLine)
            {
                case "True":
                    ckbNumArrangement.Checked = true;
                    ckbMiddleArrangement.Checked = false;
                    break;
                default:
                    ckbNumArrangement.Checked = false;
                    ckbMiddleArrangement.Checked = true;
                    break;
            }
                        
            sLine = sr.ReadLine();
            // A blank line keeps the text the box already has. A missing line makes sLine null,
            // and Trim then throws.
            if (sLine.Trim() != "")
            {
                this.tbLevelOffet.Text = sLine;
            }
            sr.Close();
            txtFile.Close();

            try
            {
                elevator = Convert.ToDouble(this.tbLevelOffet.Text);
            }
            catch (Exception)
            {

            }
        }

        private void DlgDragLineLayoutForm_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Acts only when the box becomes checked. It then unchecks the spacing box, whose handler
        /// ignores unchecking, so the two handlers do not call each other back and forth.
        /// </summary>
        private void ckbNumArrangement_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbNumArrangement.Checked)
            {
                nudNum.Enabled = true;
                nudDistince.Enabled = false;
                rdoLeft.Enabled = false;
                rdoMiddle.Enabled = false;
                nudLeftEv.Enabled = false;
                nudDistinceRatio.Enabled = true;
                ckbMiddleArrangement.Checked = false;
            }
        }
        /// <summary>
        /// Mirror of the count handler: spacing mode enables distance, alignment and start offset,
        /// and disables count and ratio.
        /// </summary>
        private void ckbMiddleArrangement_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbMiddleArrangement.Checked)
            {
                nudNum.Enabled = false;
                nudDistince.Enabled = true;
                rdoLeft.Enabled = true;
                rdoMiddle.Enabled = true;
                nudLeftEv.Enabled = true;
                nudDistinceRatio.Enabled = false;
                ckbNumArrangement.Checked = false;
            }
        }
        /// <summary>
        /// Ignores the Checked value, so it runs both when this option is selected and when it is
        /// cleared.
        /// </summary>
        private void rdoMiddle_CheckedChanged(object sender, EventArgs e)
        {
            nudLeftEv.Enabled = false;
        }
        private void rdoLeft_CheckedChanged(object sender, EventArgs e)
        {
            nudLeftEv.Enabled = true;
        }
        private void ckbCheckLine_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbCheckLine.Checked)
            {
                cmbWireType.Enabled = true;
                btnParameter.Enabled = true;
            }
            else
            {
                cmbWireType.Enabled = false;
                btnParameter.Enabled = false;
            }
        }
        /// <summary>
        /// When the box is checked, the manual angle input is disabled and Ischeck becomes true;
        /// unchecking reverses both.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbAngle.Checked)
            {
                nudAngle.Enabled = false;
                Ischeck = true;
            }
            else
            {
                nudAngle.Enabled = true;
                Ischeck = false;
            }
        }
        /// <summary>
        /// Settings are saved on every close, whatever the close reason.
        /// </summary>
        private void DlgDragLineLayoutForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDlgData();
        }
        private void btnParameter_Click(object sender, EventArgs e)
        {
            // Opens the wire parameter dialog modally for the same document.
            WelviVio.Revit.MEP.Command.WireParamForm wirefrm = new WelviVio.Revit.MEP.Command.WireParamForm(doc, WelviVio.Revit.MEP.Public.EnumFormMode.Mode);
            wirefrm.ShowDialog();
        }
        /// <summary>
        /// Character 8 is backspace. Every other key outside '0'..'9' is marked handled, so minus
        /// signs and decimal points cannot be typed.
        /// </summary>
        private void tbLevelOffet_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8)//判断输入的字符是不是允许的
                if (e.KeyChar < '0' || e.KeyChar > '9')
                    e.Handled = true;   
        }
    }
}
