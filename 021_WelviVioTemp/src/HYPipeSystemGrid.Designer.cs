namespace WelviVio.Temp
{
    partial class HYPipeSystemGrid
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new WelviVio.Controls.HYGridView();
            this.inplaceButton = new WelviVio.Controls.HYInplaceButton();
            this.inplaceComboDN = new WelviVio.Controls.HYInplaceComboBox();
            this.inplaceTextBox = new WelviVio.Controls.HYInplaceTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(229)))), ((int)(((byte)(241)))));
            this.grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.ColumnHeadersHeight = 32;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(129)))), ((int)(((byte)(189)))));
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersWidth = 32;
            this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.grid.RowTemplate.Height = 23;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowRowErrors = false;
            this.grid.Size = new System.Drawing.Size(534, 382);
            this.grid.TabIndex = 4;
            this.grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellClick);
            this.grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellValueChanged);
            this.grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_RowEnter);
            this.grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.grid_Scroll);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // inplaceButton
            // 
            this.inplaceButton.Font = new System.Drawing.Font("Cambria", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inplaceButton.Location = new System.Drawing.Point(367, 322);
            this.inplaceButton.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceButton.MinimumSize = new System.Drawing.Size(16, 16);
            this.inplaceButton.Name = "inplaceButton";
            this.inplaceButton.Size = new System.Drawing.Size(26, 23);
            this.inplaceButton.TabIndex = 8;
            this.inplaceButton.Text = "...";
            this.inplaceButton.UseVisualStyleBackColor = true;
            this.inplaceButton.Visible = false;
            this.inplaceButton.Click += new System.EventHandler(this.inplaceButton_Click);
            // 
            // inplaceComboDN
            // 
            this.inplaceComboDN.AllowEdit = false;
            this.inplaceComboDN.BackColor = System.Drawing.Color.White;
            this.inplaceComboDN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inplaceComboDN.DataSource = null;
            this.inplaceComboDN.DisplayMember = "";
            this.inplaceComboDN.DropDownWidth = 80;
            this.inplaceComboDN.ForeColor = System.Drawing.SystemColors.Control;
            this.inplaceComboDN.IsInt = WelviVio.Controls.NumberType.ALLINT;
            this.inplaceComboDN.IsNumber = WelviVio.Controls.InputSelection.ONLY;
            this.inplaceComboDN.IsPositive = WelviVio.Controls.SymbolSelect.POSITIVE;
            this.inplaceComboDN.Location = new System.Drawing.Point(77, 322);
            this.inplaceComboDN.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceComboDN.MinimumSize = new System.Drawing.Size(10, 16);
            this.inplaceComboDN.Name = "inplaceComboDN";
            this.inplaceComboDN.SelectedIndex = -1;
            this.inplaceComboDN.SelectedItem = null;
            this.inplaceComboDN.Size = new System.Drawing.Size(82, 23);
            this.inplaceComboDN.TabIndex = 6;
            this.inplaceComboDN.Visible = false;
            this.inplaceComboDN.textChanged += new WelviVio.Controls.SelectedIndexChanged(this.inplaceComboDN_textChanged);
            // 
            // inplaceTextBox
            // 
            this.inplaceTextBox.BackColor = System.Drawing.Color.White;
            this.inplaceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inplaceTextBox.Efficacious = -1;
            this.inplaceTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.inplaceTextBox.IsEmpty = true;
            this.inplaceTextBox.IsInputMinus = true;
            this.inplaceTextBox.IsInputPlus = false;
            this.inplaceTextBox.IsInt = WelviVio.Controls.NumberType.ALLINT;
            this.inplaceTextBox.IsInteger = true;
            this.inplaceTextBox.IsNumber = WelviVio.Controls.InputSelection.ONLY;
            this.inplaceTextBox.IsPositive = WelviVio.Controls.SymbolSelect.POSITIVE;
            this.inplaceTextBox.IsRecord = false;
            this.inplaceTextBox.IsRemoveZero = false;
            this.inplaceTextBox.Location = new System.Drawing.Point(4, 322);
            this.inplaceTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceTextBox.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.inplaceTextBox.Multiline = true;
            this.inplaceTextBox.Name = "inplaceTextBox";
            this.inplaceTextBox.Prefix = "";
            this.inplaceTextBox.Size = new System.Drawing.Size(66, 23);
            this.inplaceTextBox.TabIndex = 5;
            this.inplaceTextBox.Visible = false;
            // 
            // HYPipeSystemGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.inplaceButton);
            this.Controls.Add(this.inplaceComboDN);
            this.Controls.Add(this.inplaceTextBox);
            this.Controls.Add(this.grid);
            this.Name = "HYPipeSystemGrid";
            this.Size = new System.Drawing.Size(534, 382);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private WelviVio.Controls.HYInplaceButton inplaceButton;
        private WelviVio.Controls.HYInplaceComboBox inplaceComboDN;
        private WelviVio.Controls.HYInplaceTextBox inplaceTextBox;
        private WelviVio.Controls.HYGridView grid;
    }
}
