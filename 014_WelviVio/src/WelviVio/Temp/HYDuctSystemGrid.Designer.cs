using System;
using System.Windows.Forms;
using System.Drawing;
using WelviVio.Controls;
namespace WelviVio.Temp
{
    partial class HYDuctSystemGrid
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.grid = new HYGridView();
            this.inplaceButton = new HYInplaceButton();
            this.inplaceComboDiameter = new HYInplaceComboBox();
            this.inplaceComboHeight = new HYInplaceComboBox();
            this.inplaceComboWidth = new HYInplaceComboBox();
            this.inplaceTextBox = new HYInplaceTextBox();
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
            // inplaceComboDiameter
            // 
            this.inplaceComboDiameter.AllowEdit = true;
            this.inplaceComboDiameter.BackColor = System.Drawing.Color.White;
            this.inplaceComboDiameter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inplaceComboDiameter.DataSource = null;
            this.inplaceComboDiameter.DisplayMember = "";
            this.inplaceComboDiameter.DropDownWidth = 80;
            this.inplaceComboDiameter.ForeColor = System.Drawing.SystemColors.Control;
            this.inplaceComboDiameter.IsInt = WelviVio.Controls.NumberType.Int;
            this.inplaceComboDiameter.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.inplaceComboDiameter.IsPositive = WelviVio.Controls.SymbolSelect.No;
            this.inplaceComboDiameter.Location = new System.Drawing.Point(263, 322);
            this.inplaceComboDiameter.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceComboDiameter.MinimumSize = new System.Drawing.Size(10, 16);
            this.inplaceComboDiameter.Name = "inplaceComboDiameter";
            this.inplaceComboDiameter.SelectedIndex = -1;
            this.inplaceComboDiameter.SelectedItem = null;
            this.inplaceComboDiameter.Size = new System.Drawing.Size(82, 23);
            this.inplaceComboDiameter.TabIndex = 7;
            this.inplaceComboDiameter.Visible = false;
            // 
            // inplaceComboHeight
            // 
            this.inplaceComboHeight.AllowEdit = true;
            this.inplaceComboHeight.BackColor = System.Drawing.Color.White;
            this.inplaceComboHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inplaceComboHeight.DataSource = null;
            this.inplaceComboHeight.DisplayMember = "";
            this.inplaceComboHeight.DropDownWidth = 80;
            this.inplaceComboHeight.ForeColor = System.Drawing.SystemColors.Control;
            this.inplaceComboHeight.IsInt = WelviVio.Controls.NumberType.Number;
            this.inplaceComboHeight.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.inplaceComboHeight.IsPositive = WelviVio.Controls.SymbolSelect.Yes;
            this.inplaceComboHeight.Location = new System.Drawing.Point(168, 322);
            this.inplaceComboHeight.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceComboHeight.MinimumSize = new System.Drawing.Size(10, 16);
            this.inplaceComboHeight.Name = "inplaceComboHeight";
            this.inplaceComboHeight.SelectedIndex = -1;
            this.inplaceComboHeight.SelectedItem = null;
            this.inplaceComboHeight.Size = new System.Drawing.Size(82, 23);
            this.inplaceComboHeight.TabIndex = 7;
            this.inplaceComboHeight.Visible = false;
            // 
            // inplaceComboWidth
            // 
            this.inplaceComboWidth.AllowEdit = true;
            this.inplaceComboWidth.BackColor = System.Drawing.Color.White;
            this.inplaceComboWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inplaceComboWidth.DataSource = null;
            this.inplaceComboWidth.DisplayMember = "";
            this.inplaceComboWidth.DropDownWidth = 80;
            this.inplaceComboWidth.ForeColor = System.Drawing.SystemColors.Control;
            this.inplaceComboWidth.IsInt = WelviVio.Controls.NumberType.Number;
            this.inplaceComboWidth.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.inplaceComboWidth.IsPositive = WelviVio.Controls.SymbolSelect.Yes;
            this.inplaceComboWidth.Location = new System.Drawing.Point(77, 322);
            this.inplaceComboWidth.Margin = new System.Windows.Forms.Padding(0);
            this.inplaceComboWidth.MinimumSize = new System.Drawing.Size(10, 16);
            this.inplaceComboWidth.Name = "inplaceComboWidth";
            this.inplaceComboWidth.SelectedIndex = -1;
            this.inplaceComboWidth.SelectedItem = null;
            this.inplaceComboWidth.Size = new System.Drawing.Size(82, 23);
            this.inplaceComboWidth.TabIndex = 6;
            this.inplaceComboWidth.Visible = false;
            // 
            // inplaceTextBox
            // 
            this.inplaceTextBox.BackColor = System.Drawing.Color.White;
            this.inplaceTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.inplaceTextBox.Efficacious = -1;
            this.inplaceTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.inplaceTextBox.IsEmpty = true;
            this.inplaceTextBox.IsInputMinus = true;
            this.inplaceTextBox.IsInputPlus = false;
            this.inplaceTextBox.IsInt = NumberType.Number;
            this.inplaceTextBox.IsInteger = true;
            this.inplaceTextBox.IsNumber = InputSelection.Number;
            this.inplaceTextBox.IsPositive = SymbolSelect.Yes;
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
            // HYDuctSystemGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.inplaceButton);
            this.Controls.Add(this.inplaceComboDiameter);
            this.Controls.Add(this.inplaceComboHeight);
            this.Controls.Add(this.inplaceComboWidth);
            this.Controls.Add(this.inplaceTextBox);
            this.Controls.Add(this.grid);
            this.Name = "HYDuctSystemGrid";
            this.Size = new System.Drawing.Size(534, 382);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HYInplaceButton inplaceButton;
        private HYInplaceComboBox inplaceComboHeight;
        private HYInplaceComboBox inplaceComboWidth;
        private WelviVio.Controls.HYInplaceTextBox inplaceTextBox;
        private HYGridView grid;
        private HYInplaceComboBox inplaceComboDiameter;
    }
}
