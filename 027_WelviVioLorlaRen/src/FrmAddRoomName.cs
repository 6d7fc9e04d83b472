using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog naming a new room use of a room type; it returns Yes with roomTID and roomName.
    /// </summary>
    public class FrmAddRoomName : Form
    {
        private TextBox txtName;
        public int roomTID;
        public string roomName = "";

        public FrmAddRoomName(int roomTypeId)
        {
            Text = "添加房间";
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
            roomTID = roomTypeId;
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
                if (spi.RoomTypeId == roomTID && spi.RoomName == name)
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
