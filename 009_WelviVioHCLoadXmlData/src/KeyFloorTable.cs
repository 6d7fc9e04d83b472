/*
 * Stores one entry of a key-floor table as a plain record: a back-reference to its KeyFloorTables
 * owner, a sequence ID, a key floor ID and a name. Each is a direct field with no checks.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 内区标准层信息
    /// </summary>
    public class KeyFloorTable
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="keyFloorTables">父对象</param>
        public KeyFloorTable(KeyFloorTables keyFloorTables)
        {
            this.parent = keyFloorTables;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public KeyFloorTables Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        private KeyFloorTables parent;

        /// <summary>
        /// 序号
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }
        private int nID;

        /// <summary>
        /// 内区标准层ID
        /// </summary>
        public int KeyFloorID
        {
            // Kept apart from ID; nothing here links the two or looks the floor up, so both stay 0
            // until set.
            get { return nKeyFloorID; }
            set { nKeyFloorID = value; }
        }
        private int nKeyFloorID;

        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }
        private string sName;
    }
}
