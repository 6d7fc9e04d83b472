using System.Runtime.InteropServices;
namespace WelviVio.HVAC
{
    partial class FrmMarkDuctTag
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckbDuctType = new System.Windows.Forms.CheckBox();
            this.ckbVelocity = new System.Windows.Forms.CheckBox();
            this.ckbLevel = new System.Windows.Forms.CheckBox();
            this.ckbFlow = new System.Windows.Forms.CheckBox();
            this.ckbDiameter = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtnAutomatic = new System.Windows.Forms.RadioButton();
            this.rbtnSingle = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnMark = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtDistance = new WelviVio.Controls.HYTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Location = new System.Drawing.Point(10, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 259);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标注样式";
            // 
            // listView1
            // 
            this.listView1.HideSelection = false;
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(6, 20);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(224, 232);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(110, 57);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckbDuctType);
            this.groupBox2.Controls.Add(this.ckbVelocity);
            this.groupBox2.Controls.Add(this.ckbLevel);
            this.groupBox2.Controls.Add(this.ckbFlow);
            this.groupBox2.Controls.Add(this.ckbDiameter);
            this.groupBox2.Location = new System.Drawing.Point(253, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(134, 97);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "标注内容";
            // 
            // ckbDuctType
            // 
            this.ckbDuctType.AutoSize = true;
            this.ckbDuctType.Location = new System.Drawing.Point(20, 70);
            this.ckbDuctType.Name = "ckbDuctType";
            this.ckbDuctType.Size = new System.Drawing.Size(72, 16);
            this.ckbDuctType.TabIndex = 5;
            this.ckbDuctType.Text = "风管类型";
            this.ckbDuctType.UseVisualStyleBackColor = true;
            // 
            // ckbVelocity
            // 
            this.ckbVelocity.AutoSize = true;
            this.ckbVelocity.Location = new System.Drawing.Point(74, 48);
            this.ckbVelocity.Name = "ckbVelocity";
            this.ckbVelocity.Size = new System.Drawing.Size(48, 16);
            this.ckbVelocity.TabIndex = 4;
            this.ckbVelocity.Text = "风速";
            this.ckbVelocity.UseVisualStyleBackColor = true;
            // 
            // ckbLevel
            // 
            this.ckbLevel.AutoSize = true;
            this.ckbLevel.Location = new System.Drawing.Point(20, 48);
            this.ckbLevel.Name = "ckbLevel";
            this.ckbLevel.Size = new System.Drawing.Size(48, 16);
            this.ckbLevel.TabIndex = 3;
            this.ckbLevel.Text = "标高";
            this.ckbLevel.UseVisualStyleBackColor = true;
            // 
            // ckbFlow
            // 
            this.ckbFlow.AutoSize = true;
            this.ckbFlow.Location = new System.Drawing.Point(74, 23);
            this.ckbFlow.Name = "ckbFlow";
            this.ckbFlow.Size = new System.Drawing.Size(48, 16);
            this.ckbFlow.TabIndex = 1;
            this.ckbFlow.Text = "风量";
            this.ckbFlow.UseVisualStyleBackColor = true;
            // 
            // ckbDiameter
            // 
            this.ckbDiameter.AutoSize = true;
            this.ckbDiameter.Location = new System.Drawing.Point(20, 23);
            this.ckbDiameter.Name = "ckbDiameter";
            this.ckbDiameter.Size = new System.Drawing.Size(48, 16);
            this.ckbDiameter.TabIndex = 0;
            this.ckbDiameter.Text = "管径";
            this.ckbDiameter.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbtnAutomatic);
            this.groupBox3.Controls.Add(this.rbtnSingle);
            this.groupBox3.Location = new System.Drawing.Point(253, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(134, 71);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "标注方式";
            // 
            // rbtnAutomatic
            // 
            this.rbtnAutomatic.AutoSize = true;
            this.rbtnAutomatic.Location = new System.Drawing.Point(20, 42);
            this.rbtnAutomatic.Name = "rbtnAutomatic";
            this.rbtnAutomatic.Size = new System.Drawing.Size(95, 16);
            this.rbtnAutomatic.TabIndex = 2;
            this.rbtnAutomatic.Text = "同类自动标注";
            this.rbtnAutomatic.UseVisualStyleBackColor = true;
            this.rbtnAutomatic.CheckedChanged += new System.EventHandler(this.rbtnAutomatic_CheckedChanged);
            // 
            // rbtnSingle
            // 
            this.rbtnSingle.AutoSize = true;
            this.rbtnSingle.Location = new System.Drawing.Point(20, 20);
            this.rbtnSingle.Name = "rbtnSingle";
            this.rbtnSingle.Size = new System.Drawing.Size(95, 16);
            this.rbtnSingle.TabIndex = 1;
            this.rbtnSingle.Text = "单选手动标注";
            this.rbtnSingle.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtDistance);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new System.Drawing.Point(253, 188);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(134, 79);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "其他设置";
            this.toolTip1.SetToolTip(this.groupBox4, "输入距离最好不小于2000mm");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "自动标注间距(mm)：";
            this.toolTip1.SetToolTip(this.label2, "输入距离最好不小于2000mm");
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(322, 273);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnMark
            // 
            this.btnMark.Location = new System.Drawing.Point(251, 273);
            this.btnMark.Name = "btnMark";
            this.btnMark.Size = new System.Drawing.Size(65, 25);
            this.btnMark.TabIndex = 3;
            this.btnMark.Text = "标注";
            this.btnMark.UseVisualStyleBackColor = true;
            this.btnMark.Click += new System.EventHandler(this.btnMark_Click);
            // 
            // txtDistance
            // 
            this.txtDistance.Efficacious = -1;
            this.txtDistance.IsEmpty = false;
            this.txtDistance.IsInputMinus = true;
            this.txtDistance.IsInputPlus = false;
            this.txtDistance.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtDistance.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txtDistance.IsRecord = true;
            this.txtDistance.IsRemoveZero = true;
            this.txtDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDistance.Location = new System.Drawing.Point(11, 51);
            this.txtDistance.Multiline = true;
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Prefix = "";
            this.txtDistance.ReadOnly = true;
            this.txtDistance.Size = new System.Drawing.Size(111, 21);
            this.txtDistance.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtDistance, "输入距离最好不小于2000mm");
            // 
            // FrmMarkDuctTag
            // 
            this.AcceptButton = this.btnMark;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(399, 308);
            this.Controls.Add(this.btnMark);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMarkDuctTag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "风管标注";
            this.Load += new System.EventHandler(this.FrmMarkDuctTag_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        [DllImport("User32.dll")]
        private static extern int SendMessage(int Handle, int wMsg, int wParam, int lParam);
        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETICONSPACING = LVM_FIRST + 53;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnMark;
        private System.Windows.Forms.CheckBox ckbFlow;
        private System.Windows.Forms.CheckBox ckbDiameter;
        private System.Windows.Forms.CheckBox ckbDuctType;
        private System.Windows.Forms.CheckBox ckbVelocity;
        private System.Windows.Forms.CheckBox ckbLevel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbtnAutomatic;
        private System.Windows.Forms.RadioButton rbtnSingle;
        private Controls.HYTextBox txtDistance;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        public int autoDistance = 0;
        public double tagDis;
        public double autoDis;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
