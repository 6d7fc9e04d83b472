/*
 * Runs a modal dialog in which the user picks, for each imported family, which of its size
 * properties supplies the section width and height (rectangular beams and columns) or the diameter
 * (circular columns). The three mapping lists passed to the constructor are kept by reference, so
 * every index chosen here is written straight onto the caller's mapping objects.
 * InitializeComponentDate fills one family list per non-empty list and drops the tab of each empty
 * one. Picking a family refills its property list and read-only text boxes from the stored
 * indices. The ">>" and swap buttons change those indices, and an OK close is refused until IsFull
 * finds every mapping complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRio.ImportStructureProject.ImportObjects;
namespace CydaRio.ImportStructureProject
{
    /// <summary>
    /// 截面尺寸属性映射设置对话框
    /// </summary>
    public class SectionPropertyMappingForm : System.Windows.Forms.Form
    {
        #region Designer
        /// <summary>
        /// Container that owns the tooltip created in InitializeComponent; Dispose releases it
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.TabControl tabCtrlStyle;
        private System.Windows.Forms.TabPage tabPageRectangleBeam;
        private System.Windows.Forms.TabPage tabPageRectangleColumn;
        private System.Windows.Forms.TabPage tabPageCircleColumn;
        private System.Windows.Forms.Button btSetRCHeight;
        private System.Windows.Forms.Button btnSetRCWidth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// On the rectangular-column tab this box sits under the label for the B side and tbRCWidth
        /// under the H side, so HeightNameIndex is what the B-side box shows there.
        /// </summary>
        private System.Windows.Forms.TextBox tbRCHeight;
        private System.Windows.Forms.TextBox tbRCWidth;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSetCCDiameter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbCCDiameter;
        private System.Windows.Forms.Button btnRCSwap;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox lbRCProperty;
        private System.Windows.Forms.GroupBox gbRCFamily;
        private System.Windows.Forms.ListBox lbRCFamily;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox lbCCProperty;
        private System.Windows.Forms.GroupBox gbCCFamily;
        private System.Windows.Forms.ListBox lbCCFamily;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lbRBProperty;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox lbRBFamily;
        private System.Windows.Forms.Button btnRBSwap;
        private System.Windows.Forms.Button btSetRBHeight;
        private System.Windows.Forms.Button btnSetRBWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbRBHeight;
        private System.Windows.Forms.TextBox tbRBWidth;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs (beam, rectangular column, circular column), each with a family
        /// list, a size-property list and result boxes, and wires every event handler used below.
        /// The family lists stay in normal draw mode here; InitializeComponentDate switches them to
        /// owner-draw after loading items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionPropertyMappingForm));
            this.tabCtrlStyle = new System.Windows.Forms.TabControl();
            this.tabPageRectangleBeam = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbRBProperty = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lbRBFamily = new System.Windows.Forms.ListBox();
            this.btnRBSwap = new System.Windows.Forms.Button();
            this.btSetRBHeight = new System.Windows.Forms.Button();
            this.btnSetRBWidth = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbRBHeight = new System.Windows.Forms.TextBox();
            this.tbRBWidth = new System.Windows.Forms.TextBox();
            this.tabPageRectangleColumn = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbRCProperty = new System.Windows.Forms.ListBox();
            this.gbRCFamily = new System.Windows.Forms.GroupBox();
            this.lbRCFamily = new System.Windows.Forms.ListBox();
            this.btnRCSwap = new System.Windows.Forms.Button();
            this.btSetRCHeight = new System.Windows.Forms.Button();
            this.btnSetRCWidth = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbRCHeight = new System.Windows.Forms.TextBox();
            this.tbRCWidth = new System.Windows.Forms.TextBox();
            this.tabPageCircleColumn = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbCCProperty = new System.Windows.Forms.ListBox();
            this.gbCCFamily = new System.Windows.Forms.GroupBox();
            this.lbCCFamily = new System.Windows.Forms.ListBox();
            this.btnSetCCDiameter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbCCDiameter = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabCtrlStyle.SuspendLayout();
            this.tabPageRectangleBeam.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPageRectangleColumn.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbRCFamily.SuspendLayout();
            this.tabPageCircleColumn.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbCCFamily.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlStyle
            // 
            this.tabCtrlStyle.Controls.Add(this.tabPageRectangleBeam);
            this.tabCtrlStyle.Controls.Add(this.tabPageRectangleColumn);
            this.tabCtrlStyle.Controls.Add(this.tabPageCircleColumn);
            this.tabCtrlStyle.Location = new System.Drawing.Point(3, 1);
            this.tabCtrlStyle.Name = "tabCtrlStyle";
            this.tabCtrlStyle.SelectedIndex = 0;
            this.tabCtrlStyle.Size = new System.Drawing.Size(476, 265);
            this.tabCtrlStyle.TabIndex = 0;
            // 
            // tabPageRectangleBeam
            // 
            this.tabPageRectangleBeam.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRectangleBeam.Controls.Add(this.groupBox1);
            this.tabPageRectangleBeam.Controls.Add(this.groupBox4);
            this.tabPageRectangleBeam.Controls.Add(this.btnRBSwap);
            this.tabPageRectangleBeam.Controls.Add(this.btSetRBHeight);
            this.tabPageRectangleBeam.Controls.Add(this.btnSetRBWidth);
            this.tabPageRectangleBeam.Controls.Add(this.label4);
            this.tabPageRectangleBeam.Controls.Add(this.label5);
            this.tabPageRectangleBeam.Controls.Add(this.tbRBHeight);
            this.tabPageRectangleBeam.Controls.Add(this.tbRBWidth);
            this.tabPageRectangleBeam.Location = new System.Drawing.Point(4, 22);
            this.tabPageRectangleBeam.Name = "tabPageRectangleBeam";
            this.tabPageRectangleBeam.Size = new System.Drawing.Size(468, 239);
            this.tabPageRectangleBeam.TabIndex = 2;
            this.tabPageRectangleBeam.Text = "矩形梁";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbRBProperty);
            this.groupBox1.Location = new System.Drawing.Point(178, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(128, 230);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "尺寸属性";
            // 
            // lbRBProperty
            // 
            this.lbRBProperty.FormattingEnabled = true;
            this.lbRBProperty.ItemHeight = 12;
            this.lbRBProperty.Location = new System.Drawing.Point(9, 13);
            this.lbRBProperty.Name = "lbRBProperty";
            this.lbRBProperty.Size = new System.Drawing.Size(112, 208);
            this.lbRBProperty.TabIndex = 2;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lbRBFamily);
            this.groupBox4.Location = new System.Drawing.Point(6, 5);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(168, 230);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "族";
            // 
            // lbRBFamily
            // 
            this.lbRBFamily.FormattingEnabled = true;
            this.lbRBFamily.ItemHeight = 12;
            this.lbRBFamily.Location = new System.Drawing.Point(8, 13);
            this.lbRBFamily.Name = "lbRBFamily";
            this.lbRBFamily.Size = new System.Drawing.Size(154, 208);
            this.lbRBFamily.TabIndex = 1;
            this.lbRBFamily.Tag = "设置梁族中与指定的截面尺寸属性对应的属性映射关系，红色显示的族未完成设置。";
            this.lbRBFamily.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbRBFamily_DrawItem);
            this.lbRBFamily.SelectedIndexChanged += new System.EventHandler(this.lbRBFamily_SelectedIndexChanged);
            this.lbRBFamily.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbRBFamily_MouseMove);
            // 
            // btnRBSwap
            // 
            this.btnRBSwap.Image = (System.Drawing.Image)resources.GetObject("btnRBSwap.Image");
            this.btnRBSwap.Location = new System.Drawing.Point(433, 90);
            this.btnRBSwap.Name = "btnRBSwap";
            this.btnRBSwap.Size = new System.Drawing.Size(23, 23);
            this.btnRBSwap.TabIndex = 17;
            this.btnRBSwap.Tag = "交换\"宽度\"/\"高度\"参数对应属性值";
            this.btnRBSwap.UseVisualStyleBackColor = true;
            this.btnRBSwap.Click += new System.EventHandler(this.btnRBSwap_Click);
            this.btnRBSwap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRBSwap_MouseMove);
            // 
            // btSetRBHeight
            // 
            this.btSetRBHeight.Location = new System.Drawing.Point(315, 140);
            this.btSetRBHeight.Name = "btSetRBHeight";
            this.btSetRBHeight.Size = new System.Drawing.Size(30, 23);
            this.btSetRBHeight.TabIndex = 16;
            this.btSetRBHeight.Text = ">>";
            this.btSetRBHeight.UseVisualStyleBackColor = true;
            this.btSetRBHeight.Click += new System.EventHandler(this.btnSetRBHeight_Click);
            // 
            // btnSetRBWidth
            // 
            this.btnSetRBWidth.Location = new System.Drawing.Point(315, 48);
            this.btnSetRBWidth.Name = "btnSetRBWidth";
            this.btnSetRBWidth.Size = new System.Drawing.Size(30, 23);
            this.btnSetRBWidth.TabIndex = 15;
            this.btnSetRBWidth.Text = ">>";
            this.btnSetRBWidth.UseVisualStyleBackColor = true;
            this.btnSetRBWidth.Click += new System.EventHandler(this.btnSetRBWidth_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(355, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "截面高度";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(355, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "截面宽度";
            // 
            // tbRBHeight
            // 
            this.tbRBHeight.Location = new System.Drawing.Point(356, 141);
            this.tbRBHeight.Name = "tbRBHeight";
            this.tbRBHeight.ReadOnly = true;
            this.tbRBHeight.Size = new System.Drawing.Size(100, 21);
            this.tbRBHeight.TabIndex = 12;
            // 
            // tbRBWidth
            // 
            this.tbRBWidth.Location = new System.Drawing.Point(356, 49);
            this.tbRBWidth.Name = "tbRBWidth";
            this.tbRBWidth.ReadOnly = true;
            this.tbRBWidth.Size = new System.Drawing.Size(100, 21);
            this.tbRBWidth.TabIndex = 11;
            // 
            // tabPageRectangleColumn
            // 
            this.tabPageRectangleColumn.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRectangleColumn.Controls.Add(this.groupBox2);
            this.tabPageRectangleColumn.Controls.Add(this.gbRCFamily);
            this.tabPageRectangleColumn.Controls.Add(this.btnRCSwap);
            this.tabPageRectangleColumn.Controls.Add(this.btSetRCHeight);
            this.tabPageRectangleColumn.Controls.Add(this.btnSetRCWidth);
            this.tabPageRectangleColumn.Controls.Add(this.label2);
            this.tabPageRectangleColumn.Controls.Add(this.label1);
            this.tabPageRectangleColumn.Controls.Add(this.tbRCHeight);
            this.tabPageRectangleColumn.Controls.Add(this.tbRCWidth);
            this.tabPageRectangleColumn.Location = new System.Drawing.Point(4, 22);
            this.tabPageRectangleColumn.Name = "tabPageRectangleColumn";
            this.tabPageRectangleColumn.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRectangleColumn.Size = new System.Drawing.Size(468, 239);
            this.tabPageRectangleColumn.TabIndex = 0;
            this.tabPageRectangleColumn.Text = "矩形柱";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbRCProperty);
            this.groupBox2.Location = new System.Drawing.Point(178, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(128, 230);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "尺寸属性";
            // 
            // lbRCProperty
            // 
            this.lbRCProperty.FormattingEnabled = true;
            this.lbRCProperty.ItemHeight = 12;
            this.lbRCProperty.Location = new System.Drawing.Point(8, 15);
            this.lbRCProperty.Name = "lbRCProperty";
            this.lbRCProperty.Size = new System.Drawing.Size(112, 208);
            this.lbRCProperty.TabIndex = 2;
            // 
            // gbRCFamily
            // 
            this.gbRCFamily.Controls.Add(this.lbRCFamily);
            this.gbRCFamily.Location = new System.Drawing.Point(6, 4);
            this.gbRCFamily.Name = "gbRCFamily";
            this.gbRCFamily.Size = new System.Drawing.Size(168, 230);
            this.gbRCFamily.TabIndex = 9;
            this.gbRCFamily.TabStop = false;
            this.gbRCFamily.Text = "族";
            // 
            // lbRCFamily
            // 
            this.lbRCFamily.FormattingEnabled = true;
            this.lbRCFamily.ItemHeight = 12;
            this.lbRCFamily.Location = new System.Drawing.Point(7, 15);
            this.lbRCFamily.Name = "lbRCFamily";
            this.lbRCFamily.Size = new System.Drawing.Size(154, 208);
            this.lbRCFamily.TabIndex = 1;
            this.lbRCFamily.Tag = "设置柱子族中与指定的截面尺寸属性对应的属性映射关系，红色显示的族未完成设置。";
            this.lbRCFamily.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbRCFamily_DrawItem);
            this.lbRCFamily.SelectedIndexChanged += new System.EventHandler(this.lbRCFamily_SelectedIndexChanged);
            this.lbRCFamily.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbRCFamily_MouseMove);
            // 
            // btnRCSwap
            // 
            this.btnRCSwap.Image = (System.Drawing.Image)resources.GetObject("btnRCSwap.Image");
            this.btnRCSwap.Location = new System.Drawing.Point(433, 89);
            this.btnRCSwap.Name = "btnRCSwap";
            this.btnRCSwap.Size = new System.Drawing.Size(23, 23);
            this.btnRCSwap.TabIndex = 8;
            this.btnRCSwap.Tag = "交换H/B参数对应属性值";
            this.btnRCSwap.UseVisualStyleBackColor = true;
            this.btnRCSwap.Click += new System.EventHandler(this.btnSwap_Click);
            this.btnRCSwap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnSwap_MouseMove_1);
            // 
            // btSetRCHeight
            // 
            this.btSetRCHeight.Location = new System.Drawing.Point(315, 139);
            this.btSetRCHeight.Name = "btSetRCHeight";
            this.btSetRCHeight.Size = new System.Drawing.Size(30, 23);
            this.btSetRCHeight.TabIndex = 7;
            this.btSetRCHeight.Text = ">>";
            this.btSetRCHeight.UseVisualStyleBackColor = true;
            this.btSetRCHeight.Click += new System.EventHandler(this.btSetHeight_Click);
            // 
            // btnSetRCWidth
            // 
            this.btnSetRCWidth.Location = new System.Drawing.Point(315, 47);
            this.btnSetRCWidth.Name = "btnSetRCWidth";
            this.btnSetRCWidth.Size = new System.Drawing.Size(30, 23);
            this.btnSetRCWidth.TabIndex = 6;
            this.btnSetRCWidth.Text = ">>";
            this.btnSetRCWidth.UseVisualStyleBackColor = true;
            this.btnSetRCWidth.Click += new System.EventHandler(this.btnSetWidth_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(355, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "截面B边宽度";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(355, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "截面H边宽度";
            // 
            // tbRCHeight
            // 
            this.tbRCHeight.Location = new System.Drawing.Point(356, 140);
            this.tbRCHeight.Name = "tbRCHeight";
            this.tbRCHeight.ReadOnly = true;
            this.tbRCHeight.Size = new System.Drawing.Size(100, 21);
            this.tbRCHeight.TabIndex = 3;
            // 
            // tbRCWidth
            // 
            this.tbRCWidth.Location = new System.Drawing.Point(356, 48);
            this.tbRCWidth.Name = "tbRCWidth";
            this.tbRCWidth.ReadOnly = true;
            this.tbRCWidth.Size = new System.Drawing.Size(100, 21);
            this.tbRCWidth.TabIndex = 2;
            // 
            // tabPageCircleColumn
            // 
            this.tabPageCircleColumn.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCircleColumn.Controls.Add(this.groupBox3);
            this.tabPageCircleColumn.Controls.Add(this.gbCCFamily);
            this.tabPageCircleColumn.Controls.Add(this.btnSetCCDiameter);
            this.tabPageCircleColumn.Controls.Add(this.label3);
            this.tabPageCircleColumn.Controls.Add(this.tbCCDiameter);
            this.tabPageCircleColumn.Location = new System.Drawing.Point(4, 22);
            this.tabPageCircleColumn.Name = "tabPageCircleColumn";
            this.tabPageCircleColumn.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCircleColumn.Size = new System.Drawing.Size(468, 239);
            this.tabPageCircleColumn.TabIndex = 1;
            this.tabPageCircleColumn.Text = "圆形柱";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbCCProperty);
            this.groupBox3.Location = new System.Drawing.Point(177, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(128, 230);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "尺寸属性";
            // 
            // lbCCProperty
            // 
            this.lbCCProperty.FormattingEnabled = true;
            this.lbCCProperty.ItemHeight = 12;
            this.lbCCProperty.Location = new System.Drawing.Point(8, 15);
            this.lbCCProperty.Name = "lbCCProperty";
            this.lbCCProperty.Size = new System.Drawing.Size(112, 208);
            this.lbCCProperty.TabIndex = 9;
            // 
            // gbCCFamily
            // 
            this.gbCCFamily.Controls.Add(this.lbCCFamily);
            this.gbCCFamily.Location = new System.Drawing.Point(5, 5);
            this.gbCCFamily.Name = "gbCCFamily";
            this.gbCCFamily.Size = new System.Drawing.Size(168, 230);
            this.gbCCFamily.TabIndex = 12;
            this.gbCCFamily.TabStop = false;
            this.gbCCFamily.Text = "族";
            // 
            // lbCCFamily
            // 
            this.lbCCFamily.FormattingEnabled = true;
            this.lbCCFamily.ItemHeight = 12;
            this.lbCCFamily.Location = new System.Drawing.Point(7, 15);
            this.lbCCFamily.Name = "lbCCFamily";
            this.lbCCFamily.Size = new System.Drawing.Size(155, 208);
            this.lbCCFamily.TabIndex = 8;
            this.lbCCFamily.Tag = "设置柱子族中与指定的截面尺寸属性对应的属性映射关系，红色显示的族未完成设置。";
            this.lbCCFamily.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbCFamily_DrawItem);
            this.lbCCFamily.SelectedIndexChanged += new System.EventHandler(this.lbCFamily_SelectedIndexChanged);
            this.lbCCFamily.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbCFamily_MouseMove);
            // 
            // btnSetCCDiameter
            // 
            this.btnSetCCDiameter.Location = new System.Drawing.Point(309, 94);
            this.btnSetCCDiameter.Name = "btnSetCCDiameter";
            this.btnSetCCDiameter.Size = new System.Drawing.Size(30, 23);
            this.btnSetCCDiameter.TabIndex = 11;
            this.btnSetCCDiameter.Text = ">>";
            this.btnSetCCDiameter.UseVisualStyleBackColor = true;
            this.btnSetCCDiameter.Click += new System.EventHandler(this.btnSetDiameter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(354, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "截面直径";
            // 
            // tbCCDiameter
            // 
            this.tbCCDiameter.Location = new System.Drawing.Point(356, 95);
            this.tbCCDiameter.Name = "tbCCDiameter";
            this.tbCCDiameter.ReadOnly = true;
            this.tbCCDiameter.Size = new System.Drawing.Size(100, 21);
            this.tbCCDiameter.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(316, 267);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(403, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            // 
            // SectionPropertyMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 298);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabCtrlStyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SectionPropertyMappingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "截面尺寸属性映射设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SizePropertyMappingForm_FormClosing);
            this.tabCtrlStyle.ResumeLayout(false);
            this.tabPageRectangleBeam.ResumeLayout(false);
            this.tabPageRectangleBeam.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tabPageRectangleColumn.ResumeLayout(false);
            this.tabPageRectangleColumn.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.gbRCFamily.ResumeLayout(false);
            this.tabPageCircleColumn.ResumeLayout(false);
            this.tabPageCircleColumn.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.gbCCFamily.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    
        //梁
        private List<RectSectionMapping> m_RBeamMapping = new List<RectSectionMapping>();

        /// <summary>
        /// Returns the list given to the constructor, whose entries this dialog edits in place, so
        /// the caller can read the chosen indices after an OK close.
        /// </summary>
        public List<RectSectionMapping> RBeamMapping
        {
            get { return m_RBeamMapping; }
        }

        //矩形柱
        private List<RectSectionMapping> m_RColumnMapping = new List<RectSectionMapping>();

        /// <summary>
        /// Same list object the caller passed in; its WidthNameIndex and HeightNameIndex values are
        /// changed directly by the column handlers.
        /// </summary>
        public List<RectSectionMapping> RColumnMapping
        {
            get { return m_RColumnMapping; }
        }

        //圆形柱
        private List<CircleSectionMapping> m_CColumnMapping = new List<CircleSectionMapping>();

        /// <summary>
        /// Caller's circular-column list; only DiameterNameIndex is changed on its entries.
        /// </summary>
        public List<CircleSectionMapping> CColumnMapping
        {
            get { return m_CColumnMapping; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rBeamMapping"></param>
        /// <param name="rColumnMapping"></param>
        /// <param name="cColumnMapping"></param>
        public SectionPropertyMappingForm(List<RectSectionMapping> rBeamMapping, List<RectSectionMapping> rColumnMapping, List<CircleSectionMapping> cColumnMapping)
        {
            // The lists replace the empty ones created by the field initializers and must be set
            // before InitializeComponentDate reads Count on them; a null argument would throw
            // there.
            m_RBeamMapping = rBeamMapping;
            m_RColumnMapping = rColumnMapping;
            m_CColumnMapping = cColumnMapping;

            InitializeComponent();
            // Must follow InitializeComponent, because it adds items to and selects rows in
            // controls that only exist after that call.
            InitializeComponentDate();
        }

        /// <summary>
        /// Initializes Members of Form
        /// </summary>
        private void InitializeComponentDate()
        {
            // Ensures the first non-empty category, in the order beam, rectangular column,
            // circular column, becomes the selected tab. Example: no beams and two rectangular
            // columns removes the beam tab and selects the rectangular-column tab.
            bool flag = false;

            //梁
            if (m_RBeamMapping.Count > 0)
            {
                foreach (RectSectionMapping mapping in m_RBeamMapping)
                {
                    // Rows are added in list order, so row i of the list box always stands for
                    // mapping i; every handler relies on this to index the mapping list with
                    // SelectedIndex or e.Index.
                    lbRBFamily.Items.Add(mapping.FamilyName);     //加载族列表
                }
                // Setting the index from -1 to 0 raises SelectedIndexChanged, whose handler
                // already fills the property list for family 0; the explicit call that follows
                // repeats that fill.
                lbRBFamily.SelectedIndex = 0;                      //设置族列表的第一个为默认选中项
                SetCurrentRectBeamProperties(0);                  //设置尺寸属性列表的第一个为默认选中项
                // From here on lbRBFamily_DrawItem paints every row, which is how incomplete
                // families get their red background.
                lbRBFamily.DrawMode = DrawMode.OwnerDrawVariable;   //设置listbox绘制模式为“自绘制，可变高度”
                if (!flag)
                {
                    this.tabCtrlStyle.SelectedTab = this.tabPageRectangleBeam;     //设置当前页
                    flag = true;
                }

            }
            else
            {
                // With the tab removed its controls are never shown, and IsFull has nothing to
                // check for an empty list.
                this.tabCtrlStyle.TabPages.Remove(tabPageRectangleBeam);     //删除该页
            }

            //矩形柱
            if (m_RColumnMapping.Count > 0)
            {
                foreach (RectSectionMapping mapping in m_RColumnMapping)
                {
                    lbRCFamily.Items.Add(mapping.FamilyName);     //加载族列表
                }
                lbRCFamily.SelectedIndex = 0;                     //设置族列表的第一个为默认选中项
                SetCurrentRectColumnProperties(0);                //设置尺寸属性列表的第一个为默认选中项
                lbRCFamily.DrawMode = DrawMode.OwnerDrawVariable;   //设置listbox绘制模式为“自绘制，可变高度”
                if (!flag)
                {
                    this.tabCtrlStyle.SelectedTab = this.tabPageRectangleColumn;     //设置当前页
                    flag = true;
                }

            }
            else
            {
                this.tabCtrlStyle.TabPages.Remove(tabPageRectangleColumn);     //删除该页
            }

            //圆形柱
            if (m_CColumnMapping.Count > 0)
            {
                foreach (CircleSectionMapping mapping in m_CColumnMapping)
                {
                    lbCCFamily.Items.Add(mapping.FamilyName);
                }
                lbCCFamily.SelectedIndex = 0;                     //设置族列表的第一个为默认选中项
                SetCurrentCircleColumnProperties(0);              //设置尺寸属性列表的第一个为默认选中项
                lbCCFamily.DrawMode = DrawMode.OwnerDrawVariable;   //设置listbox绘制模式为“自绘制，可变高度”
                if (!flag)
                {
                    this.tabCtrlStyle.SelectedTab = this.tabPageCircleColumn;     //设置当前页 
                    flag = true;
                }

            }
            else
            {
                this.tabCtrlStyle.TabPages.Remove(tabPageCircleColumn);     //删除该页
            }
            
        }

        #region 圆形柱

        /// <summary>
        /// 设置直径属性映射关系
        /// </summary>
        private void btnSetDiameter_Click(object sender, EventArgs e)
        {
            // Both a family and a property must be selected; either check failing shows a message
            // and leaves the mapping unchanged.
            object obj1 = lbCCFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            object obj2 = lbCCProperty.SelectedItem;
            if (obj2 == null)
            {
                MessageBox.Show("没有选择尺寸属性");
                return;
            }

            // j is a valid index into SizeProperties because SetCurrentCircleColumnProperties
            // added those names to lbCCProperty in the same order.
            int i = lbCCFamily.SelectedIndex;
            int j = lbCCProperty.SelectedIndex;
            // A circle needs only one property, so unlike the rectangular handlers there is no
            // clash check against another index.
            m_CColumnMapping[i].DiameterNameIndex = j;
            tbCCDiameter.Text = m_CColumnMapping[i].SizeProperties[j];


        }

        /// <summary>
        /// 圆柱中，填充属性列表
        /// </summary>
        /// <param name="familyIndex"></param>
        private void SetCurrentCircleColumnProperties(int familyIndex)
        {
            // Clears and refills the property list for one family, then shows the mapped name,
            // using -1 to mean no diameter chosen yet. Example: SizeProperties ["D", "R"] with
            // DiameterNameIndex 1 lists both names and shows "R".
            CircleSectionMapping mapping = m_CColumnMapping[familyIndex];
            lbCCProperty.Items.Clear();

            var properties = mapping.SizeProperties;

            foreach (string name in properties)
            {
                lbCCProperty.Items.Add(name);
            }

            if (mapping.DiameterNameIndex != -1)
                tbCCDiameter.Text = properties[mapping.DiameterNameIndex];
            else
                tbCCDiameter.Text = "";
        }

        private void lbCFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when no row is selected (index -1); returning here keeps -1
            // from being used as a list index.
            object obj1 = lbCCFamily.SelectedItem;
            if (obj1 == null)
            {
                return;
            }
            else
            {
                int i = lbCCFamily.SelectedIndex;
                SetCurrentCircleColumnProperties(i);
            }
        }

        /// <summary>
        /// 绘制适配和族映射设置不完整的情况
        /// </summary>
        private void lbCFamily_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // e.Index picks the mapping for the row being painted. A mapping whose IsSet is false
            // gets a red fill even when selected, because the red replaces e.BackColor, which
            // would otherwise carry the highlight colour.
            Color cl = e.BackColor;
            if (!m_CColumnMapping[e.Index].IsSet)
                cl = Color.Red;

            e.Graphics.FillRectangle(new SolidBrush(cl), e.Bounds);
            e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(),
                             e.Font, new SolidBrush(e.ForeColor),
                             e.Bounds);
            e.DrawFocusRectangle();

        }


        /// <summary>
        /// 鼠标滑过列表框时显示帮助信息
        /// </summary>
        private void lbCFamily_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove fires on every pixel of movement, so the tooltip is only set when its text
            // differs from the Tag help text. Tag must stay non-null or ToString throws.
            if (this.toolTip.GetToolTip(lbCCFamily) == lbCCFamily.Tag.ToString())
                return;
            this.toolTip.SetToolTip(lbCCFamily, lbCCFamily.Tag.ToString());
        }

        #endregion
        #region 矩形柱和矩形梁

        /// <summary>
        /// 设置宽度属性映射关系
        /// </summary>
        private void btnSetWidth_Click(object sender, EventArgs e)
        {
            // Same two selection guards as the diameter handler; a failed guard changes nothing.
            object obj1 = lbRCFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            object obj2 = lbRCProperty.SelectedItem;
            if (obj2 == null)
            {
                MessageBox.Show("没有选择尺寸属性");
                return;
            }

            int i = lbRCFamily.SelectedIndex;
            int j = lbRCProperty.SelectedIndex;
            //宽/高数据不能同样
            if (m_RColumnMapping[i].HeightNameIndex == j)
            {
                MessageBox.Show("宽/高数据不能相同");
                return;
            }
            m_RColumnMapping[i].WidthNameIndex = j;
            tbRCWidth.Text = m_RColumnMapping[i].SizeProperties[j];

            // Repaints so the family row is redrawn and its red background can clear once the
            // mapping becomes complete.
            this.Refresh();
        }

        /// <summary>
        /// 设置高度属性映射关系
        /// </summary>
        private void btSetHeight_Click(object sender, EventArgs e)
        {
            object obj1 = lbRCFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            object obj2 = lbRCProperty.SelectedItem;
            if (obj2 == null)
            {
                MessageBox.Show("没有选择尺寸属性");
                return;
            }

            int i = lbRCFamily.SelectedIndex;
            int j = lbRCProperty.SelectedIndex;
            //宽/高数据不能同样
            if (m_RColumnMapping[i].WidthNameIndex == j)
            {
                MessageBox.Show("宽/高数据不能相同");
                return;
            }
            m_RColumnMapping[i].HeightNameIndex = j;      //设置高度属性映射
            tbRCHeight.Text = m_RColumnMapping[i].SizeProperties[j];    //添加选中的属性到高度属性编辑框

            this.Refresh();
        }

        /// <summary>
        /// 矩形柱下，填充属性列表
        /// </summary>
        /// <param name="familyIndex"></param>
        private void SetCurrentRectColumnProperties(int familyIndex)
        {
            // Fills the property list and both result boxes for one rectangular-column family; an
            // index of -1 shows an empty box instead of indexing SizeProperties.
            RectSectionMapping mapping = m_RColumnMapping[familyIndex];
            lbRCProperty.Items.Clear();

            var properties = mapping.SizeProperties;

            foreach (string name in properties)
            {
                lbRCProperty.Items.Add(name);
            }

            if (mapping.HeightNameIndex != -1)
                tbRCHeight.Text = properties[mapping.HeightNameIndex];
            else
                tbRCHeight.Text = "";

            if (mapping.WidthNameIndex != -1)
                tbRCWidth.Text = properties[mapping.WidthNameIndex];
            else
                tbRCWidth.Text = "";
        }

        /// <summary>
        /// 族列表选择事件的响应函数
        /// 如果选中的是一个类型，则更新相应的属性列表
        /// </summary>
        private void lbRCFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns on a cleared selection so SetCurrentRectColumnProperties is never called
            // with -1.
            object obj1 = lbRCFamily.SelectedItem;
            if (obj1 == null)
            {
                return;
            }
            else
            {
                int i = lbRCFamily.SelectedIndex;
                SetCurrentRectColumnProperties(i);
            }
        }

        /// <summary>
        /// 绘制适配和族映射设置不完整的情况
        /// </summary>
        private void lbRCFamily_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Same red-for-incomplete painting as the circular list, driven by the
            // rectangular-column mapping at e.Index.
            Color cl = e.BackColor;
            if (!m_RColumnMapping[e.Index].IsSet)
                cl = Color.Red;

            e.Graphics.FillRectangle(new SolidBrush(cl), e.Bounds);
            e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(),
                             e.Font, new SolidBrush(e.ForeColor),
                             e.Bounds);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// 鼠标滑过列表框时显示帮助信息
        /// </summary>
        private void lbRCFamily_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the family list's help tooltip once, then skips the call while the text is
            // unchanged.
            if (this.toolTip.GetToolTip(lbRCFamily) == lbRCFamily.Tag.ToString())
                return;
            this.toolTip.SetToolTip(lbRCFamily, lbRCFamily.Tag.ToString());
        }

        /// <summary>
        /// 将截面尺寸属性对应置换
        /// </summary>
        private void btnSwap_Click(object sender, EventArgs e)
        {
            // Only a family is required; the swap works on that family's current indices, whatever
            // row is selected in the property list.
            object obj1 = lbRCFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            int i = lbRCFamily.SelectedIndex;
            // Both indices are read before either is written, since the second assignment needs
            // the old value of the first.
            int widthNameIndex  = m_RColumnMapping[i].WidthNameIndex;      //保存原始宽度属性映射关系
            int heightNameIndex = m_RColumnMapping[i].HeightNameIndex;     //保存原始高度属性映射关系

            // Nothing to swap when neither side is mapped.
            if (widthNameIndex == -1 && heightNameIndex == -1)
                return;

            // If only one side is mapped, the swap moves it and leaves the other at -1. Example:
            // width 1, height -1 becomes width -1, height 1, so the width box is cleared and the
            // height box shows property 1.
            m_RColumnMapping[i].WidthNameIndex = heightNameIndex;
            m_RColumnMapping[i].HeightNameIndex = widthNameIndex;
            
            if(heightNameIndex != -1)
                tbRCWidth.Text = m_RColumnMapping[i].SizeProperties[heightNameIndex];    //添加原始高度属性到宽度属性编辑框
            else
                tbRCWidth.Text = "";    
            
            if(widthNameIndex != -1)
                tbRCHeight.Text = m_RColumnMapping[i].SizeProperties[widthNameIndex];    //添加原始宽度属性到高度属性编辑框
            else
                tbRCHeight.Text = "";
        }

        /// <summary>
        /// Shows the swap button's Tag text as its tooltip, setting it only when it differs from
        /// the current one.
        /// </summary>
        private void btnSwap_MouseMove_1(object sender, MouseEventArgs e)
        {
            if (this.toolTip.GetToolTip(btnRCSwap) == btnRCSwap.Tag.ToString())
                return;
            this.toolTip.SetToolTip(btnRCSwap, btnRCSwap.Tag.ToString());
        }



        #endregion

        #region 矩形梁

        /// <summary>
        /// 绘制适配和族映射设置不完整的情况
        /// </summary>
        private void lbRBFamily_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Beam version of the row painting; red marks a beam family whose mapping reports
            // IsSet as false.
            Color cl = e.BackColor;
            if (!m_RBeamMapping[e.Index].IsSet)
                cl = Color.Red;

            e.Graphics.FillRectangle(new SolidBrush(cl), e.Bounds);
            e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(),
                             e.Font, new SolidBrush(e.ForeColor),
                             e.Bounds);
            e.DrawFocusRectangle();

        }

        /// <summary>
        /// 鼠标滑过列表框时显示帮助信息
        /// </summary>
        private void lbRBFamily_MouseMove(object sender, MouseEventArgs e)
        {
            // Beam family list tooltip, set from its Tag only when the text changes.
            if (this.toolTip.GetToolTip(lbRBFamily) == lbRBFamily.Tag.ToString())
                return;
            this.toolTip.SetToolTip(lbRBFamily, lbRBFamily.Tag.ToString());
        }

        /// <summary>
        /// 族列表选择事件的响应函数
        /// 如果选中的是一个类型，则更新相应的属性列表
        /// </summary>
        private void lbRBFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItem means no row is selected; the beam property list is refilled
            // only for a real selection.
            object obj1 = lbRBFamily.SelectedItem;
            if (obj1 == null)
            {
                return;
            }
            else
            {
                int i = lbRBFamily.SelectedIndex;
                SetCurrentRectBeamProperties(i);
            }
        }
        /// <summary>
        /// 设置宽度属性映射关系
        /// </summary>
        private void btnSetRBWidth_Click(object sender, EventArgs e)
        {
            // Beam width: checks both selections, refuses the property already used for height,
            // stores the index, then repaints.
            object obj1 = lbRBFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            object obj2 = lbRBProperty.SelectedItem;
            if (obj2 == null)
            {
                MessageBox.Show("没有选择尺寸属性");
                return;
            }

            int i = lbRBFamily.SelectedIndex;
            int j = lbRBProperty.SelectedIndex;
            //宽/高数据不能同样
            if (m_RBeamMapping[i].HeightNameIndex == j)
            {
                MessageBox.Show("宽/高数据不能相同");
                return;
            }
            m_RBeamMapping[i].WidthNameIndex = j;
            tbRBWidth.Text = m_RBeamMapping[i].SizeProperties[j];

            this.Refresh();
        }

        /// <summary>
        /// 设置高度属性映射关系
        /// </summary>
        private void btnSetRBHeight_Click(object sender, EventArgs e)
        {
            // Beam height: same guards and the same clash rule, checked against the width index.
            object obj1 = lbRBFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            object obj2 = lbRBProperty.SelectedItem;
            if (obj2 == null)
            {
                MessageBox.Show("没有选择尺寸属性");
                return;
            }

            int i = lbRBFamily.SelectedIndex;
            int j = lbRBProperty.SelectedIndex;
            //宽/高数据不能同样
            if (m_RBeamMapping[i].WidthNameIndex == j)
            {
                MessageBox.Show("宽/高数据不能相同");
                return;
            }
            m_RBeamMapping[i].HeightNameIndex = j;      //设置高度属性映射
            tbRBHeight.Text = m_RBeamMapping[i].SizeProperties[j];    //添加选中的属性到高度属性编辑框

            this.Refresh();
        }

        /// <summary>
        /// 矩形梁下，填充属性列表
        /// </summary>
        /// <param name="familyIndex"></param>
        private void SetCurrentRectBeamProperties(int familyIndex)
        {
            // Refills the beam property list in SizeProperties order, which is what lets the ">>"
            // handlers use the list's SelectedIndex as a SizeProperties index.
            RectSectionMapping mapping = m_RBeamMapping[familyIndex];
            lbRBProperty.Items.Clear();

            var properties = mapping.SizeProperties;

            foreach (string name in properties)
            {
                lbRBProperty.Items.Add(name);
            }

            if (mapping.HeightNameIndex != -1)
                tbRBHeight.Text = properties[mapping.HeightNameIndex];
            else
                tbRBHeight.Text = "";

            if (mapping.WidthNameIndex != -1)
                tbRBWidth.Text = properties[mapping.WidthNameIndex];
            else
                tbRBWidth.Text = "";
        }


        /// <summary>
        /// 将截面尺寸属性对应置换
        /// </summary>
        private void btnRBSwap_Click(object sender, EventArgs e)
        {
            // Beam swap, same steps as the column swap: save both indices, return if both are -1,
            // exchange, refresh both boxes.
            object obj1 = lbRBFamily.SelectedItem;
            if (obj1 == null)
            {
                MessageBox.Show("没有选择族");
                return;
            }

            int i = lbRBFamily.SelectedIndex;
            int widthNameIndex = m_RBeamMapping[i].WidthNameIndex;      //保存原始宽度属性映射关系
            int heightNameIndex = m_RBeamMapping[i].HeightNameIndex;     //保存原始高度属性映射关系

            // Both unmapped leaves the mapping and the boxes untouched.
            if (widthNameIndex == -1 && heightNameIndex == -1)
                return;

            m_RBeamMapping[i].WidthNameIndex = heightNameIndex;
            m_RBeamMapping[i].HeightNameIndex = widthNameIndex;

            if (heightNameIndex != -1)
                tbRBWidth.Text = m_RBeamMapping[i].SizeProperties[heightNameIndex];    //添加原始高度属性到宽度属性编辑框
            else
                tbRBWidth.Text = "";

            if (widthNameIndex != -1)
                tbRBHeight.Text = m_RBeamMapping[i].SizeProperties[widthNameIndex];    //添加原始宽度属性到高度属性编辑框
            else
                tbRBHeight.Text = "";
        }


        /// <summary>
        /// Swap button tooltip for the beam tab, taken from its Tag.
        /// </summary>
        private void btnRBSwap_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.toolTip.GetToolTip(btnRBSwap) == btnRBSwap.Tag.ToString())
                return;
            this.toolTip.SetToolTip(btnRBSwap, btnRBSwap.Tag.ToString());
        }
        #endregion
        #region form事件
        /// <summary>
        /// form关闭前需要检查设置是否完整
        /// </summary>
        private void SizePropertyMappingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close with an OK result is checked; any other result closes without
            // validation.
            if (this.DialogResult == DialogResult.OK)
            {
                string message = "";
                // IsFull fills message through ref with the first incomplete family it finds.
                if (!IsFull(ref message))
                {
                    MessageBox.Show(message);
                    // Cancelling the close keeps the dialog open so the user can finish the
                    // mapping named in the message.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 检查映射设置是否完善
        /// </summary>
        /// <returns></returns>
        private bool IsFull(ref string message)
        {
            //梁
            foreach (var mapping in m_RBeamMapping)
            {
                // A rectangular beam needs both indices set; either one at -1 stops the scan and
                // reports that family. IsFull tests the indices directly and does not use IsSet.
                if (mapping.HeightNameIndex == -1 || mapping.WidthNameIndex == -1)
                {
                    message = "矩形梁(" + mapping.FamilyName + ")截面尺寸映射设置不完整！";
                    return false;
                }
            }

            //矩形柱
            foreach (var mapping in m_RColumnMapping)
            {
                // Checked only after every beam passed, so at most one message is produced per
                // close attempt.
                if (mapping.HeightNameIndex == -1 || mapping.WidthNameIndex == -1)
                {
                    message = "矩形柱(" + mapping.FamilyName + ")截面尺寸映射设置不完整！";
                    return false;
                }
            }

            //圆形柱
            foreach (var mapping in m_CColumnMapping)
            {
                // A circular column is complete once its diameter index is set.
                if (mapping.DiameterNameIndex == -1)
                {
                    message = "圆形柱(" + mapping.FamilyName + ")截面尺寸映射设置不完整！";
                    return false;
                }
            }

            // Reached only when all three lists pass, including when every list is empty.
            return true;
        }


        

        #endregion
    }
}
