/*
 * Stores KeyRoom objects in a Hashtable keyed by integer ID and also registers each one in the
 * parent DataBase's hCurrIDList, which other collections share, so an ID is held by one object
 * only. AddKeyRoom takes a new ID from AddCurrID. LoadKeyRoom keeps the room's own ID, returns
 * false if that ID is taken, and raises CurrID to it.
 */
using System;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
	/// <summary>
	/// KeyRoomTable 的摘要说明。
	/// </summary>
	public class KeyRoomTable:System.Collections.Hashtable 
	{
		private DataBase parent=null;
		public KeyRoomTable(DataBase dataBase)
		{
			parent=dataBase;
			
		}

		#region 属性

		public DataBase Parent 
		{
			get
			{
				return parent;
			}
			set
			{
				parent=value;
			}
		}

		#endregion


		#region 方法

		/// <summary>
		/// 为二级房间列表添加一个房间，并返回该二级房间的ID。
		/// </summary>
		public int AddKeyRoom(KeyRoom keyRoom)
		{
			try
			{
				keyRoom.Parent=this;
				int id=parent.AddCurrID();
				keyRoom.ID=id;
				this.Add(id,keyRoom);
				this.parent.hCurrIDList.Add(id,keyRoom);
				return id;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		/// <summary>
		/// 在一级房间列表中删除一个一级房间
		/// </summary>
		public void RemoveKeyRoom(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.hCurrIDList.Remove(ID);
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		/// <summary>
		/// 得到一级房间
		/// </summary>
		public KeyRoom GetKeyRoom(int ID)
		{
			try
			{
				// Hashtable returns null for an absent key, so an unknown ID yields null rather
				// than an exception.
				return (KeyRoom)this[ID];
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		/// <summary>
		/// 读入一级房间
		/// </summary>
		public bool LoadKeyRoom(KeyRoom keyRoom)
		{
			try
			{
				keyRoom.Parent=this;
				int id=keyRoom.ID;
				if(parent.hCurrIDList.ContainsKey(id))
				{
					return false;
				}
				if(id>parent.CurrID)
				{
					parent.CurrID=id;
				}
				this.Add(id,keyRoom);
				this.parent.hCurrIDList.Add(id,keyRoom);
				return true;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		
		#endregion


		
	}
}
