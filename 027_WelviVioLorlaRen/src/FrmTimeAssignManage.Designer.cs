namespace WelviVio.LorlaRen
{
    partial class FrmTimeAssignManage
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
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tvTimeAssign = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ucTimeAssign1 = new UCTimeAssign();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnModify);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.tvTimeAssign);
            this.groupBox1.Location = new System.Drawing.Point(6, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 281);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "时间表分类";
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(90, 250);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(25, 25);
            this.btnModify.TabIndex = 3;
            this.toolTip2.SetToolTip(this.btnModify, "点击修改按钮，弹出时间表名称修改窗口\r\n\"默认\"时间表不能修改");
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click_1);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(59, 250);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(25, 25);
            this.btnAdd.TabIndex = 2;
            this.toolTip2.SetToolTip(this.btnAdd, "点击添加按钮，弹出时间表名称添加窗口");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(121, 250);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 1;
            this.toolTip2.SetToolTip(this.btnDelete, "删除选中时间表信息");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tvTimeAssign
            // 
            this.tvTimeAssign.FullRowSelect = true;
            this.tvTimeAssign.HideSelection = false;
            this.tvTimeAssign.Location = new System.Drawing.Point(7, 21);
            this.tvTimeAssign.Name = "tvTimeAssign";
            this.tvTimeAssign.Size = new System.Drawing.Size(139, 223);
            this.tvTimeAssign.TabIndex = 0;
            this.toolTip2.SetToolTip(this.tvTimeAssign, "双击子节点，弹出编辑对话框");
            this.tvTimeAssign.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvTimeAssign_AfterLabelEdit);
            this.tvTimeAssign.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTimeAssign_DrawNode);
            this.tvTimeAssign.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTimeAssign_AfterSelect);
            this.tvTimeAssign.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvTimeAssign_MouseDoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucTimeAssign1);
            this.groupBox2.Location = new System.Drawing.Point(159, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(223, 281);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "时间表详细信息";
            // 
            // ucTimeAssign1
            // 
            this.ucTimeAssign1.BackColor = System.Drawing.Color.Transparent;
            this.ucTimeAssign1.Location = new System.Drawing.Point(7, 18);
            this.ucTimeAssign1.Name = "ucTimeAssign1";
            this.ucTimeAssign1.Size = new System.Drawing.Size(212, 257);
            this.ucTimeAssign1.TabIndex = 0;
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(317, 299);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "取消";
            this.toolTip2.SetToolTip(this.btnCancle, "取消编辑");
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(246, 299);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(65, 25);
            this.btnSure.TabIndex = 3;
            this.btnSure.Text = "确定";
            this.toolTip2.SetToolTip(this.btnSure, "把添加修改的时间表信息填入数据库");
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // FrmTimeAssignManage
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(391, 330);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTimeAssignManage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "时间表管理";
            this.Load += new System.EventHandler(this.FrmTimeAssignManage_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TreeView tvTimeAssign;
        private UCTimeAssign ucTimeAssign1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Button btnModify;
    }
}
