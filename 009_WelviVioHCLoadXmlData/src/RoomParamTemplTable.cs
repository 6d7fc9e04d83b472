/*
 * Stores room parameter objects in a Hashtable keyed by integer ID and registers each one in the
 * owning DataBase's shared hCurrIDList as well. New objects take their ID from the DataBase, while
 * objects read from XML keep their own ID and raise CurrID to match it. Each method rewraps any
 * exception as a plain Exception whose message is the original's text.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
    public class RoomParamTemplTable : Hashtable
    {
        //hash表中保存房间参数对象的指针，以ID做为Key，以房间参数类的指针作为Value
        DataBase parent;   //数据库的访问指针

        //构造函数
        public RoomParamTemplTable(DataBase dataBase)
        {
            parent = dataBase;
        }

        //访问指针
        public DataBase Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        //为操作房间参数提供的方法
        public int AddRoomInterParam(RoomInterParam roomInterParam)
        {
            try 
	        {	        
    		    roomInterParam.Parent = this;
                // The ID comes from the DataBase rather than the object, and it is written onto
                // the object before the object is stored under that key.
                int nID = parent.AddCurrID();
                roomInterParam.ID = nID;
                Add(nID, roomInterParam);
                parent.hCurrIDList.Add(nID, roomInterParam);

                return nID;
	        }
	        catch (Exception e)
	        {
                throw new Exception(e.ToString());	    
	        }
        }

        public void RemoveRoomInterParam(int ID)
        {
            try
            {
                // Hashtable.Remove ignores a key it does not hold, so an unknown ID leaves this
                // table unchanged.
                Remove(ID);
                parent.hCurrIDList.Remove(ID);
            }
	        catch (Exception e)
	        {
                throw new Exception(e.ToString());	    
	        }
        }

        public RoomInterParam GetRoomInterParam(int ID)
        {
            try
            {
                // Hashtable's indexer yields null for a missing key, so an unknown ID returns null
                // instead of throwing.
                return (RoomInterParam)base[ID];
            }
	        catch (Exception e)
	        {
                throw new Exception(e.ToString());	    
	        }
        }

        //由XML数据文件内容对对象赋值的函数
        public bool LoadRoomInterParam( RoomInterParam roomInterParam)
        {
            try
            {
                roomInterParam.Parent = this;
                int nID = roomInterParam.ID;
                // A duplicate ID returns false and stores nothing, although Parent has already
                // been set on the object.
                if (parent.hCurrIDList.ContainsKey(nID) == true)
                {
                    return false; 
                }
                else
                {
                    // CurrID only ever moves up here. For example, with CurrID at 5, loading ID 3
                    // leaves it at 5 and loading ID 7 raises it to 7.
                    if (nID > parent.CurrID)
                    {
                        parent.CurrID = nID;
                    }

                    Add(nID, roomInterParam);
                    parent.hCurrIDList.Add(nID, roomInterParam);
                }

                return true;
	        }
	        catch (Exception e)
	        {
                throw new Exception(e.ToString());	   
	        }
        }
    }
}
