namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 关键巷道
    /// </summary>
    public class KeyRoom
    {
        /// <summary>
        /// Owning table. It is assigned in the constructor and can be replaced through Parent
        /// without changing either table.
        /// </summary>
        private KeyRoomTable parent;
        // 编号
        private int nID;
        // 关键巷道名称
        private string sName;
        // 对应的巷道编号主键
        private int nKeyRoomID;

        /// <summary>
        /// 关键巷道
        /// </summary>
        /// <param name="keyRoomTable">KeyRoomTable实例</param>
        public KeyRoom(KeyRoomTable keyRoomTable)
        {
            parent = keyRoomTable;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public KeyRoomTable Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }

        /// <summary>
        /// 关键巷道名称
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

        /// <summary>
        /// 对应的巷道编号主键
        /// </summary>
        public int KeyRoomID
        {
            // Separate from ID. The two values are neither compared nor kept in step here.
            get { return nKeyRoomID; }
            set { nKeyRoomID = value; }
        }
    }
}
