namespace WelviVio.HVAC
{
    partial class SystemTypeManageForm
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemTypeManageForm));
            this.listBoxSystemManage = new System.Windows.Forms.ListBox();
            this.buttonInput = new System.Windows.Forms.Button();
            this.buttonOutput = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonESC = new System.Windows.Forms.Button();
            this.buttonNewSystem = new System.Windows.Forms.Button();
            this.buttonUpdata = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxSystemManage
            // 
            this.listBoxSystemManage.FormattingEnabled = true;
            this.listBoxSystemManage.ItemHeight = 12;
            this.listBoxSystemManage.Location = new System.Drawing.Point(14, 149);
            this.listBoxSystemManage.Name = "listBoxSystemManage";
            this.listBoxSystemManage.Size = new System.Drawing.Size(99, 160);
            this.listBoxSystemManage.TabIndex = 0;
            this.listBoxSystemManage.SelectedIndexChanged += new System.EventHandler(this.listBoxSystemManage_SelectedIndexChanged);
            this.listBoxSystemManage.SelectedValueChanged += new System.EventHandler(this.listBoxSystemManage_SelectedValueChanged);
            // 
            // buttonInput
            // 
            this.buttonInput.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonInput.Location = new System.Drawing.Point(12, 315);
            this.buttonInput.Name = "buttonInput";
            this.buttonInput.Size = new System.Drawing.Size(64, 23);
            this.buttonInput.TabIndex = 2;
            this.buttonInput.Text = "导入";
            this.buttonInput.UseVisualStyleBackColor = true;
            this.buttonInput.Click += new System.EventHandler(this.buttonInput_Click);
            // 
            // buttonOutput
            // 
            this.buttonOutput.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonOutput.Location = new System.Drawing.Point(82, 315);
            this.buttonOutput.Name = "buttonOutput";
            this.buttonOutput.Size = new System.Drawing.Size(64, 23);
            this.buttonOutput.TabIndex = 3;
            this.buttonOutput.Text = "导出";
            this.buttonOutput.UseVisualStyleBackColor = true;
            this.buttonOutput.Click += new System.EventHandler(this.buttonOutput_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonOK.Location = new System.Drawing.Point(427, 315);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确认";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonESC
            // 
            this.buttonESC.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonESC.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonESC.Location = new System.Drawing.Point(508, 315);
            this.buttonESC.Name = "buttonESC";
            this.buttonESC.Size = new System.Drawing.Size(75, 23);
            this.buttonESC.TabIndex = 5;
            this.buttonESC.Text = "取消";
            this.buttonESC.UseVisualStyleBackColor = true;
            this.buttonESC.Click += new System.EventHandler(this.buttonESC_Click);
            // 
            // buttonNewSystem
            // 
            this.buttonNewSystem.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonNewSystem.Location = new System.Drawing.Point(186, 315);
            this.buttonNewSystem.Name = "buttonNewSystem";
            this.buttonNewSystem.Size = new System.Drawing.Size(64, 23);
            this.buttonNewSystem.TabIndex = 6;
            this.buttonNewSystem.Text = "新建";
            this.buttonNewSystem.UseVisualStyleBackColor = true;
            this.buttonNewSystem.Click += new System.EventHandler(this.buttonNewSystem_Click);
            // 
            // buttonUpdata
            // 
            this.buttonUpdata.Location = new System.Drawing.Point(706, 118);
            this.buttonUpdata.Name = "buttonUpdata";
            this.buttonUpdata.Size = new System.Drawing.Size(64, 23);
            this.buttonUpdata.TabIndex = 12;
            this.buttonUpdata.Text = "修改";
            this.buttonUpdata.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(119, 12);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(464, 297);
            this.dataGridView1.TabIndex = 10;
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonDelete.Location = new System.Drawing.Point(256, 315);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(64, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(14, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(99, 100);
            this.listBox1.TabIndex = 14;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 118);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 25);
            this.button1.TabIndex = 15;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            this.button1.MouseEnter += new System.EventHandler(this.button1_MouseEnter);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(56, 118);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(25, 25);
            this.button2.TabIndex = 16;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.MouseEnter += new System.EventHandler(this.button2_MouseEnter);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(88, 118);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(25, 25);
            this.button3.TabIndex = 17;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button3.MouseEnter += new System.EventHandler(this.button3_MouseEnter);
            // 
            // SystemTypeManageForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonESC;
            this.ClientSize = new System.Drawing.Size(598, 347);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonUpdata);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonNewSystem);
            this.Controls.Add(this.buttonESC);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonOutput);
            this.Controls.Add(this.buttonInput);
            this.Controls.Add(this.listBoxSystemManage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemTypeManageForm";
            this.Text = "系统类型管理";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemTypeManageForm_FormClosed);
            this.Load += new System.EventHandler(this.SystemTypeManageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonInput;
        private System.Windows.Forms.Button buttonOutput;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonESC;
        private System.Windows.Forms.Button buttonNewSystem;
        private System.Windows.Forms.Button buttonUpdata;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button buttonDelete;
        public System.Windows.Forms.ListBox listBoxSystemManage;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
    }
}
