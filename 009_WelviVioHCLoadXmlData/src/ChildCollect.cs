/*
 * Keeps the ChildWhJg items of one RoomLoad in a Hashtable keyed by integer ID, and mirrors every
 * entry into the owning DataBase's hCurrIDList so IDs stay unique across the database.
 * AddChildWhJg takes a new ID from DataBase.AddCurrID, while LoadChildWhJg keeps the item's
 * existing ID and raises DataBase.CurrID to it. Both, and RemoveChildWhJg, update this table and
 * the registry together. The database is reached through Parent.Room.DataBase, so Parent must be
 * set first.
 */
using System;
using System.Collections.Generic;

namespace WelviVio.HCLoad.XmlData
{
    /// <summary> 负荷子构件集合 </summary>
    public class ChildCollect : System.Collections.Hashtable
    {
        private RoomLoad parent;

        /// <summary> 构造，初始化属性 </summary>
        public ChildCollect(RoomLoad roomLoad)
        {
            parent = roomLoad;
        }

        /// <summary> 负荷构件的引用 </summary>
        public RoomLoad Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary> 数据库引用 </summary>
        public DataBase DataBase
        {
            get { return Parent.Room.DataBase; }
        }

        /// <summary> 添加子构件外窗集合的方法 </summary>
        public int AddChildWhJg(ChildWhJg childWhJg)
        {
            try
            {
                childWhJg.ParentChildCollect = this;
                // Takes the ID from the database counter rather than from the item, and writes it
                // back into the item so the item's ID and its key in both tables match. Any
                // failure, such as a duplicate key, is rethrown as a plain Exception carrying the
                // original text.
                int key = this.DataBase.AddCurrID();
                childWhJg.ID = key;
                this.Add(key, childWhJg);
                this.DataBase.hCurrIDList.Add(key, childWhJg);
                return key;
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 删除子构件外窗集合的方法 </summary>
        public void RemoveChildWhJg(int ID)
        {
            try
            {
                this.Remove(ID);
                this.DataBase.hCurrIDList.Remove(ID);
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 获取子构件外窗集合的方法 </summary>
        public ChildWhJg GetChildWhJg(int ID)
        {
            try
            {
                return (ChildWhJg)this[ID];
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }

        /// <summary> 加载子构件外窗 </summary>
        public bool LoadChildWhJg(ChildWhJg childWhJg)
        {
            try
            {
                childWhJg.ParentChildCollect = this;

                int key = childWhJg.ID;
                // A duplicate ID returns false before either table is touched, though
                // ParentChildCollect was already set above.
                if (this.DataBase.hCurrIDList.ContainsKey(key) == true) return false;
                if (key > this.DataBase.CurrID) this.DataBase.CurrID = key;

                this.Add(key, childWhJg);
                this.DataBase.hCurrIDList.Add(key, childWhJg);

                return true;
            }
            catch (Exception e)
            {
            	throw new Exception(e.ToString());
            }
        }
    }
}
