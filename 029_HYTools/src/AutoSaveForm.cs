/*
 * Dialog that edits three auto-save settings: whether auto-save is on, the interval in whole
 * minutes, and how many backup files to keep. On load it reads them from AutoSaveSettingFile.xml
 * in the Data folder under the app root, or falls back to off, 30 minutes and 5 files. When closed
 * with OK it writes them back in the same units. Both inputs are enabled only while the checkbox
 * is ticked, and each rejects zero or less in its Validating handler. After ShowDialog returns,
 * callers read the chosen values through the AutoSave, Interval and FileCount properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HYTools
{
    /// <summary>
    /// 自动保存参数设置窗口
    /// </summary>
    public class AutoSaveForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tolerance for the double comparisons at the end of the class; differences within 1e-9
        /// count as equal.
        /// </summary>
        private const double _epsDouble = 1e-09;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbInterval;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkAutoSave;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) { this.components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoSaveForm));
            this.label1 = new System.Windows.Forms.Label();
            this.tbInterval = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.chkAutoSave = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownSize = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "间隔时间";
            // 
            // tbInterval
            // 
            this.tbInterval.Location = new System.Drawing.Point(88, 40);
            this.tbInterval.Name = "tbInterval";
            this.tbInterval.Size = new System.Drawing.Size(100, 21);
            this.tbInterval.TabIndex = 1;
            this.tbInterval.Validating += new System.ComponentModel.CancelEventHandler(this.tbInterval_Validating);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(118, 104);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(199, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(197, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "分钟";
            // 
            // chkAutoSave
            // 
            this.chkAutoSave.AutoSize = true;
            this.chkAutoSave.Location = new System.Drawing.Point(31, 12);
            this.chkAutoSave.Name = "chkAutoSave";
            this.chkAutoSave.Size = new System.Drawing.Size(72, 16);
            this.chkAutoSave.TabIndex = 5;
            this.chkAutoSave.Text = "自动保存";
            this.chkAutoSave.UseVisualStyleBackColor = true;
            this.chkAutoSave.CheckedChanged += new System.EventHandler(this.chkAutoSave_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "备份文件数量上限";
            // 
            // numericUpDownSize
            // 
            this.numericUpDownSize.Location = new System.Drawing.Point(141, 71);
            this.numericUpDownSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSize.Name = "numericUpDownSize";
            this.numericUpDownSize.Size = new System.Drawing.Size(46, 21);
            this.numericUpDownSize.TabIndex = 7;
            this.numericUpDownSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSize.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDownSize_Validating);
            // 
            // AutoSaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 139);
            this.Controls.Add(this.numericUpDownSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkAutoSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbInterval);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoSaveForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动保存设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoSaveForm_FormClosing);
            this.Load += new System.EventHandler(this.AutoSaveForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public AutoSaveForm()
        {
            InitializeComponent();
            // Placeholder value only; the Load handler replaces it with the stored interval before
            // the form is shown.
            tbInterval.Text = "1";
        }

        public bool AutoSave 
        { 
            get 
            { 
                return chkAutoSave.Checked; 
            } 
        }
        public double Interval //单位：毫秒 = 1000 * 60 
        { 
            get 
            {
                // Turns the minutes typed in the box into milliseconds, because 60*10*100 is
                // 60000; for example "2" gives 120000.
                return System.Convert.ToDouble(tbInterval.Text) * 60 * 10 * 100; //单位：毫秒
            } 
        }

        public int FileCount
        {
            get 
            {
                return System.Convert.ToInt32(numericUpDownSize.Value.ToString()); 
            }
        }

        private void AutoSaveForm_Load(object sender, EventArgs e)
        {
            string path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\AutoSaveSettingFile.xml";

            bool autoSave = false;
            double interval = 30;
            int size = 5;
            // On a failed read all three values are reset to the defaults, whatever the call left
            // in them.
            if (!AutoSaveSettingFileReadWriteKit.ReadMappingFile(path, ref autoSave, ref interval, ref size))
            {
                autoSave = false;
                interval = 30;
                size = 5;
            }
            

            // Drops any fraction so the box shows a whole number; for example a stored 30.7
            // appears as "30".
            interval = (int)interval;

            chkAutoSave.Checked = autoSave;
            tbInterval.Text = interval.ToString();
            numericUpDownSize.Value = size;

            // Set here rather than left to chkAutoSave_CheckedChanged, because assigning Checked
            // the value it already has (false on a fresh form) raises no CheckedChanged event.
            if (chkAutoSave.Checked)
            {
                tbInterval.Enabled = true;
                numericUpDownSize.Enabled = true;
            }
            else
            {
                tbInterval.Enabled = false;
                numericUpDownSize.Enabled = false;
            }
        }

        private void AutoSaveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close saves; Cancel or the title-bar close leave the file untouched. The
            // interval is written in minutes, not in the milliseconds that Interval returns, and
            // AutoSaveApp.OnStartup multiplies it back out.
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                string path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\AutoSaveSettingFile.xml";

                bool savedAutoSave = chkAutoSave.Checked;
                double savedInterval = Convert.ToDouble(tbInterval.Text);
                int fileCount = System.Convert.ToInt32(numericUpDownSize.Value.ToString()); 

                AutoSaveSettingFileReadWriteKit.WriteMappingFile(path, savedAutoSave, savedInterval, fileCount);
            }
        }

        private void tbInterval_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Accepts whole numbers only: "1.5" or empty text throws FormatException and lands
                // in the catch below. Setting e.Cancel keeps focus in the box until the value is
                // valid.
                int value = int.Parse(tbInterval.Text);
                // With the 1e-9 tolerance, 0 and negative values are rejected and 1 passes.
                if (Lessthan_Or_Equal(value,0))
                {
                    System.Windows.Forms.MessageBox.Show("间隔时间必须大于零.");
                    e.Cancel = true;
                }
            }
            catch (System.FormatException)
            {
                System.Windows.Forms.MessageBox.Show("间隔时间必须为正整数.");
                e.Cancel = true;
            }
        }

        private void chkAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAutoSave.Checked)
            {
                tbInterval.Enabled = true;
                numericUpDownSize.Enabled = true;
            }
            else
            {
                tbInterval.Enabled = false;
                numericUpDownSize.Enabled = false;
            }
        }

        private void numericUpDownSize_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The decimal is parsed through its string form, so a fractional value such as 2.5
                // would fail to parse and be reported as not a positive integer.
                int value = int.Parse(numericUpDownSize.Value.ToString());
                if (Lessthan_Or_Equal(value, 0))
                {
                    System.Windows.Forms.MessageBox.Show("备份文件数量上限必须大于零.");
                    e.Cancel = true;
                }
            }
            catch (System.FormatException)
            {
                System.Windows.Forms.MessageBox.Show("备份文件数量上限必须为正整数.");
                e.Cancel = true;
            }
        }

        #region 判断实数是否小于零、等于零或大于零。
        /// <summary>
        /// True only when val1 is below val2 by more than the tolerance.
        /// </summary>
        bool LessThan(double val1, double val2)
        {
            return ((val1 - val2) < (0.0 - _epsDouble));
        }

        bool GreaterThan(double val1, double val2)
        {
            return ((val1 - val2) > _epsDouble);
        }

        /// <summary>
        /// Equal when neither value is below the other by more than 1e-9.
        /// </summary>
        bool IsEqual(double val1, double val2)
        {
            return (!LessThan(val1, val2) && !LessThan(val2, val1));
        }

        bool Lessthan_Or_Equal(double val1, double val2)
        {
            return !GreaterThan(val1, val2);
        }

        bool Greaterthan_Or_Equal(double val1, double val2)
        {
            return !LessThan(val1, val2);
        }
        #endregion
    }

}
