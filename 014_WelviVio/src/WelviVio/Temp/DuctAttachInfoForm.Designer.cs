namespace WelviVio.Temp
{
    partial class DuctAttachInfoForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.hyInplaceTextBox1 = new WelviVio.Controls.HYInplaceTextBox();
            this.hyGridView1 = new WelviVio.Controls.HYGridView();
            this.AttachObjName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AttachObjValue = new WelviVio.Controls.HYGridViewNumbericColumn();
            ((System.ComponentModel.ISupportInitialize)(this.hyGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(355, 199);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(274, 199);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // hyInplaceTextBox1
            // 
            this.hyInplaceTextBox1.Efficacious = -1;
            this.hyInplaceTextBox1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyInplaceTextBox1.IsEmpty = true;
            this.hyInplaceTextBox1.IsInt = WelviVio.Controls.NumberType._Float;
            this.hyInplaceTextBox1.IsInteger = false;
            this.hyInplaceTextBox1.IsNumber = WelviVio.Controls.InputSelection._Number;
            this.hyInplaceTextBox1.IsPositive = WelviVio.Controls.SymbolSelect._Positive;
            this.hyInplaceTextBox1.IsRecord = false;
            this.hyInplaceTextBox1.IsRemoveZero = true;
            this.hyInplaceTextBox1.Location = new System.Drawing.Point(342, 49);
            this.hyInplaceTextBox1.Multiline = true;
            this.hyInplaceTextBox1.Name = "hyInplaceTextBox1";
            this.hyInplaceTextBox1.Prefix = "";
            this.hyInplaceTextBox1.Size = new System.Drawing.Size(69, 21);
            this.hyInplaceTextBox1.TabIndex = 2;
            this.hyInplaceTextBox1.Visible = false;
            // 
            // hyGridView1
            // 
            this.hyGridView1.AllowUserToAddRows = false;
            this.hyGridView1.AllowUserToDeleteRows = false;
            this.hyGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))));
            this.hyGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.hyGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hyGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.hyGridView1.ColumnHeadersHeight = 32;
            this.hyGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AttachObjName,
            this.AttachObjValue});
            this.hyGridView1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(129)))), ((int)(((byte)(189)))));
            this.hyGridView1.Location = new System.Drawing.Point(13, 13);
            this.hyGridView1.Name = "hyGridView1";
            this.hyGridView1.RowHeadersWidth = 32;
            this.hyGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            this.hyGridView1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.hyGridView1.RowTemplate.Height = 24;
            this.hyGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.hyGridView1.ShowRowErrors = false;
            this.hyGridView1.Size = new System.Drawing.Size(417, 181);
            this.hyGridView1.TabIndex = 0;
            this.hyGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.hyGridView1_CellClick);
            this.hyGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.hyGridView1_CellValueChanged);
            // 
            // AttachObjName
            // 
            this.AttachObjName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AttachObjName.FillWeight = 200F;
            this.AttachObjName.HeaderText = "名称";
            this.AttachObjName.MinimumWidth = 200;
            this.AttachObjName.Name = "AttachObjName";
            this.AttachObjName.ReadOnly = true;
            this.AttachObjName.Width = 300;
            // 
            // AttachObjValue
            // 
            this.AttachObjValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AttachObjValue.HeaderText = "局阻系数 或局阻";
            this.AttachObjValue.IsInt = false;
            this.AttachObjValue.IsPositive = true;
            this.AttachObjValue.MinimumWidth = 50;
            this.AttachObjValue.Name = "AttachObjValue";
            this.AttachObjValue.ReadOnly = true;
            this.AttachObjValue.Width = 60;
            // 
            // DuctAttachInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 227);
            this.Controls.Add(this.hyInplaceTextBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.hyGridView1);
            this.Name = "DuctAttachInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "局阻信息";
            ((System.ComponentModel.ISupportInitialize)(this.hyGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private WelviVio.Controls.HYGridView hyGridView1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private WelviVio.Controls.HYInplaceTextBox hyInplaceTextBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn AttachObjName;
        private WelviVio.Controls.HYGridViewNumbericColumn AttachObjValue;
    }
}
