/*
 * Renames a room use and rejects a name that another room use in FrmShowInfo's list already has.
 */
using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog renaming a room use; it returns Yes with roomName.
    /// </summary>
    public class FrmModifyRoomName : NameForm
    {
        private int m_roomId;
        public string roomName = "";

        public FrmModifyRoomName(int roomId) : base("修改房间名称")
        {
            m_roomId = roomId;
            foreach (SpaceParameterInfo spi in FrmShowInfo.listSPI)
            {
                // If several entries share the id, the last one fills the box. If none matches,
                // the box stays empty.
                if (spi.RoomId == roomId) txtName.Text = spi.RoomName;
            }
        }

        protected override bool Accept(string name)
        {
            foreach (SpaceParameterInfo spi in FrmShowInfo.listSPI)
            {
                // Names are compared across all room types. The room's own entry is skipped, so
                // keeping its current name is accepted.
                if (spi.RoomId != m_roomId && spi.RoomName == name)
                {
                    HYMessageBox.Show("房间名称不能重复！");
                    return false;
                }
            }
            roomName = name;
            return true;
        }
    }
}
