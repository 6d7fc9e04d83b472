/*
 * Keeps a Room's RoomLoad objects in a Hashtable keyed by integer ID and mirrors each entry into
 * the DataBase's hCurrIDList, reached through Parent.DataBase. AddRoomLoad assigns a fresh ID from
 * DataBase.AddCurrID; LoadRoomLoad keeps the ID the item already carries.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.HCLoad.XmlData
{
    /// <summary> 房间负荷集合类 </summary>
    public class RoomLoadCollect : System.Collections.Hashtable
    {
        private Room parent;

        /// <summary> 构造，初始化属性 </summary>
        public RoomLoadCollect(Room room)
        {
            parent = room;
        }

        /// <summary> 房间引用 </summary>
        public Room Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary> 数据库引用 </summary>
        public DataBase DataBase
        {
            get { return Parent.DataBase; }
        }

        /// <summary> 添加负荷构件集合的方法 </summary>
        public int AddRoomLoad(RoomLoad roomLoad)
        {
            try
            {
                roomLoad.ParentRoomLoadCollect = this;

                // The fresh ID is written back into the RoomLoad so its ID, this table's key and
                // the registry key agree. If the registry Add throws, the entry already added to
                // this table stays.
                int key = this.DataBase.AddCurrID();
                roomLoad.ID = key;

                this.Add(key, roomLoad);
                this.DataBase.hCurrIDList.Add(key, roomLoad);

                return key;
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 删除负荷构件集合的方法 </summary>
        public void RemoveRoomLoad(int ID)
        {
            try
            {
                // This table ignores a missing ID; the registry entry is removed as well.
                this.Remove(ID);
                this.DataBase.hCurrIDList.Remove(ID);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 获取负荷构件集合的方法 </summary>
        public RoomLoad GetRoomLoad(int ID)
        {
            try
            {
                return (RoomLoad)this[ID];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 加载负荷构件 </summary>
        public bool LoadRoomLoad(RoomLoad roomLoad)
        {
            try
            {
                roomLoad.ParentRoomLoadCollect = this;

                int key = roomLoad.ID;
                // An ID already in the registry, from either collection type, is refused with
                // false before anything is added, though the parent link above is already set.
                // Raising CurrID keeps it at least as large as every ID read back: loading IDs 4
                // and 9 leaves CurrID at 9 or more.
                if (this.DataBase.hCurrIDList.ContainsKey(key) == true) return false;
                if (key > this.DataBase.CurrID) this.DataBase.CurrID = key;

                this.Add(key, roomLoad);
                this.DataBase.hCurrIDList.Add(key, roomLoad);

                return true;
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }
    }
}
