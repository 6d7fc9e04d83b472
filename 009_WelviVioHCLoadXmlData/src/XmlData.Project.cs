/*
 * Holds the in-memory object tree for a load calculation. A Project owns a WeatherData and a
 * BuildingCollect. Each Building owns default walls, key floor tables, orientation fixes and a
 * FloorCollect, and each floor's RoomCollect holds rooms; DataDict holds RoomParams and
 * TimeAssigns beside the project. Constructors store their parent before creating children,
 * because the ID-handling collections reach a shared ancestor by walking Parent links upward. That
 * ancestor holds AddCurrID, CurrID and the hCurrIDList registry, and each collection insert or
 * remove is mirrored there so IDs stay unique across the tree.
 */
using System;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
	/// <summary>	/// Project 的摘要说明。
	/// </summary>
	public class Project
	{
		private DataBase parent;
		private int nID;
		private int nCalType;
		private string sName;
		private string sDescription;
		private string sGuidString;
		/// <summary>
		/// These three arrays and the three scalars after them share their names with members on
		/// Building; nothing here allocates the arrays, so they stay null until assigned.
		/// </summary>
		private double[] adZsLfhXr;
		private double[] adZsLfhQr;
		private double[] adZsSfh;
		private double dDjRfhXr;
		private double dDjRfhQr;
		private double dDjSfh;

		private string sprojectNum;
		private string sBuilderUnit;
		private string sCalPeople;
		private string sCheckPeople;
		private string sRedactPeople;
		private string sProjectTime;
		private int nLfhUnit;
		private int nSfhUnit;
		private int nRfhUnit;
		private double dLfhXzXs;
		private double dSfhXzXs;
		private double dRfhXzXs;

		private WeatherData weatherData;
		private BuildingCollect buildingCollect;

		#region Construct and Destruct

		public Project(DataBase dataBase)
		{
			// Assigned before the children are created, so any child that walks up the Parent
			// chain while it is being constructed finds this link already set.
			parent = dataBase;
			
			weatherData = new WeatherData(this);
			AddBuildingCollect();
		}
		#endregion

		#region Parent and Ident
		public DataBase Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		public int ID
		{
			get{return nID;}
			set{nID=value;}
		}
		public int CalType
		{
			get{return nCalType;}
			set{nCalType = value;}
		}
		public string Name
		{
			get{return sName;}
			set{sName=value;}
		}
		public string Description
		{
			get{return sDescription;}
			set{sDescription=value;}
		}
		public string GuidString
		{
			get{return sGuidString;}
			set{sGuidString=value;}
		}
		#endregion

		#region 设计参数
		public double[] ZsLfhXr
		{
			get{return adZsLfhXr;}
			set{adZsLfhXr=value;}
		}
		public double[] ZsLfhQr
		{
			get{return adZsLfhQr;}
			set{adZsLfhQr=value;}
		}
		public double[] ZsSfh
		{
			get{return adZsSfh;}
			set{adZsSfh=value;}
		}

		public double DjRfhXr
		{
			get{return dDjRfhXr;}
			set{dDjRfhXr=value;}
		}
		public double DjRfhQr
		{
			get{return dDjRfhQr;}
			set{dDjRfhQr=value;}
		}
		public double DjSfh
		{
			get{return dDjSfh;}
			set{dDjSfh=value;}
		}
		#endregion

		#region 项目定义
		public string projectNum
		{
			get{return sprojectNum;}
			set{sprojectNum=value;}
		}
		public string BuilderUnit
		{
			get{return sBuilderUnit;}
			set{sBuilderUnit=value;}
		}
		public string CalPeople
		{
			get{return sCalPeople;}
			set{sCalPeople=value;}
		}
		public string CheckPeople
		{
			get{return sCheckPeople;}
			set{sCheckPeople=value;}
		}
		public string RedactPeople
		{
			get{return sRedactPeople;}
			set{sRedactPeople=value;}
		}
		public string ProjectTime
		{
			get{return sProjectTime;}
			set{sProjectTime=value;}
		}
		//单位定义
		public int LfhUnit
		{
			get{return nLfhUnit;}
			set{nLfhUnit=value;}
		}
		public int SfhUnit
		{
			get{return nSfhUnit;}
			set{nSfhUnit=value;}
		}
		public int RfhUnit
		{
			get{return nRfhUnit;}
			set{nRfhUnit=value;}
		}
		public double LfhXzXs
		{
			get{return dLfhXzXs;}
			set{dLfhXzXs=value;}
		}
		public double SfhXzXs
		{
			get{return dSfhXzXs;}
			set{dSfhXzXs=value;}
		}
		public double RfhXzXs
		{
			get{return dRfhXzXs;}
			set{dRfhXzXs=value;}
		}
		#endregion

		#region 室外气象参数
		public WeatherData WeatherData
		{
			get{return weatherData;}
			set{weatherData = value;}
		}
		#endregion

		#region 建筑物集合

		/// <summary>
		/// Read-only, unlike WeatherData: the collection is created once in the constructor and
		/// cannot be replaced from outside.
		/// </summary>
		public BuildingCollect BuildingCollect
		{
		get{return buildingCollect;}
		}

		private void AddBuildingCollect()
		{
			try
			{
				buildingCollect = new BuildingCollect(this);
			}
			catch (Exception e)
			{
				// A failure is rethrown as a plain Exception whose message is the original's full
				// ToString text, so callers lose the original exception type but keep its message
				// and stack trace as text. Every try/catch in this file wraps the same way.
				throw new Exception(e.ToString());
			}
		}
		#endregion

	}
	#region DataDict 字典集
	/// <summary>	/// DataDict 的摘要说明。
	/// </summary>
	public class DataDict
	{
		private DataBase parent;

		private RoomParams roomParams;
		private TimeAssigns timeAssigns;

		#region Construct and Destruct
		public DataDict(DataBase dataBase)
		{
			// Set before RoomParams and TimeAssigns are built, each of which receives this
			// dictionary as its owner.
			parent = dataBase;

			AddRoomParams();
			AddTimeAssigns();
		}
		#endregion

		#region Parent
		public DataBase Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		#endregion

		#region 房间类型参数
		public RoomParams RoomParams
		{
			get{return roomParams;}
		}
		private void AddRoomParams()
		{
			try
			{
				roomParams = new RoomParams(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion

		#region 逐时分配
		public TimeAssigns TimeAssigns
		{
			get{return timeAssigns;}
		}
		private void AddTimeAssigns()
		{
			try
			{
				timeAssigns = new TimeAssigns(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion
	}	
	#endregion


	#region RoomCollect 房间集合
	/// <summary>
	/// RoomCollect 的摘要说明。
	/// </summary>
	public class RoomCollect : Hashtable
	{
		/// <summary>
		/// The floor that owns these rooms; the object holding the shared ID registry is six Parent
		/// links above it.
		/// </summary>
		private Floor parent;

		#region Construct and Destruct
		public RoomCollect(Floor floor)
		{
			parent = floor;
		}
		#endregion

		#region Parent
		public Floor Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		#endregion

		private void AddRoom()
		{
			try
			{
				Room room = new Room(this);
				int newID = parent.Parent.Parent.Parent.Parent.Parent.AddCurrID();
				room.ID = newID;
				this.Add(newID,room);
				parent.Parent.Parent.Parent.Parent.Parent.hCurrIDList.Add(newID,room);


			}
			catch (Exception e)
			{
                throw new Exception(e.ToString());
			}

		}
		//填加创建好的房间，用于向导
		public int AddRoom(Room room)
		{
			try
			{
				room.Parent = this;
				int newID = parent.Parent.Parent.Parent.Parent.Parent.AddCurrID();
				room.ID = newID;
				// The local insert comes first, so if the registry insert then throws, the room
				// stays in this table without being registered.
				this.Add(newID,room);
				parent.Parent.Parent.Parent.Parent.Parent.hCurrIDList.Add(newID,room);
				
				return newID;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}


		/// <summary>
		/// Hashtable.Remove ignores absent keys, so an unknown ID raises no error. Only the room's
		/// own ID leaves the registry; IDs registered for its loads are not touched here, unlike in
		/// FloorCollect.ClearFloor.
		/// </summary>
		public void RemoveRoom(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.Parent.Parent.Parent.Parent.Parent.hCurrIDList.Remove(ID);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}
		/// <summary>
		/// The Hashtable indexer returns null for an unknown key, so an unknown ID yields null
		/// rather than an exception.
		/// </summary>
		public Room GetRoom(int ID)
		{
			try
			{
				return (Room)this[ID];
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}


		}

		//返回本房间是否导入成功，ID重号时返回false
		public bool LoadRoom(Room room)
		{
			try
			{
				// Parent is assigned before the duplicate check, so a rejected room still refers
				// to this collection.
				room.Parent = this;
				int roomID = room.ID;
				// Checks the shared registry, not this table, so an ID held by any registered
				// object, such as a floor or a room on another floor, counts as a duplicate and
				// makes the load return false.
				if(parent.Parent.Parent.Parent.Parent.Parent.hCurrIDList.ContainsKey(roomID))
				{
					return false;
				}
				// Keeps CurrID at least as large as every loaded ID. Example: with CurrID at 10,
				// loading ID 15 raises it to 15, and a later load of ID 7 leaves it at 15.
				if(roomID > parent.Parent.Parent.Parent.Parent.Parent.CurrID)
				{
					parent.Parent.Parent.Parent.Parent.Parent.CurrID = roomID;
				}
				// The incoming ID is kept as the key, unlike AddRoom, so saved references to this
				// ID still resolve after loading.
				this.Add(roomID,room);
				parent.Parent.Parent.Parent.Parent.Parent.hCurrIDList.Add(roomID,room);
				return true;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}

	}
	#endregion


	#region KeyFloorTables 标准层集合
	/// <summary>
	/// KeyFloorTables 的摘要说明。
	/// </summary>
	public class KeyFloorTables : Hashtable
	{
		/// <summary>
		/// The building that owns these tables; the registry holder is three Parent links above it.
		/// </summary>
		private Building parent;

		#region Construct and Destruct
		public KeyFloorTables(Building building)
		{
			parent = building;
		}
		#endregion

		#region Parent
		public Building Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		#endregion

		//增加导入的标准层，用于向导
		public int AddKeyFloorTable(KeyFloorTable keyFloorTable)
		{
			try
			{
				keyFloorTable.Parent = this;
				int newID = parent.Parent.Parent.Parent.AddCurrID();
				keyFloorTable.ID = newID;
				this.Add(newID,keyFloorTable);
				parent.Parent.Parent.Parent.hCurrIDList.Add(newID,keyFloorTable);

				return newID;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}

		public void RemoveKeyFloorTable(int ID)
		{
			try
			{
				// Removing an absent ID is a no-op in both tables.
				this.Remove(ID);
				parent.Parent.Parent.Parent.hCurrIDList.Remove(ID);

			}
			catch (Exception e)
			{
                throw new Exception(e.ToString());
			}

		}

		public KeyFloorTable GetKeyFloorTable(int ID)
		{
			try
			{
				// Yields null for an unknown ID, as the Hashtable indexer does.
				return (KeyFloorTable)this[ID];
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}


		}

		//返回本标准层是否导入成功，ID重号时返回false
		public bool LoadKeyFloorTable(KeyFloorTable keyFloorTable)
		{
			// Same rules as RoomCollect.LoadRoom: false on an ID already in the registry,
			// otherwise CurrID is raised to cover the incoming ID and the table is registered
			// under it.
			try
			{
				keyFloorTable.Parent = this;
				int keyFloorTableID = keyFloorTable.ID;
				if(parent.Parent.Parent.Parent.hCurrIDList.ContainsKey(keyFloorTableID))
				{
					return false;
				}
				if(keyFloorTableID > parent.Parent.Parent.Parent.CurrID)
				{
					parent.Parent.Parent.Parent.CurrID = keyFloorTableID;
				}
				this.Add(keyFloorTableID,keyFloorTable);
				parent.Parent.Parent.Parent.hCurrIDList.Add(keyFloorTableID,keyFloorTable);
				return true;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}

	}
	#endregion




	#region Building 建筑
	/// <summary>
	/// Building 的摘要说明。
	/// </summary>
	public class Building
	{
		private BuildingCollect parent;
		private int nID;
		private int nStartFloorNum;
		private int nEndFloorNum;
		private string sName;
		private string sDescription;
		private string sGuidString;
		private double[] adZsLfhXr;
		private double[] adZsLfhQr;
		private double[] adZsSfh;
		private double dDjRfhXr;
		private double dDjRfhQr;
		private double dDjSfh;
		private double dBuildingStartElevation;
		private double dBuildingVolume;
		private double dSjWd;
		private double dFyXsCf;
		private double dRyXsCr;
		private double dWhJgWbmXsXs;	//围护结构外表面吸收系数
		private double dWqWbmXsXS;		//外墙外表面吸收系数
		private double dXjWhJgWbmHrXs;
		private double dDjWhJgWbmHrXs;
		private double dWhJgNbmHrXs;
		private double dDjWhJgFlFjXs;
		private DefaultWallCollect defaultWallCollect;
		private KeyFloorTables keyFloorTables;
		private OrientationFixs orientationFixs;
		private FloorCollect floorCollect;

		#region Construct and Destruct

		/// <summary>
		/// The parent must be stored first, because creating FloorCollect immediately adds a floor,
		/// which walks up this building's Parent chain to allocate an ID. So the BuildingCollect
		/// passed in must already be linked to its own ancestors.
		/// </summary>
		public Building(BuildingCollect buildingCollect)
		{
			parent = buildingCollect;

			AddDefaultWallCollect();
			AddKeyFloorTables();
			AddOrientationFixs();
			AddFloorCollect();
		}
		#endregion

		#region Parent and Ident
		public BuildingCollect Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		public int ID
		{
			get{return nID;}
			set{nID=value;}
		}
		public int StartFloorNum
		{
			get{return nStartFloorNum;}
			set{nStartFloorNum=value;}
		}
		public int EndFloorNum
		{
			get{return nEndFloorNum;}
			set{nEndFloorNum=value;}
		}
		public string Name
		{
			get{return sName;}
			set{sName=value;}
		}
		public string Description
		{
			get{return sDescription;}
			set{sDescription=value;}
		}
		public string GuidString
		{
			get{return sGuidString;}
			set{sGuidString=value;}
		}
		#endregion

		#region 负荷计算方案参数
		public double[] ZsLfhXr
		{
			get{return adZsLfhXr;}
			set{adZsLfhXr=value;}
		}
		public double[] ZsLfhQr
		{
			get{return adZsLfhQr;}
			set{adZsLfhQr=value;}
		}
		public double[] ZsSfh
		{
			get{return adZsSfh;}
			set{adZsSfh=value;}
		}
		public double DjRfhXr
		{
			get{return dDjRfhXr;}
			set{dDjRfhXr=value;}
		}
		public double DjRfhQr
		{
			get{return dDjRfhQr;}
			set{dDjRfhQr=value;}
		}
		public double DjSfh
		{
			get{return dDjSfh;}
			set{dDjSfh=value;}
		}
		#endregion

		#region 建筑物参数
		public double BuildingStartElevation
		{
			get{return dBuildingStartElevation;}
			set{dBuildingStartElevation=value;}
		}
		public double BuildingVolume
		{
			get{return dBuildingVolume;}
			set{dBuildingVolume=value;}
		}
		/// <summary>
		/// The properties from here through DjWhJgFlFjXs are plain stored values; nothing in this
		/// file reads them.
		/// </summary>
		public double SjWd
		{
			get{return dSjWd;}
			set{dSjWd=value;}
		}
		public double FyXsCf
		{
			get{return dFyXsCf;}
			set{dFyXsCf=value;}
		}
		public double RyXsCr
		{
			get{return dRyXsCr;}
			set{dRyXsCr=value;}
		}
		public double WhJgWbmXsXs
		{
			get{return dWhJgWbmXsXs;}
			set{dWhJgWbmXsXs=value;}
		}
		public double WqWbmXsXS
		{
			get{return dWqWbmXsXS;}
			set{dWqWbmXsXS=value;}
		}
		public double XjWhJgWbmHrXs
		{
			get{return dXjWhJgWbmHrXs;}
			set{dXjWhJgWbmHrXs=value;}
		}
		public double DjWhJgWbmHrXs
		{
			get{return dDjWhJgWbmHrXs;}
			set{dDjWhJgWbmHrXs=value;}
		}
		public double WhJgNbmHrXs
		{
			get{return dWhJgNbmHrXs;}
			set{dWhJgNbmHrXs=value;}
		}
		public double DjWhJgFlFjXs
		{
			get{return dDjWhJgFlFjXs;}
			set{dDjWhJgFlFjXs=value;}
		}
		#endregion

		#region  Default Wall
		public DefaultWallCollect DefaultWallCollect
		{
			get{return defaultWallCollect;}
		}
		private void AddDefaultWallCollect()
		{
			try
			{
				defaultWallCollect = new DefaultWallCollect(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion

		#region 标准层表
		public KeyFloorTables KeyFloorTables
		{
			get{return keyFloorTables;}
		}
		private void AddKeyFloorTables()
		{
			try
			{
				keyFloorTables = new KeyFloorTables(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion

		#region 朝向修正系数
		public OrientationFixs OrientationFixs
		{
			get{return orientationFixs;}
		}
		private void AddOrientationFixs()
		{
			try
			{
				orientationFixs = new OrientationFixs(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion

		#region 楼层集合

		/// <summary>
		/// Read-only; the collection is created in the constructor and already holds one floor at
		/// that point.
		/// </summary>
		public FloorCollect FloorCollect
		{
			get{return floorCollect;}
		}

		private void AddFloorCollect()
		{
			try
			{
				floorCollect = new FloorCollect(this);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
		#endregion

	}
	#endregion

	#region FloorCollect 楼层集合
	/// <summary>
	/// FloorCollect 的摘要说明。
	/// </summary>
	public class FloorCollect : Hashtable
	{
		/// <summary>
		/// The owning building; the registry holder is three Parent links above it, the same depth
		/// KeyFloorTables uses.
		/// </summary>
		private Building parent;
		#region Construct and Destruct
		public FloorCollect(Building building)
		{
			parent = building;
			// A newly constructed FloorCollect holds exactly one floor with a freshly allocated
			// ID, so a new Building starts with one floor rather than none.
			AddFloor();
		}
		#endregion

		#region Parent and Ident
		public Building Parent
		{
			get{return parent;}
			set{parent=value;}
		}
		#endregion

		/// <summary>
		/// Builds a fresh Floor owned by this collection and registers it under a new ID both here
		/// and in hCurrIDList.
		/// </summary>
		private void AddFloor()
		{
			try
			{
				Floor floor = new Floor(this);
				int newID = parent.Parent.Parent.Parent.AddCurrID();
				floor.ID = newID;
				this.Add(newID,floor);
				parent.Parent.Parent.Parent.hCurrIDList.Add(newID,floor);
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}
		/// <summary>
		/// Adopts an existing floor, overwriting its ID with a newly allocated one and returning
		/// that ID.
		/// </summary>
		public int AddFloor(Floor floor)
		{
			try
			{
				floor.Parent = this;
				int newID = parent.Parent.Parent.Parent.AddCurrID();
				floor.ID = newID;
				this.Add(newID,floor);
				parent.Parent.Parent.Parent.hCurrIDList.Add(newID,floor);
				return newID;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}
		/// <summary>
		/// Only the floor's own ID leaves the registry; the IDs of its rooms and loads stay
		/// registered, which ClearFloor handles but this method does not.
		/// </summary>
		public void RemoveFloor(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.Parent.Parent.Parent.hCurrIDList.Remove(ID);
			}
			catch (Exception e)
			{
                throw new Exception(e.ToString());
			}

		}

		/// <summary>
		/// Empties the collection after unregistering every floor together with its rooms, their
		/// loads and the loads' children. CurrID is left unchanged.
		/// </summary>
		public void ClearFloor()
		{
			try
			{
				foreach(DictionaryEntry de in this)
				{
					// The floor's rooms, their load items and the items' sub-parts leave the
					// registry with it, so they can be loaded again under the same IDs.
					RoomCollect rooms = ((Floor)de.Value).RoomCollect;
					// Null collections at any level are skipped rather than dereferenced, so
					// partly built floors or rooms can still be cleared.
					if(rooms != null)
						foreach(Room room in rooms.Values)
						{
							if(room.RoomLoadCollect != null)
								foreach(RoomLoad load in room.RoomLoadCollect.Values)
								{
									// The child collection's keys are passed straight to the
									// registry, so they are used as the IDs the children were
									// registered under.
									if(load.ChildCollect != null)
										foreach(object key in load.ChildCollect.Keys)
											parent.Parent.Parent.Parent.hCurrIDList.Remove(key);
									parent.Parent.Parent.Parent.hCurrIDList.Remove(load.ID);
								}
							parent.Parent.Parent.Parent.hCurrIDList.Remove(room.ID);
						}
					parent.Parent.Parent.Parent.hCurrIDList.Remove(de.Key);
				}
				// The table is cleared only after the loop; the loop itself removes entries only
				// from hCurrIDList, while this Hashtable is being enumerated.
				this.Clear();
			}
			catch (Exception e)
			{
                throw new Exception(e.ToString());
			}
		}
		public Floor GetFloor(int ID)
		{
			try
			{
				// Yields null for an unknown ID rather than throwing.
				return (Floor)this[ID];
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}

		//返回本楼层是否导入成功，ID重号时返回false
		public bool LoadFloor(Floor floor)
		{
			try
			{
				floor.Parent = this;
				int floorID = floor.ID;
				if(parent.Parent.Parent.Parent.hCurrIDList.ContainsKey(floorID))
				{
					return false;
				}
				if(floorID > parent.Parent.Parent.Parent.CurrID)
				{
					parent.Parent.Parent.Parent.CurrID = floorID;
				}
				this.Add(floorID,floor);
				parent.Parent.Parent.Parent.hCurrIDList.Add(floorID,floor);
				return true;
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}

		}
	}
	#endregion
}
