/*
 * A modal dialog for editing a straight duct's airflow, width and height, with velocity, friction
 * and resistance results recalculated as the user types. The constructor stores the duct's
 * starting flow and size, fills the size lists from the document's round or rectangular sections,
 * and shows the existing results without recalculating. Each edit handler writes into the same
 * duct object and recalculates it through UpdateResult, so the duct changes in place while the
 * dialog is open. Closing without OK restores the stored values and recalculates. The Modify
 * button copies the checkbox flags and entered values to public properties for the caller.
 */
using System;
using System.Windows.Forms;
using WelviVio.Controls;
using WelviVio.LIB;
using System.Collections.Generic;

namespace WelviVio.Temp
{
    internal class DuctModifyForm : System.Windows.Forms.Form
    {
        private HYDuctStraight m_DuctStraight;
        private HYDuctSystemDocument m_Document;
        /// <summary>
        /// Snapshot of the duct taken in the constructor, so OnFormClosed can roll back live edits
        /// when the dialog is not confirmed.
        /// </summary>
        private double m_OrigFlow;
        private int m_OrigWidth;
        private int m_OrigHeight;
        private System.ComponentModel.IContainer components = null;
        private HYTextBox hyTextBoxFlow;
        private HYComboBox hyComboBoxHeight;
        private HYComboBox hyComboBoxWidth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelVelocity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelRm;
        private HYTextBox hyTextBoxP;
        private HYTextBox hyTextBoxPl;
        private HYTextBox hyTextBoxVelocity;
        private HYTextBox hyTextBoxPd;
        private HYTextBox hyTextBoxCoefficient;
        private HYTextBox hyTextBoxRm;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonModify;
        private System.Windows.Forms.CheckBox checkBoxFlow;
        private System.Windows.Forms.CheckBox checkBoxHeight;
        private System.Windows.Forms.CheckBox checkBoxWidth;
        private System.Windows.Forms.CheckBox checkBox4;
        private HYTextBox hyTextBoxLength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        //
        //窗体重写方法 Dispose
        //用于清理所有正在使用的资源。
        //
        //如果为 true，则释放托管资源和非托管资源；如果为 false，则仅释放非托管资源。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //设置属性
        public bool ModifyFlow { get; set; }
        public bool ModifyWidth { get; set; }
        public bool ModifyHeight { get; set; }
        public double Flow { get; set; }
        public int SectionHeight { get; set; }
        public int SectionWidth { get; set; }

        //窗体构造函数
        public DuctModifyForm()
        {
            //
            //InitializeComponent 窗体初始化
            //
            InitializeComponent();
            //
            //设置图标
            //
            this.Icon = Resources.WelviVioIcon;
            //
            //设置窗体居中父窗体
            //
            this.CenterToParent();
            //
            //初始化属性值
            //
            ModifyFlow = false;
            ModifyWidth = false;
            ModifyHeight = false;
        }



        //重载构造函数
        public DuctModifyForm(HYDuctStraight straight, HYDuctSystemDocument doc)
            : this()
        {
            m_Document = doc;
            m_DuctStraight = new HYDuctStraight();
            //初始化变量
            m_DuctStraight = straight;
            m_OrigFlow = m_DuctStraight.Flow;
            m_OrigWidth = m_DuctStraight.Width;
            m_OrigHeight = m_DuctStraight.Height;
            //将风量赋值到窗体风量文本框
            SetFlow(m_DuctStraight.Flow);
            //如果风管是圆形风管
            if (m_DuctStraight.Shape == HYShapeProfile.Round)
            {
                //风管高设置前端为不可用
                checkBoxHeight.Enabled = false;
                //风管高设置前端为不可用
                hyComboBoxHeight.Enabled = false;
                //初始化圆形风管直径列表
                SortedSet<int> rdiameter;
                // Round ducts fill only the width list, which serves as the diameter list; the
                // height controls stay disabled and empty.
                m_Document.Rounds.GetAllWidth(out rdiameter);
                foreach (int section in rdiameter)
                {
                    hyComboBoxWidth.AddItem(section.ToString());
                }
            }
            //如果不是圆形风管
            else
            {
                //初始化矩形风管宽与高列表
                SortedSet<int> seth, setw;
                doc.Rects.GetAllWidth(out setw);
                doc.Rects.GetAllWidth(out seth);
                foreach (int section in setw)
                {
                    hyComboBoxWidth.AddItem(section.ToString());
                }
                foreach (int section in seth)
                {
                    hyComboBoxHeight.AddItem(section.ToString());
                }
                //将风管高赋值到窗体风管高
                hyComboBoxHeight.SetValue(m_DuctStraight.Height);
            }
            //将风管宽赋值到窗体风管宽
            hyComboBoxWidth.SetValue(m_DuctStraight.Width);
            //将控制长度赋值到窗体风管长
            hyTextBoxLength.SetValue(m_DuctStraight.Length);
            //参数重新计算,并将计算结果返回给窗体相关元素
            UpdateResult(false);
        }

        /// <summary>
        /// 将风量赋值到窗体风量文本框
        /// </summary>
        private void SetFlow(double flow)
        {
            // The box shows the duct flow multiplied by 3600, matching the m³/h label: 0.5 is
            // displayed as 1800. GetFlow divides by 3600 again.
            hyTextBoxFlow.SetValue(flow * 3600);
        }
        private double GetFlow()
        {
            // The fallback is the current flow times 3600, so text that does not parse (empty or
            // non-numeric) returns the duct's existing flow unchanged after the division.
            return hyTextBoxFlow.GetValue(m_DuctStraight.Flow * 3600) / 3600;
        }
        /// <summary>
        /// Event handlers use the default true so the duct is recalculated against the document
        /// options before its results are displayed.
        /// </summary>
        private void UpdateResult(bool cal = true)
        {
            if (cal)
            {
                m_DuctStraight.Cal(m_Document.Option);
            }
            hyTextBoxVelocity.SetValue(m_DuctStraight.Velocity);
            hyTextBoxRm.SetValue(m_DuctStraight.Rm);
            hyTextBoxCoefficient.SetValue(m_DuctStraight.Coefficient);
            hyTextBoxPl.SetValue(m_DuctStraight.FrictionalResistance);
            hyTextBoxPd.SetValue(m_DuctStraight.ShockResistance);
            hyTextBoxP.SetValue(m_DuctStraight.Resistance);
        }

        #region 窗体响应事件

        /// <summary>
        /// Both the Cancel button (DialogResult.Cancel) and closing the window leave DialogResult
        /// other than OK, so every non-confirmed close restores the snapshot and recalculates. The
        /// null check covers a form built with the parameterless constructor.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK && m_DuctStraight != null)
            {
                m_DuctStraight.Flow = m_OrigFlow;
                m_DuctStraight.Width = m_OrigWidth;
                m_DuctStraight.Height = m_OrigHeight;
                m_DuctStraight.Cal(m_Document.Option);
            }
            base.OnFormClosed(e);
        }


        private void hyTextBoxFlow_TextChanged(object sender, EventArgs e)
        {
            m_DuctStraight.Flow = GetFlow();
            UpdateResult();
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {
            // Values are copied whether or not their boxes are checked, so the caller has to
            // consult the Modify flags. For a round duct the height combo is empty and its
            // GetValue returns the default 0.
            ModifyFlow = checkBoxFlow.Checked;
            ModifyHeight = checkBoxHeight.Checked;
            ModifyWidth = checkBoxWidth.Checked;
            Flow = GetFlow();
            SectionWidth = hyComboBoxWidth.GetValue();
            SectionHeight = hyComboBoxHeight.GetValue();
            // Setting DialogResult closes the modal form, and OnFormClosed then keeps the edits
            // because the result is OK.
            DialogResult = DialogResult.OK;
        }

        private void hyComboBoxWidth_textChanged(object sender, EventArgs e)
        {
            // Text that does not parse keeps the current width, so a half-typed entry does not
            // zero the duct.
            m_DuctStraight.Width = hyComboBoxWidth.GetValue(m_DuctStraight.Width);
            UpdateResult();
        }

        private void hyComboBoxHeight_textChanged(object sender, EventArgs e)
        {
            m_DuctStraight.Height = hyComboBoxHeight.GetValue(m_DuctStraight.Height);
            UpdateResult();
        }

        /// <summary>
        /// The checkboxes only gate editing. The flow box and both combos start disabled in the
        /// designer, and the flow checkbox itself is hidden.
        /// </summary>
        private void checkBoxFlow_CheckedChanged(object sender, EventArgs e)
        {
            hyTextBoxFlow.Enabled = checkBoxFlow.Checked;
        }

        private void checkBoxWidth_CheckedChanged(object sender, EventArgs e)
        {
            hyComboBoxWidth.Enabled = checkBoxWidth.Checked;
        }

        private void checkBoxHeight_CheckedChanged(object sender, EventArgs e)
        {
            hyComboBoxHeight.Enabled = checkBoxHeight.Checked;
        }

        #endregion

        #region 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelVelocity = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRm = new System.Windows.Forms.Label();
            this.hyTextBoxP = new HYTextBox();
            this.hyTextBoxPl = new HYTextBox();
            this.hyTextBoxVelocity = new HYTextBox();
            this.hyTextBoxPd = new HYTextBox();
            this.hyTextBoxCoefficient = new HYTextBox();
            this.hyTextBoxRm = new HYTextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonModify = new System.Windows.Forms.Button();
            this.checkBoxFlow = new System.Windows.Forms.CheckBox();
            this.checkBoxHeight = new System.Windows.Forms.CheckBox();
            this.checkBoxWidth = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.hyTextBoxLength = new HYTextBox();
            this.hyComboBoxWidth = new HYComboBox();
            this.hyComboBoxHeight = new HYComboBox();
            this.hyTextBoxFlow = new HYTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.labelVelocity);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelRm);
            this.groupBox1.Controls.Add(this.hyTextBoxP);
            this.groupBox1.Controls.Add(this.hyTextBoxPl);
            this.groupBox1.Controls.Add(this.hyTextBoxVelocity);
            this.groupBox1.Controls.Add(this.hyTextBoxPd);
            this.groupBox1.Controls.Add(this.hyTextBoxCoefficient);
            this.groupBox1.Controls.Add(this.hyTextBoxRm);
            this.groupBox1.Location = new System.Drawing.Point(12, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(210, 195);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "计算结果";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "总阻力(Pa):";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "沿程阻力(Pa):";
            //
            // labelVelocity
            //
            this.labelVelocity.AutoSize = true;
            this.labelVelocity.Location = new System.Drawing.Point(14, 27);
            this.labelVelocity.Name = "labelVelocity";
            this.labelVelocity.Size = new System.Drawing.Size(65, 12);
            this.labelVelocity.TabIndex = 0;
            this.labelVelocity.Text = "风速(m/s):";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "局部阻力(Pa):";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "局阻系数:";
            //
            // labelRm
            //
            this.labelRm.AutoSize = true;
            this.labelRm.Location = new System.Drawing.Point(14, 55);
            this.labelRm.Name = "labelRm";
            this.labelRm.Size = new System.Drawing.Size(47, 12);
            this.labelRm.TabIndex = 2;
            this.labelRm.Text = "比摩阻:";
            //
            // hyTextBoxP
            //
            this.hyTextBoxP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxP.Efficacious = -1;
            this.hyTextBoxP.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxP.IsEmpty = true;
            this.hyTextBoxP.IsInt = NumberType.Double;
            this.hyTextBoxP.IsNumber = InputSelection.Yes;
            this.hyTextBoxP.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxP.IsRecord = false;
            this.hyTextBoxP.IsRemoveZero = true;
            this.hyTextBoxP.Location = new System.Drawing.Point(104, 163);
            this.hyTextBoxP.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxP.Name = "hyTextBoxP";
            this.hyTextBoxP.Prefix = "";
            this.hyTextBoxP.ReadOnly = true;
            this.hyTextBoxP.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxP.TabIndex = 11;
            //
            // hyTextBoxPl
            //
            this.hyTextBoxPl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxPl.Efficacious = -1;
            this.hyTextBoxPl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxPl.IsEmpty = true;
            this.hyTextBoxPl.IsInt = NumberType.Double;
            this.hyTextBoxPl.IsNumber = InputSelection.Yes;
            this.hyTextBoxPl.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxPl.IsRecord = false;
            this.hyTextBoxPl.IsRemoveZero = true;
            this.hyTextBoxPl.Location = new System.Drawing.Point(104, 107);
            this.hyTextBoxPl.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxPl.Name = "hyTextBoxPl";
            this.hyTextBoxPl.Prefix = "";
            this.hyTextBoxPl.ReadOnly = true;
            this.hyTextBoxPl.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxPl.TabIndex = 7;
            //
            // hyTextBoxVelocity
            //
            this.hyTextBoxVelocity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxVelocity.Efficacious = -1;
            this.hyTextBoxVelocity.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxVelocity.IsEmpty = true;
            this.hyTextBoxVelocity.IsInt = NumberType.Double;
            this.hyTextBoxVelocity.IsNumber = InputSelection.Yes;
            this.hyTextBoxVelocity.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxVelocity.IsRecord = false;
            this.hyTextBoxVelocity.IsRemoveZero = true;
            this.hyTextBoxVelocity.Location = new System.Drawing.Point(104, 23);
            this.hyTextBoxVelocity.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxVelocity.Name = "hyTextBoxVelocity";
            this.hyTextBoxVelocity.Prefix = "";
            this.hyTextBoxVelocity.ReadOnly = true;
            this.hyTextBoxVelocity.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxVelocity.TabIndex = 1;
            //
            // hyTextBoxPd
            //
            this.hyTextBoxPd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxPd.Efficacious = -1;
            this.hyTextBoxPd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxPd.IsEmpty = true;
            this.hyTextBoxPd.IsInt = NumberType.Double;
            this.hyTextBoxPd.IsNumber = InputSelection.Yes;
            this.hyTextBoxPd.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxPd.IsRecord = false;
            this.hyTextBoxPd.IsRemoveZero = true;
            this.hyTextBoxPd.Location = new System.Drawing.Point(104, 135);
            this.hyTextBoxPd.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxPd.Name = "hyTextBoxPd";
            this.hyTextBoxPd.Prefix = "";
            this.hyTextBoxPd.ReadOnly = true;
            this.hyTextBoxPd.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxPd.TabIndex = 9;
            //
            // hyTextBoxCoefficient
            //
            this.hyTextBoxCoefficient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxCoefficient.Efficacious = -1;
            this.hyTextBoxCoefficient.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxCoefficient.IsEmpty = true;
            this.hyTextBoxCoefficient.IsInt = NumberType.Double;
            this.hyTextBoxCoefficient.IsNumber = InputSelection.Yes;
            this.hyTextBoxCoefficient.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxCoefficient.IsRecord = false;
            this.hyTextBoxCoefficient.IsRemoveZero = true;
            this.hyTextBoxCoefficient.Location = new System.Drawing.Point(104, 79);
            this.hyTextBoxCoefficient.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxCoefficient.Name = "hyTextBoxCoefficient";
            this.hyTextBoxCoefficient.Prefix = "";
            this.hyTextBoxCoefficient.ReadOnly = true;
            this.hyTextBoxCoefficient.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxCoefficient.TabIndex = 5;
            //
            // hyTextBoxRm
            //
            this.hyTextBoxRm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxRm.Efficacious = -1;
            this.hyTextBoxRm.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxRm.IsEmpty = true;
            this.hyTextBoxRm.IsInt = NumberType.Double;
            this.hyTextBoxRm.IsNumber = InputSelection.Yes;
            this.hyTextBoxRm.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxRm.IsRecord = false;
            this.hyTextBoxRm.IsRemoveZero = true;
            this.hyTextBoxRm.Location = new System.Drawing.Point(104, 51);
            this.hyTextBoxRm.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxRm.Name = "hyTextBoxRm";
            this.hyTextBoxRm.Prefix = "";
            this.hyTextBoxRm.ReadOnly = true;
            this.hyTextBoxRm.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxRm.TabIndex = 3;
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(147, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonModify
            //
            this.buttonModify.Location = new System.Drawing.Point(66, 308);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new System.Drawing.Size(75, 23);
            this.buttonModify.TabIndex = 9;
            this.buttonModify.Text = "修改";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            //
            // checkBoxFlow
            //
            this.checkBoxFlow.AutoSize = true;
            this.checkBoxFlow.Location = new System.Drawing.Point(15, 13);
            this.checkBoxFlow.Name = "checkBoxFlow";
            this.checkBoxFlow.Size = new System.Drawing.Size(90, 16);
            this.checkBoxFlow.TabIndex = 0;
            this.checkBoxFlow.Text = "风量(m³/h):";
            this.checkBoxFlow.UseVisualStyleBackColor = true;
            this.checkBoxFlow.Visible = false;
            this.checkBoxFlow.CheckedChanged += new System.EventHandler(this.checkBoxFlow_CheckedChanged);
            //
            // checkBoxHeight
            //
            this.checkBoxHeight.AutoSize = true;
            this.checkBoxHeight.Location = new System.Drawing.Point(15, 59);
            this.checkBoxHeight.Name = "checkBoxHeight";
            this.checkBoxHeight.Size = new System.Drawing.Size(66, 16);
            this.checkBoxHeight.TabIndex = 4;
            this.checkBoxHeight.Text = "高(mm):";
            this.checkBoxHeight.UseVisualStyleBackColor = true;
            this.checkBoxHeight.CheckedChanged += new System.EventHandler(this.checkBoxHeight_CheckedChanged);
            //
            // checkBoxWidth
            //
            this.checkBoxWidth.AutoSize = true;
            this.checkBoxWidth.Location = new System.Drawing.Point(15, 36);
            this.checkBoxWidth.Name = "checkBoxWidth";
            this.checkBoxWidth.Size = new System.Drawing.Size(66, 16);
            this.checkBoxWidth.TabIndex = 2;
            this.checkBoxWidth.Text = "宽(mm):";
            this.checkBoxWidth.UseVisualStyleBackColor = true;
            this.checkBoxWidth.CheckedChanged += new System.EventHandler(this.checkBoxWidth_CheckedChanged);
            //
            // checkBox4
            //
            this.checkBox4.AutoSize = true;
            this.checkBox4.Enabled = false;
            this.checkBox4.Location = new System.Drawing.Point(15, 82);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(72, 16);
            this.checkBox4.TabIndex = 6;
            this.checkBox4.Text = "长度(m):";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.Visible = false;
            //
            // hyTextBoxLength
            //
            this.hyTextBoxLength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxLength.Efficacious = -1;
            this.hyTextBoxLength.Enabled = false;
            this.hyTextBoxLength.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxLength.IsEmpty = false;
            this.hyTextBoxLength.IsInt = NumberType.Double;
            this.hyTextBoxLength.IsNumber = InputSelection.Yes;
            this.hyTextBoxLength.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxLength.IsRecord = false;
            this.hyTextBoxLength.IsRemoveZero = true;
            this.hyTextBoxLength.Location = new System.Drawing.Point(116, 80);
            this.hyTextBoxLength.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxLength.Name = "hyTextBoxLength";
            this.hyTextBoxLength.Prefix = "";
            this.hyTextBoxLength.ReadOnly = true;
            this.hyTextBoxLength.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxLength.TabIndex = 7;
            //
            // hyComboBoxWidth
            //
            this.hyComboBoxWidth.BackColor = System.Drawing.SystemColors.Window;
            this.hyComboBoxWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyComboBoxWidth.DataSource = null;
            this.hyComboBoxWidth.DisplayMember = "";
            this.hyComboBoxWidth.DropDownWidth = 83;
            this.hyComboBoxWidth.Enabled = false;
            this.hyComboBoxWidth.IsInt = NumberType.Int;
            this.hyComboBoxWidth.IsNumber = InputSelection.Yes;
            this.hyComboBoxWidth.IsPositive = SymbolSelect.Positive;
            this.hyComboBoxWidth.Location = new System.Drawing.Point(116, 34);
            this.hyComboBoxWidth.Name = "hyComboBoxWidth";
            this.hyComboBoxWidth.SelectedIndex = -1;
            this.hyComboBoxWidth.SelectedItem = null;
            this.hyComboBoxWidth.Size = new System.Drawing.Size(85, 21);
            this.hyComboBoxWidth.TabIndex = 3;
            this.hyComboBoxWidth.textChanged += new SelectedIndexChanged(this.hyComboBoxWidth_textChanged);
            //
            // hyComboBoxHeight
            //
            this.hyComboBoxHeight.BackColor = System.Drawing.SystemColors.Window;
            this.hyComboBoxHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyComboBoxHeight.DataSource = null;
            this.hyComboBoxHeight.DisplayMember = "";
            this.hyComboBoxHeight.DropDownWidth = 83;
            this.hyComboBoxHeight.Enabled = false;
            this.hyComboBoxHeight.IsInt = NumberType.All;
            this.hyComboBoxHeight.IsNumber = InputSelection.No;
            this.hyComboBoxHeight.IsPositive = SymbolSelect.All;
            this.hyComboBoxHeight.Location = new System.Drawing.Point(116, 57);
            this.hyComboBoxHeight.Name = "hyComboBoxHeight";
            this.hyComboBoxHeight.SelectedIndex = -1;
            this.hyComboBoxHeight.SelectedItem = null;
            this.hyComboBoxHeight.Size = new System.Drawing.Size(85, 21);
            this.hyComboBoxHeight.TabIndex = 5;
            this.hyComboBoxHeight.textChanged += new SelectedIndexChanged(this.hyComboBoxHeight_textChanged);
            //
            // hyTextBoxFlow
            //
            this.hyTextBoxFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxFlow.Efficacious = -1;
            this.hyTextBoxFlow.Enabled = false;
            this.hyTextBoxFlow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxFlow.IsEmpty = false;
            this.hyTextBoxFlow.IsInt = NumberType.Double;
            this.hyTextBoxFlow.IsNumber = InputSelection.Yes;
            this.hyTextBoxFlow.IsPositive = SymbolSelect.Positive;
            this.hyTextBoxFlow.IsRecord = false;
            this.hyTextBoxFlow.IsRemoveZero = true;
            this.hyTextBoxFlow.Location = new System.Drawing.Point(116, 11);
            this.hyTextBoxFlow.MostValue = new MostValue(0d, 0d);
            this.hyTextBoxFlow.Name = "hyTextBoxFlow";
            this.hyTextBoxFlow.Prefix = "";
            this.hyTextBoxFlow.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxFlow.TabIndex = 1;
            this.hyTextBoxFlow.TextChanged += new System.EventHandler(this.hyTextBoxFlow_TextChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "长度(m):";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "风量(m³/h):";
            //
            // DuctModifyForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(233, 336);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hyTextBoxLength);
            this.Controls.Add(this.checkBoxWidth);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBoxHeight);
            this.Controls.Add(this.checkBoxFlow);
            this.Controls.Add(this.buttonModify);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.hyComboBoxWidth);
            this.Controls.Add(this.hyComboBoxHeight);
            this.Controls.Add(this.hyTextBoxFlow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuctModifyForm";
            this.Text = "修改";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    /// <summary>
    /// Extension helpers that convert between the custom controls' text and numbers, falling back
    /// to a caller-supplied default on bad input.
    /// </summary>
    internal static class HYTextBoxExtern
    {
        public static void SetValue(this HYTextBox tb, double doubleValue)
        {
            // Values are formatted to three decimals through StringTools, so what the result boxes
            // display is the rounded value.
            tb.Text = StringTools.DoubleToString(doubleValue, 3);
        }

        public static double GetValue(this HYTextBox tb, double defValue = 0)
        {
            double value = defValue;
            // TryParse sets value to 0 when it fails, so the default has to be assigned again
            // here; without this, an empty box would read as 0 rather than defValue.
            if (!double.TryParse(tb.Text, out value))
            {
                value = defValue;
            }
            return value;
        }

        public static void SetValue(this HYComboBox combo, int intValue)
        {
            // Only the text is written, so a width that is not in the dropdown list is still shown
            // as typed.
            combo.Text = intValue.ToString();
        }
        public static int GetValue(this HYComboBox combo, int defValue = 0)
        {
            int value = defValue;
            // As with the text box, a failed parse would leave 0, so defValue is restored. For
            // example, "abc" with default 400 returns 400.
            if (!int.TryParse(combo.Text, out value))
            {
                value = defValue;
            }
            return value;
        }
    }
}
