namespace WelviVio.Revit.MEP.Calculator
{
    partial class DlgCreateRoomTag
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvRoomKeyInfo = new System.Windows.Forms.DataGridView();
            this.KID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.KeyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.tipBtn = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoomKeyInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(353, 14);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(25, 25);
            this.btnModify.TabIndex = 15;
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            this.btnModify.MouseEnter += new System.EventHandler(this.btnModify_MouseEnter);
            // 
            // btnSure
            // 
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSure.Location = new System.Drawing.Point(206, 298);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(65, 25);
            this.btnSure.TabIndex = 14;
            this.btnSure.Text = "创建标记";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(344, 298);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 13;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(322, 14);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(25, 25);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.MouseEnter += new System.EventHandler(this.btnAdd_MouseEnter);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(384, 14);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 11;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.MouseEnter += new System.EventHandler(this.btnDelete_MouseEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "房间名称与房间类型对应关系设置：";
            // 
            // dgvRoomKeyInfo
            // 
            this.dgvRoomKeyInfo.AllowUserToAddRows = false;
            this.dgvRoomKeyInfo.AllowUserToDeleteRows = false;
            this.dgvRoomKeyInfo.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(219, 229, 241);
            this.dgvRoomKeyInfo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRoomKeyInfo.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvRoomKeyInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRoomKeyInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KID,
            this.TypeName,
            this.TypeID,
            this.KeyName});
            this.dgvRoomKeyInfo.GridColor = System.Drawing.Color.FromArgb(79, 129, 189);
            this.dgvRoomKeyInfo.Location = new System.Drawing.Point(11, 44);
            this.dgvRoomKeyInfo.MultiSelect = false;
            this.dgvRoomKeyInfo.Name = "dgvRoomKeyInfo";
            this.dgvRoomKeyInfo.RowHeadersVisible = false;
            this.dgvRoomKeyInfo.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgvRoomKeyInfo.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRoomKeyInfo.RowTemplate.Height = 23;
            this.dgvRoomKeyInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRoomKeyInfo.ShowRowErrors = false;
            this.dgvRoomKeyInfo.Size = new System.Drawing.Size(398, 245);
            this.dgvRoomKeyInfo.TabIndex = 16;
            this.toolTip1.SetToolTip(this.dgvRoomKeyInfo, "双击\"房间类型\"单元格,弹出详细列表及信息,\r\n可选择合适的类型,\r\n单击\"房间名称关键词\"进入单元格编辑状态,可\r\n直接修改关键词,如果多个关键词，用“，”隔开\r\n");
            this.dgvRoomKeyInfo.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvRoomKeyInfo_CellBeginEdit);
            this.dgvRoomKeyInfo.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRoomKeyInfo_CellDoubleClick);
            this.dgvRoomKeyInfo.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRoomKeyInfo_CellEndEdit);
            this.dgvRoomKeyInfo.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRoomKeyInfo_CellMouseLeave);
            this.dgvRoomKeyInfo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvRoomKeyInfo_CellValidating);
            // 
            // KID
            // 
            this.KID.DataPropertyName = "KID";
            this.KID.HeaderText = "关键字ID";
            this.KID.Name = "KID";
            this.KID.Visible = false;
            // 
            // TypeName
            // 
            this.TypeName.DataPropertyName = "TypeName";
            this.TypeName.HeaderText = "房间类型";
            this.TypeName.Name = "TypeName";
            this.TypeName.Width = 217;
            // 
            // TypeID
            // 
            this.TypeID.DataPropertyName = "TypeID";
            this.TypeID.HeaderText = "房间类型ID";
            this.TypeID.Name = "TypeID";
            this.TypeID.Visible = false;
            // 
            // KeyName
            // 
            this.KeyName.DataPropertyName = "KeyName";
            this.KeyName.HeaderText = "房间名称关键字";
            this.KeyName.Name = "KeyName";
            this.KeyName.Width = 177;
            // 
            // toolTip1
            // 
            this.toolTip1.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.toolTip1_Draw);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(275, 298);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 25);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DlgCreateRoomTag
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(420, 333);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvRoomKeyInfo);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCreateRoomTag";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "创建房间照明标记";
            this.Load += new System.EventHandler(this.DlgCreateRoomTag_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoomKeyInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvRoomKeyInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.DataGridViewTextBoxColumn KID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn KeyName;
        private System.Windows.Forms.ToolTip tipBtn;
    }
}
