using System;
using System.Collections.Generic;
namespace WelviVio.HVAC
{
    partial class hyFrmEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private string strCurrName = "";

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hyFrmEdit));
            this.btnOk = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtDes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtText = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkedListBox3 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBox2 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.cboxFormula4 = new System.Windows.Forms.ComboBox();
            this.cboxFormula3 = new System.Windows.Forms.ComboBox();
            this.cboxFormula2 = new System.Windows.Forms.ComboBox();
            this.cboxFormula1 = new System.Windows.Forms.ComboBox();
            this.cboxVal4 = new System.Windows.Forms.ComboBox();
            this.cboxAttr4 = new System.Windows.Forms.ComboBox();
            this.cboxVal3 = new System.Windows.Forms.ComboBox();
            this.cboxAttr3 = new System.Windows.Forms.ComboBox();
            this.cboxVal2 = new System.Windows.Forms.ComboBox();
            this.cboxAttr2 = new System.Windows.Forms.ComboBox();
            this.cboxVal1 = new System.Windows.Forms.ComboBox();
            this.cboxAttr1 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(298, 284);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(446, 268);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtDes);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtText);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(438, 242);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本信息";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtDes
            // 
            this.txtDes.Location = new System.Drawing.Point(99, 50);
            this.txtDes.Multiline = true;
            this.txtDes.Name = "txtDes";
            this.txtDes.Size = new System.Drawing.Size(246, 105);
            this.txtDes.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择集描述：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "选择集名称：";
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(99, 13);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(246, 21);
            this.txtText.TabIndex = 0;
            this.txtText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtText_KeyPress);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.checkedListBox3);
            this.tabPage2.Controls.Add(this.checkedListBox2);
            this.tabPage2.Controls.Add(this.checkedListBox1);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(438, 242);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "选择类别";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkedListBox3
            // 
            this.checkedListBox3.CheckOnClick = true;
            this.checkedListBox3.FormattingEnabled = true;
            this.checkedListBox3.Items.AddRange(new object[] {
            "导线",
            "电缆桥架",
            "线管",
            "电缆桥架配件",
            "线管配件",
            "灯具",
            "开关",
            "插座",
            "动力",
            "箱柜"});
            this.checkedListBox3.Location = new System.Drawing.Point(302, 22);
            this.checkedListBox3.Name = "checkedListBox3";
            this.checkedListBox3.Size = new System.Drawing.Size(120, 180);
            this.checkedListBox3.TabIndex = 4;
            this.checkedListBox3.SelectedIndexChanged += new System.EventHandler(this.checkedListBox3_SelectedIndexChanged);
            // 
            // checkedListBox2
            // 
            this.checkedListBox2.CheckOnClick = true;
            this.checkedListBox2.FormattingEnabled = true;
            this.checkedListBox2.Items.AddRange(new object[] {
            "墙",
            "门",
            "窗",
            "楼板",
            "天花板",
            "柱"});
            this.checkedListBox2.Location = new System.Drawing.Point(155, 22);
            this.checkedListBox2.Name = "checkedListBox2";
            this.checkedListBox2.Size = new System.Drawing.Size(120, 180);
            this.checkedListBox2.TabIndex = 3;
            this.checkedListBox2.SelectedIndexChanged += new System.EventHandler(this.checkedListBox2_SelectedIndexChanged);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "风管",
            "风管管件",
            "风管阀件",
            "风口，散流器",
            "风机",
            "水管",
            "水管管件",
            "水管阀件",
            "盘管"});
            this.checkedListBox1.Location = new System.Drawing.Point(9, 22);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(119, 180);
            this.checkedListBox1.TabIndex = 1;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "实体类别：";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cboxFormula4);
            this.tabPage3.Controls.Add(this.cboxFormula3);
            this.tabPage3.Controls.Add(this.cboxFormula2);
            this.tabPage3.Controls.Add(this.cboxFormula1);
            this.tabPage3.Controls.Add(this.cboxVal4);
            this.tabPage3.Controls.Add(this.cboxAttr4);
            this.tabPage3.Controls.Add(this.cboxVal3);
            this.tabPage3.Controls.Add(this.cboxAttr3);
            this.tabPage3.Controls.Add(this.cboxVal2);
            this.tabPage3.Controls.Add(this.cboxAttr2);
            this.tabPage3.Controls.Add(this.cboxVal1);
            this.tabPage3.Controls.Add(this.cboxAttr1);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(438, 242);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "过滤条件";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // cboxFormula4
            // 
            this.cboxFormula4.FormattingEnabled = true;
            this.cboxFormula4.Location = new System.Drawing.Point(289, 170);
            this.cboxFormula4.Name = "cboxFormula4";
            this.cboxFormula4.Size = new System.Drawing.Size(121, 20);
            this.cboxFormula4.TabIndex = 8;
            // 
            // cboxFormula3
            // 
            this.cboxFormula3.FormattingEnabled = true;
            this.cboxFormula3.Location = new System.Drawing.Point(289, 118);
            this.cboxFormula3.Name = "cboxFormula3";
            this.cboxFormula3.Size = new System.Drawing.Size(121, 20);
            this.cboxFormula3.TabIndex = 13;
            // 
            // cboxFormula2
            // 
            this.cboxFormula2.FormattingEnabled = true;
            this.cboxFormula2.Location = new System.Drawing.Point(289, 66);
            this.cboxFormula2.Name = "cboxFormula2";
            this.cboxFormula2.Size = new System.Drawing.Size(121, 20);
            this.cboxFormula2.TabIndex = 12;
            // 
            // cboxFormula1
            // 
            this.cboxFormula1.FormattingEnabled = true;
            this.cboxFormula1.Location = new System.Drawing.Point(289, 12);
            this.cboxFormula1.Name = "cboxFormula1";
            this.cboxFormula1.Size = new System.Drawing.Size(121, 20);
            this.cboxFormula1.TabIndex = 11;
            // 
            // cboxVal4
            // 
            this.cboxVal4.FormattingEnabled = true;
            this.cboxVal4.Location = new System.Drawing.Point(128, 195);
            this.cboxVal4.Name = "cboxVal4";
            this.cboxVal4.Size = new System.Drawing.Size(213, 20);
            this.cboxVal4.TabIndex = 14;
            // 
            // cboxAttr4
            // 
            this.cboxAttr4.FormattingEnabled = true;
            this.cboxAttr4.Location = new System.Drawing.Point(128, 169);
            this.cboxAttr4.Name = "cboxAttr4";
            this.cboxAttr4.Size = new System.Drawing.Size(121, 20);
            this.cboxAttr4.TabIndex = 17;
            this.cboxAttr4.SelectedIndexChanged += new System.EventHandler(this.cboxAttr4_SelectedIndexChanged);
            // 
            // cboxVal3
            // 
            this.cboxVal3.FormattingEnabled = true;
            this.cboxVal3.Location = new System.Drawing.Point(128, 143);
            this.cboxVal3.Name = "cboxVal3";
            this.cboxVal3.Size = new System.Drawing.Size(213, 20);
            this.cboxVal3.TabIndex = 16;
            // 
            // cboxAttr3
            // 
            this.cboxAttr3.FormattingEnabled = true;
            this.cboxAttr3.Location = new System.Drawing.Point(128, 117);
            this.cboxAttr3.Name = "cboxAttr3";
            this.cboxAttr3.Size = new System.Drawing.Size(121, 20);
            this.cboxAttr3.TabIndex = 15;
            this.cboxAttr3.SelectedIndexChanged += new System.EventHandler(this.cboxAttr3_SelectedIndexChanged);
            // 
            // cboxVal2
            // 
            this.cboxVal2.FormattingEnabled = true;
            this.cboxVal2.Location = new System.Drawing.Point(128, 91);
            this.cboxVal2.Name = "cboxVal2";
            this.cboxVal2.Size = new System.Drawing.Size(213, 20);
            this.cboxVal2.TabIndex = 10;
            // 
            // cboxAttr2
            // 
            this.cboxAttr2.FormattingEnabled = true;
            this.cboxAttr2.Location = new System.Drawing.Point(128, 65);
            this.cboxAttr2.Name = "cboxAttr2";
            this.cboxAttr2.Size = new System.Drawing.Size(121, 20);
            this.cboxAttr2.TabIndex = 7;
            this.cboxAttr2.SelectedIndexChanged += new System.EventHandler(this.cboxAttr2_SelectedIndexChanged);
            // 
            // cboxVal1
            // 
            this.cboxVal1.FormattingEnabled = true;
            this.cboxVal1.Location = new System.Drawing.Point(128, 37);
            this.cboxVal1.Name = "cboxVal1";
            this.cboxVal1.Size = new System.Drawing.Size(213, 20);
            this.cboxVal1.TabIndex = 6;
            // 
            // cboxAttr1
            // 
            this.cboxAttr1.FormattingEnabled = true;
            this.cboxAttr1.Location = new System.Drawing.Point(128, 11);
            this.cboxAttr1.Name = "cboxAttr1";
            this.cboxAttr1.Size = new System.Drawing.Size(121, 20);
            this.cboxAttr1.TabIndex = 9;
            this.cboxAttr1.SelectedIndexChanged += new System.EventHandler(this.cboxAttr1_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 178);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "与(D):";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 121);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "与(N):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "与(A):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "过滤条件(F):";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(379, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // hyFrmEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 319);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "hyFrmEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "鸿业选择集 - 选择集编辑";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.hyFrmEdit_FormClosing);
            this.Load += new System.EventHandler(this.hyFrmEdit_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtDes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ComboBox cboxFormula4;
        private System.Windows.Forms.ComboBox cboxFormula3;
        private System.Windows.Forms.ComboBox cboxFormula2;
        private System.Windows.Forms.ComboBox cboxFormula1;
        private System.Windows.Forms.ComboBox cboxVal4;
        private System.Windows.Forms.ComboBox cboxAttr4;
        private System.Windows.Forms.ComboBox cboxVal3;
        private System.Windows.Forms.ComboBox cboxAttr3;
        private System.Windows.Forms.ComboBox cboxVal2;
        private System.Windows.Forms.ComboBox cboxAttr2;
        private System.Windows.Forms.ComboBox cboxVal1;
        private System.Windows.Forms.ComboBox cboxAttr1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckedListBox checkedListBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckedListBox checkedListBox3;
    }
}
