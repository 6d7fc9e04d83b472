namespace WelviVio.BIM
{
    /// <summary>
    /// 关键字匹配: a room name keyword and the space use it maps to.
    /// </summary>
    public class RoomKeyToSpace
    {
        public string KeyId { get; set; }

        public string RoomKey { get; set; }

        public string RoomUseName { get; set; }

        public int RoomUseId { get; set; }

        public string Opetation { get; set; }
    }
}
