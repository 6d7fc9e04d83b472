using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// Dialog naming a new room use of a room type; it returns Yes with roomTID and roomName.
    /// </summary>
    public class FrmAddRoomName : NameForm
    {
        public int roomTID;
        public string roomName = "";

        public FrmAddRoomName(int roomTypeId) : base("添加房间")
        {
            roomTID = roomTypeId;
        }

        protected override bool Accept(string name)
        {
            foreach (SpaceParameterInfo spi in FrmShowInfo.listSPI)
            {
                if (spi.RoomTypeId == roomTID && spi.RoomName == name)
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
