/*
 * Provides a modal dialog that batch-edits a caller's list of level rows in place. Each row can
 * get a new name (prefix + number + suffix), one shared height, and one level type name chosen
 * from the document's LevelType names. The constructor keeps the caller's list and fills the type
 * combo box. OK validates the inputs, writes the checked fields into every row, records the
 * numbering direction in the public type field, and closes with DialogResult.OK. Text edits
 * refresh a name preview, and each checkbox enables or disables its own inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Assist;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace CydaRio.GlobleSetModule
{
    public class DlgMultModify : System.Windows.Forms.Form
    {
        private UIApplication m_application;
        private Document m_docment;

        /// <summary>
        /// Same list object the caller passed; OK changes its items directly, so the caller sees
        /// the edits without copying anything back.
        /// </summary>
        List<LevelsDataSource> m_srcData;

        /// <summary>
        /// Set to 0 after ascending numbering and 1 after descending numbering; it keeps its old
        /// value if the dialog is cancelled.
        /// </summary>
        public int type = 0;

        #region 构造函数
        /// <summary>
        /// Builds the controls only; the document and list stay unset, so InitLevelType cannot run
        /// from here.
        /// </summary>
        public DlgMultModify()
        {
            this.InitializeComponent();
        }

        public DlgMultModify(UIApplication app, ref List<LevelsDataSource> srcData)
        {
            m_application = app;
            m_docment = app.ActiveUIDocument.Document;
            m_srcData = srcData;
            this.InitializeComponent();
            // Must follow InitializeComponent, because it fills cmbSymType, which only exists
            // after that call.
            this.InitLevelType();
        }

        #endregion 构造函数

        /// <summary>
        /// Skips repeated type names through the Contains check, then selects the first entry so
        /// SelectedItem has a value whenever any type was found.
        /// </summary>
        public void InitLevelType()
        {
            IList<Autodesk.Revit.DB.Element> elelist = ElementFiltering.FindSpecialElements(m_docment, typeof(LevelType), BuiltInCategory.OST_Levels);

            foreach (Element element in elelist)
            {
                LevelType LevelEle = element as LevelType;

                string strname = LevelEle.Name;//标高类型名

                if (!cmbSymType.Items.Contains(strname))
                {
                    cmbSymType.Items.Add(strname);
                }
            }

            if (cmbSymType.Items.Count > 0)
            {
                cmbSymType.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int startnum = 0;

            // An empty start number is allowed and leaves startnum at 0; only non-empty text that
            // is not an integer is rejected.
            if (tbStartNum.Text != "" && !int.TryParse(tbStartNum.Text, out startnum))
            {
                System.Windows.Forms.MessageBox.Show("起始编号只能是整数！");
                tbStartNum.Focus();
                return;
            }

            // This check runs whether or not cbModifyHeight is checked.
            if (!StringUtil.isNumberic2(tbDefaultH.Text))
            {
                System.Windows.Forms.MessageBox.Show("楼层高度只能是正实数！");
                tbDefaultH.Focus();
                return;
            }

            if (rbAdd.Checked)
            {
                type = 0;

                // Numbers run downward through the list, so the last row gets startnum; with
                // startnum 1 and 3 rows, the names get 3, 2, 1.
                int maxnum = startnum + m_srcData.Count - 1;
                // True only when startnum is negative and the run reaches 0 or above; then each
                // non-negative value is raised by 1 so 0 is skipped. With startnum -2 and 4 rows,
                // maxnum is 1 and the rows get 2, 1, -1, -2.
                bool isCanAdd = (startnum >= 0 || m_srcData.Count + startnum <= 0) ? false : true;

                int tempCols = maxnum;
                for (int i = 0; i < m_srcData.Count; i++)
                {
                    if (isCanAdd)
                    {
                        tempCols = maxnum - i;
                        if (tempCols >= 0)
                        {
                            tempCols += 1;
                        }

                    }
                    else
                    {
                        tempCols = maxnum - i;
                    }
                    // Built on every pass but stored only when renaming is checked.
                    string num = tbBefore.Text + tempCols.ToString() + tbAfter.Text;
                    if (cbModifyName.Checked)
                    {
                        m_srcData.ElementAt(i).Name = num;
                    }
                    if (cbModifyHeight.Checked)
                    {
                        // Every row receives the same parsed height.
                        m_srcData.ElementAt(i).LevelHeight = Convert.ToDouble(tbDefaultH.Text);
                    }
                    if (cbModifyType.Checked)
                    {
                        m_srcData.ElementAt(i).Type = cmbSymType.SelectedItem.ToString();
                    }
                }
            }
            else if (rbCut.Checked)
            {
                type = 1;
                int maxnum = startnum;
                // The first row gets startnum and later rows count down. When startnum is positive
                // and smaller than the row count, values at or below 0 are lowered by 1 so 0 is
                // skipped. With startnum 2 and 4 rows, the rows get 2, 1, -1, -2.
                bool isCanAdd = (startnum <= 0 || m_srcData.Count - startnum <= 0) ? false : true;

                int tempCols = maxnum;
                for (int i = 0; i < m_srcData.Count; i++)
                {
                    if (isCanAdd)
                    {
                        tempCols = maxnum - i;
                        if (tempCols <= 0)
                        {
                            tempCols -= 1;
                        }

                    }
                    else
                    {
                        tempCols = maxnum - i;
                    }
                    string num = tbBefore.Text + tempCols.ToString() + tbAfter.Text;
                    if (cbModifyName.Checked)
                    {
                        m_srcData.ElementAt(i).Name = num;
                    }
                    if (cbModifyHeight.Checked)
                    {
                        m_srcData.ElementAt(i).LevelHeight = Convert.ToDouble(tbDefaultH.Text);
                    }
                    if (cbModifyType.Checked)
                    {
                        m_srcData.ElementAt(i).Type = cmbSymType.SelectedItem.ToString();
                    }
                }
            }



            // Setting DialogResult closes the modal form; the return statements above leave it
            // open for correction.
            this.DialogResult = DialogResult.OK;
        }

        private void tbBefore_TextChanged(object sender, EventArgs e)
        {
            // The preview shows only the typed start number, not the direction or later numbers;
            // the two handlers below build the same text.
            lblPreview.Text = "层名预览：" + tbBefore.Text + tbStartNum.Text + tbAfter.Text;
        }

        private void tbStartNum_TextChanged(object sender, EventArgs e)
        {
            lblPreview.Text = "层名预览：" + tbBefore.Text + tbStartNum.Text + tbAfter.Text;
        }

        private void tbAfter_TextChanged(object sender, EventArgs e)
        {
            lblPreview.Text = "层名预览：" + tbBefore.Text + tbStartNum.Text + tbAfter.Text;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox cmbSymType;
        private System.Windows.Forms.TextBox tbDefaultH;
        private System.Windows.Forms.TextBox tbAfter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbStartNum;
        private System.Windows.Forms.TextBox tbBefore;
        private System.Windows.Forms.RadioButton rbAdd;
        private System.Windows.Forms.RadioButton rbCut;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Cancel carries DialogResult.Cancel and is the form's CancelButton, so Esc closes the
        /// form without touching the list. OK has no DialogResult and closes only through
        /// btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMultModify));
            this.btnOK = new System.Windows.Forms.Button();
            this.cmbSymType = new System.Windows.Forms.ComboBox();
            this.tbDefaultH = new System.Windows.Forms.TextBox();
            this.tbAfter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbStartNum = new System.Windows.Forms.TextBox();
            this.tbBefore = new System.Windows.Forms.TextBox();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.rbCut = new System.Windows.Forms.RadioButton();
            this.cbModifyName = new System.Windows.Forms.CheckBox();
            this.cbModifyHeight = new System.Windows.Forms.CheckBox();
            this.cbModifyType = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(35, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(79, 23);
            this.btnOK.TabIndex = 25;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cmbSymType
            // 
            this.cmbSymType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSymType.FormattingEnabled = true;
            this.cmbSymType.Location = new System.Drawing.Point(164, 189);
            this.cmbSymType.Name = "cmbSymType";
            this.cmbSymType.Size = new System.Drawing.Size(100, 20);
            this.cmbSymType.TabIndex = 24;
            // 
            // tbDefaultH
            // 
            this.tbDefaultH.Location = new System.Drawing.Point(54, 190);
            this.tbDefaultH.Name = "tbDefaultH";
            this.tbDefaultH.Size = new System.Drawing.Size(76, 21);
            this.tbDefaultH.TabIndex = 22;
            this.tbDefaultH.Text = "3000";
            // 
            // tbAfter
            // 
            this.tbAfter.Location = new System.Drawing.Point(70, 80);
            this.tbAfter.Name = "tbAfter";
            this.tbAfter.Size = new System.Drawing.Size(76, 21);
            this.tbAfter.TabIndex = 23;
            this.tbAfter.TextChanged += new System.EventHandler(this.tbAfter_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "起始编号";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "楼层前缀";
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(7, 115);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(65, 12);
            this.lblPreview.TabIndex = 14;
            this.lblPreview.Text = "层名预览：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(135, 192);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "标头";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 193);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "层高";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(164, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 17;
            this.label2.Text = "楼层后缀";
            // 
            // tbStartNum
            // 
            this.tbStartNum.Location = new System.Drawing.Point(70, 50);
            this.tbStartNum.Name = "tbStartNum";
            this.tbStartNum.Size = new System.Drawing.Size(76, 21);
            this.tbStartNum.TabIndex = 20;
            this.tbStartNum.Text = "1";
            this.tbStartNum.TextChanged += new System.EventHandler(this.tbStartNum_TextChanged);
            // 
            // tbBefore
            // 
            this.tbBefore.Location = new System.Drawing.Point(70, 20);
            this.tbBefore.Name = "tbBefore";
            this.tbBefore.Size = new System.Drawing.Size(76, 21);
            this.tbBefore.TabIndex = 21;
            this.tbBefore.Text = "楼层";
            this.tbBefore.TextChanged += new System.EventHandler(this.tbBefore_TextChanged);
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Checked = true;
            this.rbAdd.Location = new System.Drawing.Point(156, 21);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(71, 16);
            this.rbAdd.TabIndex = 27;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "编号递增";
            this.rbAdd.UseVisualStyleBackColor = true;
            // 
            // rbCut
            // 
            this.rbCut.AutoSize = true;
            this.rbCut.Location = new System.Drawing.Point(156, 51);
            this.rbCut.Name = "rbCut";
            this.rbCut.Size = new System.Drawing.Size(71, 16);
            this.rbCut.TabIndex = 27;
            this.rbCut.Text = "编号递减";
            this.rbCut.UseVisualStyleBackColor = true;
            // 
            // cbModifyName
            // 
            this.cbModifyName.AutoSize = true;
            this.cbModifyName.Checked = true;
            this.cbModifyName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModifyName.Location = new System.Drawing.Point(12, 12);
            this.cbModifyName.Name = "cbModifyName";
            this.cbModifyName.Size = new System.Drawing.Size(72, 16);
            this.cbModifyName.TabIndex = 28;
            this.cbModifyName.Text = "修改层名";
            this.cbModifyName.UseVisualStyleBackColor = true;
            this.cbModifyName.CheckedChanged += new System.EventHandler(this.cbModifyName_CheckedChanged);
            // 
            // cbModifyHeight
            // 
            this.cbModifyHeight.AutoSize = true;
            this.cbModifyHeight.Checked = true;
            this.cbModifyHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModifyHeight.Location = new System.Drawing.Point(90, 12);
            this.cbModifyHeight.Name = "cbModifyHeight";
            this.cbModifyHeight.Size = new System.Drawing.Size(72, 16);
            this.cbModifyHeight.TabIndex = 28;
            this.cbModifyHeight.Text = "修改层高";
            this.cbModifyHeight.UseVisualStyleBackColor = true;
            this.cbModifyHeight.CheckedChanged += new System.EventHandler(this.cbModifyHeight_CheckedChanged);
            // 
            // cbModifyType
            // 
            this.cbModifyType.AutoSize = true;
            this.cbModifyType.Checked = true;
            this.cbModifyType.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModifyType.Location = new System.Drawing.Point(168, 12);
            this.cbModifyType.Name = "cbModifyType";
            this.cbModifyType.Size = new System.Drawing.Size(96, 16);
            this.cbModifyType.TabIndex = 28;
            this.cbModifyType.Text = "修改标头样式";
            this.cbModifyType.UseVisualStyleBackColor = true;
            this.cbModifyType.CheckedChanged += new System.EventHandler(this.cbModifyType_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbBefore);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbStartNum);
            this.groupBox1.Controls.Add(this.rbCut);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.rbAdd);
            this.groupBox1.Controls.Add(this.lblPreview);
            this.groupBox1.Controls.Add(this.tbAfter);
            this.groupBox1.Location = new System.Drawing.Point(12, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(252, 140);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "层名修改";
            // 
            // DlgMultModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(274, 255);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbModifyType);
            this.Controls.Add(this.cbModifyHeight);
            this.Controls.Add(this.cbModifyName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbSymType);
            this.Controls.Add(this.tbDefaultH);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMultModify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows 窗体设计器生成的代码

        /// <summary>
        /// Only enables or disables the naming inputs; the radio buttons keep their checked state,
        /// and btnOK_Click still reads it.
        /// </summary>
        private void cbModifyName_CheckedChanged(object sender, EventArgs e)
        {
            tbBefore.Enabled = cbModifyName.Checked;
            tbStartNum.Enabled = cbModifyName.Checked;
            tbAfter.Enabled = cbModifyName.Checked;
            rbAdd.Enabled = cbModifyName.Checked;
            rbCut.Enabled = cbModifyName.Checked;
        }

        private void cbModifyHeight_CheckedChanged(object sender, EventArgs e)
        {
            tbDefaultH.Enabled = cbModifyHeight.Checked;
        }

        private void cbModifyType_CheckedChanged(object sender, EventArgs e)
        {
            cmbSymType.Enabled = cbModifyType.Checked;
        }

        private System.Windows.Forms.CheckBox cbModifyName;
        private System.Windows.Forms.CheckBox cbModifyHeight;
        private System.Windows.Forms.CheckBox cbModifyType;

        private System.Windows.Forms.GroupBox groupBox1;

    }
}
