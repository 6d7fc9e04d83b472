namespace WelviVio.HVAC
{
    partial class FrmDefinePipes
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDefinePipes));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboWxdj = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnEnsure = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtMaxDia = new WelviVio.Controls.HYTextBox();
            this.dgvFirePtNumInfo = new System.Windows.Forms.DataGridView();
            this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPtnum = new WelviVio.Controls.HYGridViewNumbericColumn();
            this.ColDanId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiameter = new WelviVio.Controls.HYGridViewNumbericColumn();
            this.colAddInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFirePtNumInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "危险等级：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "最大管径(mm)：";
            // 
            // cboWxdj
            // 
            this.cboWxdj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWxdj.FormattingEnabled = true;
            this.cboWxdj.Location = new System.Drawing.Point(98, 11);
            this.cboWxdj.Name = "cboWxdj";
            this.cboWxdj.Size = new System.Drawing.Size(143, 20);
            this.cboWxdj.TabIndex = 2;
            this.cboWxdj.SelectedIndexChanged += new System.EventHandler(this.cboWxdj_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(182, 63);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(27, 27);
            this.btnAdd.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnAdd, "添加一条新数据");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(214, 63);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(27, 27);
            this.btnDelete.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnDelete, "删除选中行数据");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.MouseEnter += new System.EventHandler(this.btnDelete_MouseEnter);
            this.btnDelete.MouseLeave += new System.EventHandler(this.btnDelete_MouseLeave);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(176, 295);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(65, 25);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "取消";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            this.btnExit.MouseEnter += new System.EventHandler(this.btnDelete_MouseEnter);
            this.btnExit.MouseLeave += new System.EventHandler(this.btnDelete_MouseLeave);
            // 
            // btnEnsure
            // 
            this.btnEnsure.Location = new System.Drawing.Point(105, 295);
            this.btnEnsure.Name = "btnEnsure";
            this.btnEnsure.Size = new System.Drawing.Size(65, 25);
            this.btnEnsure.TabIndex = 8;
            this.btnEnsure.Text = "确定";
            this.btnEnsure.UseVisualStyleBackColor = true;
            this.btnEnsure.Click += new System.EventHandler(this.btnEnsure_Click);
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(5, 295);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(65, 25);
            this.btnModify.TabIndex = 10;
            this.btnModify.Text = "选管线<";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // txtMaxDia
            // 
            this.txtMaxDia.Efficacious = -1;
            this.txtMaxDia.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMaxDia.IsEmpty = false;
            this.txtMaxDia.IsInputMinus = true;
            this.txtMaxDia.IsInputPlus = false;
            this.txtMaxDia.IsRecord = false;
            this.txtMaxDia.IsRemoveZero = true;
            this.txtMaxDia.Location = new System.Drawing.Point(98, 37);
            this.txtMaxDia.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtMaxDia.Name = "txtMaxDia";
            this.txtMaxDia.Prefix = "";
            this.txtMaxDia.Size = new System.Drawing.Size(143, 21);
            this.txtMaxDia.TabIndex = 9;
            // 
            // dgvFirePtNumInfo
            // 
            this.dgvFirePtNumInfo.AllowUserToResizeColumns = false;
            this.dgvFirePtNumInfo.AllowUserToResizeRows = false;
            this.dgvFirePtNumInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFirePtNumInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colId,
            this.colPtnum,
            this.ColDanId,
            this.colDiameter,
            this.colAddInfo});
            this.dgvFirePtNumInfo.Location = new System.Drawing.Point(7, 92);
            this.dgvFirePtNumInfo.MultiSelect = false;
            this.dgvFirePtNumInfo.Name = "dgvFirePtNumInfo";
            this.dgvFirePtNumInfo.RowHeadersVisible = false;
            this.dgvFirePtNumInfo.RowTemplate.Height = 23;
            this.dgvFirePtNumInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFirePtNumInfo.Size = new System.Drawing.Size(234, 197);
            this.dgvFirePtNumInfo.TabIndex = 6;
            this.dgvFirePtNumInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFirePtNumInfo_CellClick);
            this.dgvFirePtNumInfo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvFirePtNumInfo_CellValidating);
            // 
            // colId
            // 
            this.colId.DataPropertyName = "Id";
            this.colId.HeaderText = "id";
            this.colId.Name = "colId";
            this.colId.Visible = false;
            // 
            // colPtnum
            // 
            this.colPtnum.DataPropertyName = "sprinklerNum";
            dataGridViewCellStyle1.Format = "G4";
            dataGridViewCellStyle1.NullValue = "0";
            this.colPtnum.DefaultCellStyle = dataGridViewCellStyle1;
            this.colPtnum.HeaderText = "喷头数量";
            this.colPtnum.IsInt = true;
            this.colPtnum.IsPositive = true;
            this.colPtnum.Name = "colPtnum";
            this.colPtnum.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPtnum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPtnum.ValueRange = new WelviVio.Controls.MostValue(0D, 0D);
            this.colPtnum.Width = 110;
            // 
            // ColDanId
            // 
            this.ColDanId.DataPropertyName = "dangerId";
            this.ColDanId.HeaderText = "危险等级id";
            this.ColDanId.Name = "ColDanId";
            this.ColDanId.Visible = false;
            this.ColDanId.Width = 130;
            // 
            // colDiameter
            // 
            this.colDiameter.DataPropertyName = "Diameter";
            dataGridViewCellStyle2.Format = "G4";
            dataGridViewCellStyle2.NullValue = "0";
            this.colDiameter.DefaultCellStyle = dataGridViewCellStyle2;
            this.colDiameter.HeaderText = "管径(mm)";
            this.colDiameter.IsInt = true;
            this.colDiameter.IsPositive = true;
            this.colDiameter.Name = "colDiameter";
            this.colDiameter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDiameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colDiameter.ValueRange = new WelviVio.Controls.MostValue(0D, 0D);
            this.colDiameter.Width = 120;
            // 
            // colAddInfo
            // 
            this.colAddInfo.DataPropertyName = "addInfo";
            this.colAddInfo.HeaderText = "是否为新添加";
            this.colAddInfo.Name = "colAddInfo";
            this.colAddInfo.Visible = false;
            // 
            // FrmDefinePipes
            // 
            this.AcceptButton = this.btnEnsure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(250, 327);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.txtMaxDia);
            this.Controls.Add(this.btnEnsure);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.dgvFirePtNumInfo);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.cboWxdj);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDefinePipes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "喷头数确定管径";
            this.Load += new System.EventHandler(this.FrmDefinePipes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFirePtNumInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboWxdj;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridView dgvFirePtNumInfo;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnEnsure;
        private WelviVio.Controls.HYTextBox txtMaxDia;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colId;
        private WelviVio.Controls.HYGridViewNumbericColumn colPtnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDanId;
        private WelviVio.Controls.HYGridViewNumbericColumn colDiameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAddInfo;
    }
}
