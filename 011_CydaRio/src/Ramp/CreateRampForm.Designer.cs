namespace CydaRio.Ramp
{
    partial class CreateRampForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBoardStyle = new global::Assist.HYComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbBottomElevation = new System.Windows.Forms.TextBox();
            this.tbTopElevation = new System.Windows.Forms.TextBox();
            this.cmbBottomLevel = new global::Assist.HYComboBox();
            this.cmbTopLevel = new global::Assist.HYComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbRightWidth = new System.Windows.Forms.TextBox();
            this.tbLeftWidth = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdbTopToBottom = new System.Windows.Forms.RadioButton();
            this.rdbBottomToTop = new System.Windows.Forms.RadioButton();
            this.btnNagtive = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            this.dgvSegmentSInfo = new MyDataGridView();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BottomElevation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopElevation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LeftWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RightWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectiveLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Gradient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Radius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Angle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSegmentSInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(418, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "底板类型：";
            // 
            // cmbBoardStyle
            // 
            this.cmbBoardStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoardStyle.FormattingEnabled = true;
            this.cmbBoardStyle.Location = new System.Drawing.Point(486, 8);
            this.cmbBoardStyle.Name = "cmbBoardStyle";
            this.cmbBoardStyle.Size = new System.Drawing.Size(179, 20);
            this.cmbBoardStyle.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbBottomElevation);
            this.groupBox1.Controls.Add(this.tbTopElevation);
            this.groupBox1.Controls.Add(this.cmbBottomLevel);
            this.groupBox1.Controls.Add(this.cmbTopLevel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(419, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(246, 94);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "坡道标高";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(229, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "m";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "m";
            // 
            // tbBottomElevation
            // 
            this.tbBottomElevation.Location = new System.Drawing.Point(170, 56);
            this.tbBottomElevation.Name = "tbBottomElevation";
            this.tbBottomElevation.Size = new System.Drawing.Size(55, 21);
            this.tbBottomElevation.TabIndex = 5;
            this.tbBottomElevation.TextChanged += new System.EventHandler(this.tbBottomElevation_TextChanged);
            this.tbBottomElevation.Validating += new System.ComponentModel.CancelEventHandler(this.tbBottomElevation_Validating);
            // 
            // tbTopElevation
            // 
            this.tbTopElevation.Location = new System.Drawing.Point(170, 23);
            this.tbTopElevation.Name = "tbTopElevation";
            this.tbTopElevation.Size = new System.Drawing.Size(55, 21);
            this.tbTopElevation.TabIndex = 4;
            this.tbTopElevation.TextChanged += new System.EventHandler(this.tbTopElevation_TextChanged);
            this.tbTopElevation.Validating += new System.ComponentModel.CancelEventHandler(this.tbTopElevation_Validating);
            // 
            // cmbBottomLevel
            // 
            this.cmbBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBottomLevel.FormattingEnabled = true;
            this.cmbBottomLevel.Location = new System.Drawing.Point(47, 57);
            this.cmbBottomLevel.Name = "cmbBottomLevel";
            this.cmbBottomLevel.Size = new System.Drawing.Size(110, 20);
            this.cmbBottomLevel.TabIndex = 3;
            this.cmbBottomLevel.SelectedIndexChanged += new System.EventHandler(this.cmbBottomLevel_SelectedIndexChanged);
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(47, 23);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(110, 20);
            this.cmbTopLevel.TabIndex = 2;
            this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "底：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "顶：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.tbRightWidth);
            this.groupBox2.Controls.Add(this.tbLeftWidth);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(419, 149);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(150, 92);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "坡道宽度";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(123, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 11;
            this.label8.Text = "mm";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(123, 27);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 10;
            this.label9.Text = "mm";
            // 
            // tbRightWidth
            // 
            this.tbRightWidth.Location = new System.Drawing.Point(47, 55);
            this.tbRightWidth.Name = "tbRightWidth";
            this.tbRightWidth.Size = new System.Drawing.Size(70, 21);
            this.tbRightWidth.TabIndex = 9;
            this.tbRightWidth.TextChanged += new System.EventHandler(this.tbRightWidth_TextChanged);
            this.tbRightWidth.Validating += new System.ComponentModel.CancelEventHandler(this.tbRightWidth_Validating);
            // 
            // tbLeftWidth
            // 
            this.tbLeftWidth.Location = new System.Drawing.Point(47, 21);
            this.tbLeftWidth.Name = "tbLeftWidth";
            this.tbLeftWidth.Size = new System.Drawing.Size(70, 21);
            this.tbLeftWidth.TabIndex = 8;
            this.tbLeftWidth.TextChanged += new System.EventHandler(this.tbLeftWidth_TextChanged);
            this.tbLeftWidth.Validating += new System.ComponentModel.CancelEventHandler(this.tbLeftWidth_Validating);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 59);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "右：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "左：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdbTopToBottom);
            this.groupBox3.Controls.Add(this.rdbBottomToTop);
            this.groupBox3.Location = new System.Drawing.Point(576, 149);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(89, 92);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "编辑方向";
            this.groupBox3.Visible = false;
            // 
            // rdbTopToBottom
            // 
            this.rdbTopToBottom.AutoSize = true;
            this.rdbTopToBottom.Location = new System.Drawing.Point(11, 58);
            this.rdbTopToBottom.Name = "rdbTopToBottom";
            this.rdbTopToBottom.Size = new System.Drawing.Size(71, 16);
            this.rdbTopToBottom.TabIndex = 1;
            this.rdbTopToBottom.Text = "从顶到底";
            this.rdbTopToBottom.UseVisualStyleBackColor = true;
            // 
            // rdbBottomToTop
            // 
            this.rdbBottomToTop.AutoSize = true;
            this.rdbBottomToTop.Checked = true;
            this.rdbBottomToTop.Location = new System.Drawing.Point(11, 24);
            this.rdbBottomToTop.Name = "rdbBottomToTop";
            this.rdbBottomToTop.Size = new System.Drawing.Size(71, 16);
            this.rdbBottomToTop.TabIndex = 0;
            this.rdbBottomToTop.TabStop = true;
            this.rdbBottomToTop.Text = "从底到顶";
            this.rdbBottomToTop.UseVisualStyleBackColor = true;
            this.rdbBottomToTop.CheckedChanged += new System.EventHandler(this.rbBottomToTop_CheckedChanged);
            // 
            // btnNagtive
            // 
            this.btnNagtive.Location = new System.Drawing.Point(419, 256);
            this.btnNagtive.Name = "btnNagtive";
            this.btnNagtive.Size = new System.Drawing.Size(75, 23);
            this.btnNagtive.TabIndex = 7;
            this.btnNagtive.Text = "反  向";
            this.btnNagtive.UseVisualStyleBackColor = true;
            this.btnNagtive.Click += new System.EventHandler(this.btnNagtive_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(485, 432);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(590, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnMerge
            // 
            this.btnMerge.Enabled = false;
            this.btnMerge.Location = new System.Drawing.Point(7, 432);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(75, 23);
            this.btnMerge.TabIndex = 36;
            this.btnMerge.Text = "合并";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // dgvSegmentSInfo
            // 
            this.dgvSegmentSInfo.AllowUserToAddRows = false;
            this.dgvSegmentSInfo.AllowUserToDeleteRows = false;
            this.dgvSegmentSInfo.AllowUserToResizeColumns = false;
            this.dgvSegmentSInfo.AllowUserToResizeRows = false;
            this.dgvSegmentSInfo.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSegmentSInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSegmentSInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSegmentSInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Number,
            this.BottomElevation,
            this.TopElevation,
            this.LeftWidth,
            this.RightWidth,
            this.ProjectiveLength,
            this.Gradient,
            this.LineType,
            this.Radius,
            this.Angle,
            this.Count});
            this.dgvSegmentSInfo.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSegmentSInfo.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvSegmentSInfo.Location = new System.Drawing.Point(7, 284);
            this.dgvSegmentSInfo.Name = "dgvSegmentSInfo";
            this.dgvSegmentSInfo.RowHeadersVisible = false;
            this.dgvSegmentSInfo.RowTemplate.Height = 20;
            this.dgvSegmentSInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSegmentSInfo.Size = new System.Drawing.Size(657, 144);
            this.dgvSegmentSInfo.StandardTab = true;
            this.dgvSegmentSInfo.TabIndex = 35;
            this.dgvSegmentSInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSegmentSInfo_CellClick);
            this.dgvSegmentSInfo.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvSegmentSInfo_EditingControlShowing);
            this.dgvSegmentSInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvSegmentSInfo_KeyPress);
            this.dgvSegmentSInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvSegmentSInfo_MouseUp);
            // 
            // Number
            // 
            this.Number.HeaderText = "序号";
            this.Number.Name = "Number";
            this.Number.ReadOnly = true;
            this.Number.ToolTipText = "选择连续相同底色的记录可以进行合并";
            this.Number.Width = 40;
            // 
            // BottomElevation
            // 
            this.BottomElevation.HeaderText = "起点标高";
            this.BottomElevation.Name = "BottomElevation";
            this.BottomElevation.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.BottomElevation.ToolTipText = "单位(m)";
            this.BottomElevation.Width = 65;
            // 
            // TopElevation
            // 
            this.TopElevation.HeaderText = "终点标高";
            this.TopElevation.Name = "TopElevation";
            this.TopElevation.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TopElevation.ToolTipText = "单位(m)";
            this.TopElevation.Width = 65;
            // 
            // LeftWidth
            // 
            this.LeftWidth.HeaderText = "左宽";
            this.LeftWidth.Name = "LeftWidth";
            this.LeftWidth.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.LeftWidth.ToolTipText = "单位(mm)";
            this.LeftWidth.Width = 65;
            // 
            // RightWidth
            // 
            this.RightWidth.HeaderText = "右宽";
            this.RightWidth.Name = "RightWidth";
            this.RightWidth.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RightWidth.ToolTipText = "单位(mm)";
            this.RightWidth.Width = 65;
            // 
            // ProjectiveLength
            // 
            this.ProjectiveLength.HeaderText = "投影";
            this.ProjectiveLength.Name = "ProjectiveLength";
            this.ProjectiveLength.ReadOnly = true;
            this.ProjectiveLength.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ProjectiveLength.ToolTipText = "单位(mm)";
            this.ProjectiveLength.Width = 55;
            // 
            // Gradient
            // 
            this.Gradient.HeaderText = "坡度";
            this.Gradient.Name = "Gradient";
            this.Gradient.ReadOnly = true;
            this.Gradient.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Gradient.ToolTipText = "单位(%)";
            this.Gradient.Width = 55;
            // 
            // LineType
            // 
            this.LineType.HeaderText = "线形";
            this.LineType.Name = "LineType";
            this.LineType.ReadOnly = true;
            this.LineType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.LineType.Width = 55;
            // 
            // Radius
            // 
            this.Radius.HeaderText = "半径";
            this.Radius.Name = "Radius";
            this.Radius.ReadOnly = true;
            this.Radius.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Radius.ToolTipText = "单位(mm)";
            this.Radius.Width = 55;
            // 
            // Angle
            // 
            this.Angle.HeaderText = "角度";
            this.Angle.Name = "Angle";
            this.Angle.ReadOnly = true;
            this.Angle.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Angle.ToolTipText = "单位(°)";
            this.Angle.Width = 55;
            // 
            // Count
            // 
            this.Count.HeaderText = "分段数";
            this.Count.Name = "Count";
            this.Count.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Count.ToolTipText = "输入数字点击回车生效";
            this.Count.Width = 60;
            // 
            // CreateRampForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 462);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.dgvSegmentSInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnNagtive);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmbBoardStyle);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateRampForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "创建坡道";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSegmentSInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private global::Assist.HYComboBox cmbBoardStyle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbBottomElevation;
        private System.Windows.Forms.TextBox tbTopElevation;
        private global::Assist.HYComboBox cmbBottomLevel;
        private global::Assist.HYComboBox cmbTopLevel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnNagtive;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbRightWidth;
        private System.Windows.Forms.TextBox tbLeftWidth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rdbTopToBottom;
        private System.Windows.Forms.RadioButton rdbBottomToTop;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private MyDataGridView dgvSegmentSInfo;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn BottomElevation;
        private System.Windows.Forms.DataGridViewTextBoxColumn TopElevation;
        private System.Windows.Forms.DataGridViewTextBoxColumn LeftWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn RightWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectiveLength;
        private System.Windows.Forms.DataGridViewTextBoxColumn Gradient;
        private System.Windows.Forms.DataGridViewTextBoxColumn LineType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Radius;
        private System.Windows.Forms.DataGridViewTextBoxColumn Angle;
        private System.Windows.Forms.DataGridViewTextBoxColumn Count;
    }
}
