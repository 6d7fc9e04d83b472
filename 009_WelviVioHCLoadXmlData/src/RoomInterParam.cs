namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 对应TB_RoomInterParam表中的一条记录
    /// </summary>
    public class RoomInterParam
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public RoomInterParam(RoomParamTemplTable roomParamTemplTable)
        {
            // Only the parent link is set, with no null check. ID and RoomParamID start at 0 and
            // Name at null.
            parent = roomParamTemplTable;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 父级对象
        /// </summary>
        private RoomParamTemplTable parent;
        /// <summary>
        /// 父级对象
        /// </summary>
        public RoomParamTemplTable Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        /// <summary>
        /// ID
        /// </summary>
        private int nID;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }
        /// <summary>
        /// Name
        /// </summary>
        private string sName;
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }
        /// <summary>
        /// 房间参数表ID
        /// </summary>
        private int nRoomParamID;
        /// <summary>
        /// 房间参数表ID
        /// </summary>
        public int RoomParamID
        {
            get { return nRoomParamID; }
            // RoomParamID is a plain number kept apart from Parent. Neither setter updates the
            // other, so the two can disagree.
            set { nRoomParamID = value; }
        }
        #endregion
    }
}
