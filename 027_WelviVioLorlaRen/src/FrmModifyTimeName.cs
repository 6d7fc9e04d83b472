using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog renaming a day schedule (the part of its name after its type); it renames the schedule in
    /// FrmTimeAssignManage's list and returns Yes with it in tAssign.
    /// </summary>
    public class FrmModifyTimeName : Form
    {
        private TextBox txtName;
        public TimeAssign tAssign = new TimeAssign();

        public FrmModifyTimeName(string tsFileName)
        {
            Text = "修改时间表名称";
            Icon = LIB.Resources.WelviVioIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(230, 80);
            Controls.Add(new Label { Text = "名称：", AutoSize = true, Location = new Point(12, 15) });
            txtName = new TextBox { Location = new Point(60, 12), Size = new Size(158, 21) };
            Button btnSure = new Button { Text = "确定", Location = new Point(82, 45), Size = new Size(65, 25) };
            Button btnCancle = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(153, 45), Size = new Size(65, 25) };
            btnSure.Click += new EventHandler(btnSure_Click);
            Controls.Add(txtName);
            Controls.Add(btnSure);
            Controls.Add(btnCancle);
            AcceptButton = btnSure;
            CancelButton = btnCancle;
            foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
            {
                if (ta.TsFileName == tsFileName) tAssign = ta;
            }
            txtName.Text = tAssign.TsName == null ? "" : tAssign.TsName.Substring(tAssign.TsName.IndexOf("_") + 1);
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                txtName.Focus();
                return;
            }
            string newName = tAssign.TsParent + "_" + name;
            foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
            {
                if (ta != tAssign && ta.TsName == newName)
                {
                    HYMessageBox.Show("时间表不能重名");
                    txtName.SelectAll();
                    return;
                }
            }
            tAssign.TsName = newName;
            if (tAssign.Operation != "添加")
            {
                tAssign.Operation = "修改";
            }
            DialogResult = DialogResult.Yes;
        }
    }
}
