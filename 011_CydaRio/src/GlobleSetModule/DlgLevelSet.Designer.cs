namespace CydaRio.GlobleSetModule
{
    partial class DlgLevelSet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLevelSet));
            this.lvLevels = new System.Windows.Forms.ListView();
            this.LevelName = new System.Windows.Forms.ColumnHeader();
            this.Elevation = new System.Windows.Forms.ColumnHeader();
            this.Height = new System.Windows.Forms.ColumnHeader();
            this.SymType = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbHeight = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMultModify = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.cmbSymType = new System.Windows.Forms.ComboBox();
            this.tbEle = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbSetEle = new System.Windows.Forms.RadioButton();
            this.rbSetHeight = new System.Windows.Forms.RadioButton();
            this.btnAddDown = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvLevels
            // 
            this.lvLevels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LevelName,
            this.Elevation,
            this.Height,
            this.SymType});
            this.lvLevels.FullRowSelect = true;
            this.lvLevels.GridLines = true;
            this.lvLevels.HideSelection = false;
            this.lvLevels.Location = new System.Drawing.Point(12, 12);
            this.lvLevels.Name = "lvLevels";
            this.lvLevels.ShowItemToolTips = true;
            this.lvLevels.Size = new System.Drawing.Size(403, 223);
            this.lvLevels.TabIndex = 0;
            this.lvLevels.UseCompatibleStateImageBehavior = false;
            this.lvLevels.View = System.Windows.Forms.View.Details;
            this.lvLevels.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvLevels_ItemSelectionChanged);
            this.lvLevels.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvLevels_MouseDown);
            this.lvLevels.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvLevels_MouseUp);
            // 
            // LevelName
            // 
            this.LevelName.Text = "层名";
            this.LevelName.Width = 83;
            // 
            // Elevation
            // 
            this.Elevation.Text = "底标高";
            this.Elevation.Width = 55;
            // 
            // Height
            // 
            this.Height.Text = "层高";
            this.Height.Width = 65;
            // 
            // SymType
            // 
            this.SymType.Text = "标头样式";
            this.SymType.Width = 122;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "楼层名称";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(69, 20);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(100, 21);
            this.tbName.TabIndex = 2;
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(175, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "楼层高度";
            // 
            // tbHeight
            // 
            this.tbHeight.Location = new System.Drawing.Point(238, 51);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new System.Drawing.Size(85, 21);
            this.tbHeight.TabIndex = 2;
            this.tbHeight.Leave += new System.EventHandler(this.tbHeight_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnMultModify);
            this.groupBox1.Controls.Add(this.btnApply);
            this.groupBox1.Controls.Add(this.cmbSymType);
            this.groupBox1.Controls.Add(this.tbEle);
            this.groupBox1.Controls.Add(this.tbHeight);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbName);
            this.groupBox1.Location = new System.Drawing.Point(12, 241);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 81);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "楼层信息";
            // 
            // btnMultModify
            // 
            this.btnMultModify.Enabled = false;
            this.btnMultModify.Location = new System.Drawing.Point(325, 20);
            this.btnMultModify.Name = "btnMultModify";
            this.btnMultModify.Size = new System.Drawing.Size(75, 23);
            this.btnMultModify.TabIndex = 8;
            this.btnMultModify.Text = "批量修改";
            this.btnMultModify.UseVisualStyleBackColor = true;
            this.btnMultModify.Click += new System.EventHandler(this.btnMultModify_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(325, 49);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cmbSymType
            // 
            this.cmbSymType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSymType.FormattingEnabled = true;
            this.cmbSymType.Location = new System.Drawing.Point(69, 51);
            this.cmbSymType.Name = "cmbSymType";
            this.cmbSymType.Size = new System.Drawing.Size(100, 20);
            this.cmbSymType.TabIndex = 4;
            // 
            // tbEle
            // 
            this.tbEle.Location = new System.Drawing.Point(238, 20);
            this.tbEle.Name = "tbEle";
            this.tbEle.Size = new System.Drawing.Size(85, 21);
            this.tbEle.TabIndex = 2;
            this.tbEle.Leave += new System.EventHandler(this.tbEle_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(175, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "底 标 高";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "标头样式";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(12, 328);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "向上添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(176, 328);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 4;
            this.btnDel.Text = "删除楼层";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(258, 328);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 328);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rbSetEle
            // 
            this.rbSetEle.AutoSize = true;
            this.rbSetEle.Location = new System.Drawing.Point(58, 181);
            this.rbSetEle.Name = "rbSetEle";
            this.rbSetEle.Size = new System.Drawing.Size(59, 16);
            this.rbSetEle.TabIndex = 7;
            this.rbSetEle.Text = "设标高";
            this.rbSetEle.UseVisualStyleBackColor = true;
            this.rbSetEle.Visible = false;
            this.rbSetEle.CheckedChanged += new System.EventHandler(this.rbSetEle_CheckedChanged);
            // 
            // rbSetHeight
            // 
            this.rbSetHeight.AutoSize = true;
            this.rbSetHeight.Checked = true;
            this.rbSetHeight.Location = new System.Drawing.Point(119, 181);
            this.rbSetHeight.Name = "rbSetHeight";
            this.rbSetHeight.Size = new System.Drawing.Size(59, 16);
            this.rbSetHeight.TabIndex = 7;
            this.rbSetHeight.TabStop = true;
            this.rbSetHeight.Text = "设层高";
            this.rbSetHeight.UseVisualStyleBackColor = true;
            this.rbSetHeight.Visible = false;
            this.rbSetHeight.CheckedChanged += new System.EventHandler(this.rbSetHeight_CheckedChanged);
            // 
            // btnAddDown
            // 
            this.btnAddDown.Location = new System.Drawing.Point(94, 328);
            this.btnAddDown.Name = "btnAddDown";
            this.btnAddDown.Size = new System.Drawing.Size(75, 23);
            this.btnAddDown.TabIndex = 7;
            this.btnAddDown.Text = "向下添加";
            this.btnAddDown.UseVisualStyleBackColor = true;
            this.btnAddDown.Click += new System.EventHandler(this.btnAddDown_Click);
            // 
            // DlgLevelSet
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 366);
            this.Controls.Add(this.btnAddDown);
            this.Controls.Add(this.rbSetHeight);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.rbSetEle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lvLevels);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLevelSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "楼层设置";
            this.Load += new System.EventHandler(this.DlgLevelSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lvLevels;
        private System.Windows.Forms.ColumnHeader LevelName;
        private System.Windows.Forms.ColumnHeader Elevation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbHeight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbSymType;
        private System.Windows.Forms.ColumnHeader Height;
        private System.Windows.Forms.ColumnHeader SymType;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TextBox tbEle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbSetHeight;
        private System.Windows.Forms.RadioButton rbSetEle;
        private System.Windows.Forms.Button btnAddDown;
        private System.Windows.Forms.Button btnMultModify;
    }
}
