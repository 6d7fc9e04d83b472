using System.Collections.Generic;

namespace WelviVio.BIM
{
    /// <summary>
    /// 房间参数: a room use (RoomId, RoomName) of a room type (RoomTypeId, RoomTypeName) with its
    /// design parameters by key, and what the room parameter window is to do with it (Operation:
    /// 无操作, 添加 or 修改).
    /// </summary>
    public class SpaceParameterInfo
    {
        public int RoomId { get; set; }
        public string RoomName { get; set; }
        public int RoomTypeId { get; set; }
        public string RoomTypeName { get; set; }
        public IList<SpacePara> Param { get; set; } = new List<SpacePara>();
        public string Operation { get; set; }
    }

    /// <summary>One design parameter of a room use: its key (the parameter's name) and value as text.</summary>
    public class SpacePara
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
