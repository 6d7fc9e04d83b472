using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog renaming a room use; it returns Yes with roomName.
    /// </summary>
    public class FrmModifyRoomName : Form
    {
        private TextBox txtName;
        private int m_roomId;
        public string roomName = "";

        public FrmModifyRoomName(int roomId)
        {
            Text = "修改房间名称";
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
            m_roomId = roomId;
            foreach (SpaceParameterInfo spi in FrmShowInfo.listSPI)
            {
                if (spi.RoomId == roomId) txtName.Text = spi.RoomName;
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                txtName.Focus();
                return;
            }
            foreach (SpaceParameterInfo spi in FrmShowInfo.listSPI)
            {
                if (spi.RoomId != m_roomId && spi.RoomName == name)
                {
                    HYMessageBox.Show("房间名称不能重复！");
                    txtName.SelectAll();
                    return;
                }
            }
            roomName = name;
            DialogResult = DialogResult.Yes;
        }
    }
}
