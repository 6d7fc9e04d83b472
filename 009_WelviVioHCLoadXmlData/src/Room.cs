/*
 * Holds one room read from an XML element. It keeps the room's scalar and array values, its
 * system-zone links and its per-item loads, and groups wall templates by object type.
 * DoPropExchange(xe2, true) fills the room: first the attributes, then a SysZoneRoom per child of
 * "SysZoneCollect", then a RoomLoad per child of "RoomLoadCollect", each loaded RoomLoad also
 * adding its template to Constructions. The cooling-load properties are worked out on first read
 * from ZsLfhXr, ZsLfhQr or the loaded RoomLoad items and then kept in private fields. Template and
 * parameter lookups need the Parent chain to reach a DataBase.
 */
using System;
using System.Xml;
using System.Xml.Schema;

namespace WelviVio.HCLoad.XmlData
{
	/// <summary>
	/// IsKtRfh compares RoomParam.RfhType with these values; only EKtRFh (1) makes it true.
	/// </summary>
	enum EHCRFhType
	{
		ECnRFh = 0,
		EKtRFh = 1
	}

	/// <summary>
	/// LO_Unknown is -1, so LO_Roof is 0 and LO_Count is 23, the number of real types from LO_Roof
	/// to LO_Other; hotRoof therefore starts at 24.
	/// </summary>
	public enum HcObjectType
	{
		LO_Unknown = -1,
		LO_Roof,
		//屋顶
		LO_SkyLight,
		//天窗
		LO_OutWall,
		//外墙
		LO_OutWindow,
		//外窗
		LO_InWall,
		//内墙
		LO_InWindow,
		//内窗
		LO_Stringboard,
		//写字板
		LO_OutDoor,
		//外门
		LO_InDoor,
		//内门
		LO_Ground,
		//地面
		LO_AerialBoard,
		//天花板
		LO_FlyWindow,
		//飘窗
		LO_ArcWall,
		//弧形墙
		LO_FreshAir,
		//新风
		LO_Body,
		//人体
		LO_Lighting,
		//照明
		LO_Equipment,
		//设备
		LO_Food,
		//餐饮
		LO_Chemistry,
		//化学
		LO_Water,
		//水蒸发量
		LO_FlowWater,
		//太阳照射透射水量
		LO_Filter,
		//渗透
		LO_Other,
		//其他
		LO_Count,
		// The names under which the load import and the change list read the types (past LO_Count,
		// so that it still counts the real types).
		hotRoof, hotEwall, hotSwall, hotMswall, hotWwall, hotNwall, hotInWall, hotWindow, hotSkyLightWin, hotUnderGroupWin,
		HcObjExtWall, HcObjGround, HcObjInside, HcObjTransW, HcObjRoof, HcObjWall, HcObjSkyW
	}

	/// <summary>
	/// Unset ints and doubles stay 0, and unset strings and arrays stay null, until DoPropExchange
	/// or a setter writes them.
	/// </summary>
	public class Room
	{
		/// <summary>
		/// Length of every array built by Add and by the surface-load sums.
		/// </summary>
		private const int nTimeCount = 24;

		/// <summary>
		/// Start of the seven-step Parent chain that the DataBase property walks.
		/// </summary>
		private RoomCollect parent;
		
		private int nRoomClass; 
		private int nRefRecordid; 
		private int nIsBasement;
		private int nID; 
		private int nRoomNum; 
		private int nSameRoom; 
		private int nTimeAssignID;
		private int nRoomParamID; 
		/// <summary>
		/// Filled on the first RoomParam read that finds a parameter; a null result is not kept.
		/// </summary>
		private RoomParam m_roomParam=null;

		private int nSmFkBs;
		private int nHwFkBs;
		private int nSameNum; 

		private string sDescription;
		private string sName; 
		private string sGuidString;
		private string sRoomName; 

		/// <summary>
		/// These three arrays are set only when their attribute is present; CoolingLoad reads
		/// ZsLfhXr and ZsLfhQr through Add, which uses their Length, so both must be set first.
		/// </summary>
		private double[] adZsLfhXr;
		private double[] adZsLfhQr;
		private double[] adZsSfh;
		private double dDjRfhXr;
		private double dDjRfhQr;
		private double dDjSfh;
		private double dRoomArea;
		private double dHwBsQw;
		private double dPreHeatTime;
		private double dSnQwNbf;
		private double dLenth; 
		private double dWidth;
		private double dHeighth;
		private double dDrXsZw; 
		private double dDwXsZw; 
		private double dNpjQw; 
		private double dXjPjQw; 
		private double dDjPjQw; 
		private double dDbWdNbf; 
		private double dWhJgThick; 
		private double dWhJgDrXs; 
		private double dWhJgDwXs; 
		private double dNbHrXs; 
		private double dBmCrXzXs; 
		private double dFloorThick; 
		private double dFloorDrXs; 
		private double dFloorDwXs; 
		private double dCqThick; 
		private double dCqDrXs; 
		private double dCqDwXs; 
		
		private SysZoneCollect sysZoneCollect;
		private RoomLoadCollect roomLoadCollect;
		
		public Room(RoomCollect roomCollect)
		{
			Parent = roomCollect;
		}
		
		public RoomCollect Parent { get { return parent; } set { parent = value; } }

		public int RoomClass { get { return nRoomClass; } set { nRoomClass = value; } }

		public int RefRecordid { get { return nRefRecordid; } set { nRefRecordid = value; } }

		public int IsBasement { get { return nIsBasement; } set { nIsBasement = value; } }

		public int ID { get { return nID; } set { nID = value; } }

		public int RoomNum { get { return nRoomNum; } set { nRoomNum = value; } }

		public int SameRoom { get { return nSameRoom; } set { nSameRoom = value; } }

		public int TimeAssignID { get { return nTimeAssignID; } set { nTimeAssignID = value; } }

		public int RoomParamID
		{
			get { return nRoomParamID; }
			set { nRoomParamID = value; }
		}


		/// <summary>
		/// A null result is not stored, so every later read tries the lookup again. RoomParamID 0
		/// always gives null without touching the dictionary, but the DataBase check still walks
		/// the Parent chain and throws if a link is null.
		/// </summary>
		public RoomParam RoomParam
		{
			get
			{
				//如果有缓存则返回缓存
				if (m_roomParam != null)
					return m_roomParam;

				//如果无缓存但有数据库其等于0直接返回NULL
				if (RoomParamID == 0 || DataBase == null)
				{
					return null;
				}

				//获取房间组
				RoomParams roomParams = DataBase.DataDict.RoomParams;
				if (null == roomParams)
				{
					return null;
				}

				//获取房间参数项
				m_roomParam = roomParams.GetRoomParam(RoomParamID);
				return m_roomParam;
			}
		}

		/// <summary>
		/// False both when no parameter is found and when RfhType is anything but 1.
		/// </summary>
		public bool IsKtRfh
		{
			get {
				if (RoomParam == null)
					return false;
				return RoomParam.RfhType == (int)EHCRFhType.EKtRFh;
			}
		}

		public int SmFkBs {get { return nSmFkBs; }set { nSmFkBs = value; }}
		
		public int HwFkBs { get { return nHwFkBs; } set { nHwFkBs = value; } }

		public int SameNum {get { return nSameNum; }set { nSameNum = value; }}

		public string Description { get { return sDescription; } set { sDescription = value; } }

		public string Name { get { return sName; } set { sName = value; } }

		public string GuidString { get { return sGuidString; } set { sGuidString = value; } }

		public string RoomName { get { return sRoomName; } set { sRoomName = value; } }

		public double[] ZsLfhXr {get { return adZsLfhXr; }set { adZsLfhXr = value; }}

		public double[] ZsLfhQr {get { return adZsLfhQr; }set { adZsLfhQr = value; }}

		public double[] ZsSfh {get { return adZsSfh; }set { adZsSfh = value; }}

		public double DjRfhXr {get { return dDjRfhXr; }set { dDjRfhXr = value; }}

		public double DjRfhQr {get { return dDjRfhQr; }set { dDjRfhQr = value; }}

		public double DjSfh {get { return dDjSfh; }set { dDjSfh = value; }}

		public double RoomArea {get { return dRoomArea; }set { dRoomArea = value; }}

		public double HwBsQw {get { return dHwBsQw; }set { dHwBsQw = value; }}

		public double PreHeatTime {get { return dPreHeatTime; }set { dPreHeatTime = value; }}

		public double SnQwNbf {get { return dSnQwNbf; }set { dSnQwNbf = value; }}

		public double Lenth {get { return dLenth; }set { dLenth = value; }}

		public double Width { get { return dWidth; } set { dWidth = value; } }

		public double Heighth {get { return dHeighth; }set { dHeighth = value; }}

		public double DrXsZw { get { return dDrXsZw; } set { dDrXsZw = value; } }

		public double DwXsZw { get { return dDwXsZw; } set { dDwXsZw = value; } }

		public double NpjQw { get { return dNpjQw; } set { dNpjQw = value; } }

		public double XjPjQw { get { return dXjPjQw; } set { dXjPjQw = value; } }

		public double DjPjQw { get { return dDjPjQw; } set { dDjPjQw = value; } }

		public double DbWdNbf { get { return dDbWdNbf; } set { dDbWdNbf = value; } }

		public double WhJgThick { get { return dWhJgThick; } set { dWhJgThick = value; } }

		public double WhJgDrXs { get { return dWhJgDrXs; } set { dWhJgDrXs = value; } }

		public double WhJgDwXs { get { return dWhJgDwXs; } set { dWhJgDwXs = value; } }

		public double NbHrXs { get { return dNbHrXs; } set { dNbHrXs = value; } }

		public double BmCrXzXs { get { return dBmCrXzXs; } set { dBmCrXzXs = value; } }

		public double FloorThick { get { return dFloorThick; } set { dFloorThick = value; } }

		public double FloorDrXs { get { return dFloorDrXs; } set { dFloorDrXs = value; } }

		public double FloorDwXs { get { return dFloorDwXs; } set { dFloorDwXs = value; } }

		public double CqThick { get { return dCqThick; } set { dCqThick = value; } }

		public double CqDrXs { get { return dCqDrXs; } set { dCqDrXs = value; } }

		public double CqDwXs { get { return dCqDwXs; } set { dCqDwXs = value; } }

		public SysZoneCollect SysZoneCollect { get { return sysZoneCollect; } }

		/// <summary>
		/// Any earlier collection is replaced. A failure is rethrown as a plain Exception whose
		/// message is the original's ToString text, so callers cannot catch it by its original
		/// type.
		/// </summary>
		public void AddSysZoneCollect()
		{
			try
			{
				sysZoneCollect = new SysZoneCollect(this);
			}
			catch (Exception initexc)
			{
				throw new Exception(initexc.ToString());
			}
		}

		public RoomLoadCollect RoomLoadCollect { get { return roomLoadCollect; } }

		/// <summary>
		/// Same replace-and-rethrow behaviour as AddSysZoneCollect.
		/// </summary>
		public void AddRoomLoadCollect()
		{
			try
			{
				roomLoadCollect = new RoomLoadCollect(this);
			}
			catch (Exception initexc)
			{
				throw new Exception(initexc.ToString());
			}
		}

		/// <summary>
		/// Stays null until AddConstruction first gets past its checks, so Constructions is null
		/// for a room with no usable loads. It can also exist but be empty when the template lookup
		/// gave null.
		/// </summary>
		private System.Collections.Generic.Dictionary<HcObjectType, System.Collections.Generic.List<WhTempl>> m_roomConstructions;

		public System.Collections.Generic.Dictionary<HcObjectType, System.Collections.Generic.List<WhTempl>> Constructions
		{
			get
			{
				return m_roomConstructions;
			}
		}

		/// <summary>
		/// Returns false, leaving the dictionary untouched, for LO_Unknown or a null template.
		/// Otherwise the template is appended to the list under its type, and the list is created
		/// on first use. Adding the same template twice stores it twice. For example, two
		/// outer-wall loads sharing one template give a single LO_OutWall entry holding two
		/// references.
		/// </summary>
		public static bool AddToDictionary( HcObjectType hcot, WhTempl whTempl, System.Collections.Generic.Dictionary<HcObjectType, System.Collections.Generic.List<WhTempl>> dict)
		{
			if (HcObjectType.LO_Unknown == hcot || whTempl == null)
			{
				return false;
			}
			if (dict == null)
			{
				dict = new System.Collections.Generic.Dictionary<HcObjectType, System.Collections.Generic.List<WhTempl>>();
			}

			System.Collections.Generic.List<WhTempl> wts = null;
			// On an empty dictionary the lookup is skipped, wts stays null and a new list is added
			// below.
			if (dict.Count != 0 )
			{
				dict.TryGetValue(hcot, out wts);
			}			
			if (wts == null)
			{
				wts = new System.Collections.Generic.List<WhTempl>();
				dict.Add(hcot, wts);
			}
			wts.Add(whTempl);
			return true;
		}


		/// <summary>
		/// Climbs exactly seven Parent links; a room whose chain is shorter or broken throws
		/// NullReferenceException here.
		/// </summary>
		public DataBase DataBase
		{
			get
			{
				return Parent.Parent.Parent.Parent.Parent.Parent.Parent;
			}
		}



		/// <summary>
		/// Rejects LO_Unknown and negative WhID values (0 passes), then looks up the template by
		/// WhID. Any exception from the lookup or the add is swallowed and reported as false.
		/// Construction data is thus best-effort and never stops a load.
		/// </summary>
		private bool  AddConstruction(RoomLoad loadItem)
		{
			if (HcObjectType.LO_Unknown == loadItem.LoadType
				|| loadItem.WhID < 0)
			{
				return false;
			}

			try
			{
				DataBase db = this.DataBase;

				WhTempl whTempl = db.WallDataTemplDict.GetWhTempl(loadItem.WhID);

				if (m_roomConstructions == null)
				{
					m_roomConstructions = new System.Collections.Generic.Dictionary<HcObjectType, System.Collections.Generic.List<WhTempl>>();
				}

				return AddToDictionary(loadItem.LoadType, whTempl, m_roomConstructions);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Only reading is done here: with bLoad false nothing is written and false is returned.
		/// GetAttribute gives an empty string for a missing attribute, so RoomClass, IsBasement and
		/// ID, which are parsed without a check, must be present and numeric or int.Parse throws.
		/// Optional attributes that are absent keep their current values. Numbers are parsed with
		/// the current culture.
		/// </summary>
		public virtual bool DoPropExchange(XmlElement xe2, bool bLoad)
		{
			if (bLoad)
			{
				//read
				RoomClass = int.Parse(xe2.GetAttribute("RoomClass"));
				if (xe2.GetAttribute("RefRecordid") != "")
					RefRecordid = int.Parse(xe2.GetAttribute("RefRecordid"));
				IsBasement = int.Parse(xe2.GetAttribute("IsBasement"));
				ID = int.Parse(xe2.GetAttribute("ID"));
				if (xe2.GetAttribute("SameNum") != "")
					SameNum = int.Parse(xe2.GetAttribute("SameNum"));
				if (xe2.GetAttribute("SameRoom") != "")
					SameRoom = int.Parse(xe2.GetAttribute("SameRoom"));
				if (xe2.GetAttribute("RoomNum") != "")
					RoomNum = int.Parse(xe2.GetAttribute("RoomNum"));
				if (xe2.GetAttribute("TimeAssignID") != "")
					TimeAssignID = int.Parse(xe2.GetAttribute("TimeAssignID"));
				if (xe2.GetAttribute("RoomParamID") != "")
					RoomParamID = int.Parse(xe2.GetAttribute("RoomParamID"));
				if (xe2.GetAttribute("SmFkBs") != "")
					SmFkBs = int.Parse(xe2.GetAttribute("SmFkBs"));
				if (xe2.GetAttribute("HwFkBs") != "")
					HwFkBs = int.Parse(xe2.GetAttribute("HwFkBs"));

				// Missing string attributes become empty strings, not null.
				Name = xe2.GetAttribute("Name");
				Description = xe2.GetAttribute("Description");
				GuidString = xe2.GetAttribute("GuidString");
				RoomName = xe2.GetAttribute("RoomName");
				if (xe2.GetAttribute("ZsLfhXr") != "")
					ZsLfhXr = XmlData.DataBase.StrToDblArr(xe2.GetAttribute("ZsLfhXr"));
				if (xe2.GetAttribute("ZsLfhQr") != "")
					ZsLfhQr = XmlData.DataBase.StrToDblArr(xe2.GetAttribute("ZsLfhQr"));
				if (xe2.GetAttribute("ZsSfh") != "")
					ZsSfh = XmlData.DataBase.StrToDblArr(xe2.GetAttribute("ZsSfh"));

				if (xe2.GetAttribute("DjRfhXr") != "")
					DjRfhXr = double.Parse(xe2.GetAttribute("DjRfhXr"));
				if (xe2.GetAttribute("DjRfhQr") != "")
					DjRfhQr = double.Parse(xe2.GetAttribute("DjRfhQr"));
				if (xe2.GetAttribute("DjSfh") != "")
					DjSfh = double.Parse(xe2.GetAttribute("DjSfh"));
				if (xe2.GetAttribute("RoomArea") != "")
					RoomArea = double.Parse(xe2.GetAttribute("RoomArea"));
				if (xe2.GetAttribute("HwBsQw") != "")
					HwBsQw = double.Parse(xe2.GetAttribute("HwBsQw"));
				if (xe2.GetAttribute("PreHeatTime") != "")
					PreHeatTime = double.Parse(xe2.GetAttribute("PreHeatTime"));
				if (xe2.GetAttribute("SnQwNbf") != "")
					SnQwNbf = double.Parse(xe2.GetAttribute("SnQwNbf"));
				if (xe2.GetAttribute("Lenth") != "")
					Lenth = double.Parse(xe2.GetAttribute("Lenth"));
				if (xe2.GetAttribute("Width") != "")
					Width = double.Parse(xe2.GetAttribute("Width"));
				if (xe2.GetAttribute("Heighth") != "")
					Heighth = double.Parse(xe2.GetAttribute("Heighth"));
				if (xe2.GetAttribute("DrXsZw") != "")
					DrXsZw = double.Parse(xe2.GetAttribute("DrXsZw"));
				if (xe2.GetAttribute("DwXsZw") != "")
					DwXsZw = double.Parse(xe2.GetAttribute("DwXsZw"));
				if (xe2.GetAttribute("NpjQw") != "")
					NpjQw = double.Parse(xe2.GetAttribute("NpjQw"));
				if (xe2.GetAttribute("XjPjQw") != "")
					XjPjQw = double.Parse(xe2.GetAttribute("XjPjQw"));
				if (xe2.GetAttribute("DjPjQw") != "")
					DjPjQw = double.Parse(xe2.GetAttribute("DjPjQw"));
				if (xe2.GetAttribute("DbWdNbf") != "")
					DbWdNbf = double.Parse(xe2.GetAttribute("DbWdNbf"));
				if (xe2.GetAttribute("WhJgThick") != "")
					WhJgThick = double.Parse(xe2.GetAttribute("WhJgThick"));
				if (xe2.GetAttribute("WhJgDrXs") != "")
					WhJgDrXs = double.Parse(xe2.GetAttribute("WhJgDrXs"));
				if (xe2.GetAttribute("WhJgDwXs") != "")
					WhJgDwXs = double.Parse(xe2.GetAttribute("WhJgDwXs"));
				if (xe2.GetAttribute("NbHrXs") != "")
					NbHrXs = double.Parse(xe2.GetAttribute("NbHrXs"));
				if (xe2.GetAttribute("BmCrXzXs") != "")
					BmCrXzXs = double.Parse(xe2.GetAttribute("BmCrXzXs"));
				if (xe2.GetAttribute("FloorThick") != "")
					FloorThick = double.Parse(xe2.GetAttribute("FloorThick"));
				if (xe2.GetAttribute("FloorDrXs") != "")
					FloorDrXs = double.Parse(xe2.GetAttribute("FloorDrXs"));
				if (xe2.GetAttribute("FloorDwXs") != "")
					FloorDwXs = double.Parse(xe2.GetAttribute("FloorDwXs"));
				if (xe2.GetAttribute("CqThick") != "")
					CqThick = double.Parse(xe2.GetAttribute("CqThick"));
				if (xe2.GetAttribute("CqDrXs") != "")
					CqDrXs = double.Parse(xe2.GetAttribute("CqDrXs"));
				if (xe2.GetAttribute("CqDwXs") != "")
					CqDwXs = double.Parse(xe2.GetAttribute("CqDwXs"));

				// An existing collection is kept and the new entries are appended to it. Every
				// child node is cast to XmlElement, so a comment or text child throws
				// InvalidCastException; only each child's ID attribute is read.
				XmlNode nodexe2 = xe2.SelectSingleNode("SysZoneCollect");
				if (nodexe2 != null)
				{
					if (SysZoneCollect == null)
						AddSysZoneCollect();

					XmlNodeList nlxe2 = nodexe2.ChildNodes;
					foreach (XmlNode node in nlxe2)
					{
						XmlElement xe2item = (XmlElement)node;

						SysZoneRoom sys = new SysZoneRoom(this.SysZoneCollect);

						sys.ID = int.Parse(xe2item.GetAttribute("ID"));

						SysZoneCollect.AddSysZoneRoom(sys);
					}
				}

				// Each child is read by RoomLoad.DoPropExchange. Only when that returns true is
				// the load stored and its template recorded, in that order. A false result from
				// AddConstruction is ignored.
				nodexe2 = xe2.SelectSingleNode("RoomLoadCollect");
				if (nodexe2 != null)
				{
					XmlNodeList nlxe2 = nodexe2.ChildNodes;
					if (RoomLoadCollect == null)
						AddRoomLoadCollect();

					foreach (XmlNode node in nlxe2)
					{
						XmlElement xe2item = (XmlElement)node;

						RoomLoad rl = new RoomLoad(RoomLoadCollect);
						if (rl.DoPropExchange(xe2item,true))
                        {
						    RoomLoadCollect.LoadRoomLoad(rl);
						    AddConstruction(rl);
                        }
					}
				}
				return true;
			}
			return false;
		}


		/// <summary>
		/// The result always has nTimeCount entries, and only indexes below the shorter input are
		/// summed. For example, inputs of 24 and 10 entries give 10 sums followed by 14 zeros.
		/// </summary>
		public static double[] Add(double[] ary1, double[] ary2)
		{
			double[] ary = new double[nTimeCount];
			for (int i = 0; i < ary1.Length && i < ary2.Length; i++)
			{
				ary[i] = ary1[i] + ary2[i];
			}
			return ary;
		}


		/// <summary>
		/// Element-wise sum of latent and sensible arrays, e.g. 3.0 + 5.0 = 8.0 at each index. It
		/// is built once on first read and returned from then on.
		/// </summary>
		double[] aryZsLfhAll = null;
		public double[] CoolingLoad
		{
			get
			{
				if (aryZsLfhAll == null)
				{
					aryZsLfhAll = Add(ZsLfhQr, ZsLfhXr);
				}
				return aryZsLfhAll;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so writes through it change ZsLfhXr.
		/// </summary>
		public double[] CoolingSensibleLoad
		{
			get
			{
				return ZsLfhXr;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so writes through it change ZsLfhQr.
		/// </summary>
		public double[] CoolingLatentLoad
		{
			get
			{
				return ZsLfhQr;
			}
		}

		/// <summary>
		/// Built once on first read from RoomLoadCollect, which must already exist or this throws.
		/// Only outer wall, outer window, outer door, roof and aerial-board loads are passed to
		/// Result.Append. Types such as LO_SkyLight, LO_FlyWindow or LO_Body go into neither this
		/// nor the interior sum.
		/// </summary>
		double[] aryCoolingLoadofExteriorSurfaces = null;
		public double[] CoolingLoadofExteriorSurfaces
		{
			get
			{
				if (null == aryCoolingLoadofExteriorSurfaces)
				{
					aryCoolingLoadofExteriorSurfaces = new double[nTimeCount];
				
					System.Collections.IDictionaryEnumerator it = RoomLoadCollect.GetEnumerator();
					it.Reset();
					while (it.MoveNext())
					{
						RoomLoad rl = it.Value as RoomLoad;
						if( (HcObjectType.LO_OutWall == rl.LoadType)
							||(HcObjectType.LO_OutWindow == rl.LoadType)
							||(HcObjectType.LO_OutDoor == rl.LoadType)
							||(HcObjectType.LO_Roof == rl.LoadType)
							||(HcObjectType.LO_AerialBoard == rl.LoadType))
						{
							Result.Append (ref aryCoolingLoadofExteriorSurfaces, rl.ZsLfhAll);
						}
					}
				}
				return aryCoolingLoadofExteriorSurfaces;
			}
		}

		/// <summary>
		/// Same pattern as the exterior sum, but over inner door, inner wall, inner window,
		/// stringboard and ground loads.
		/// </summary>
		double[] aryCoolingLoadofInteriorSurfaces = null;
		public double[] CoolingLoadofInteriorSurfaces
		{
			get
			{
				if (null == aryCoolingLoadofInteriorSurfaces)
				{
					aryCoolingLoadofInteriorSurfaces = new double[nTimeCount];

					System.Collections.IDictionaryEnumerator it = RoomLoadCollect.GetEnumerator();
					it.Reset();
					while (it.MoveNext())
					{
						RoomLoad rl = it.Value as RoomLoad;
						if( (HcObjectType.LO_InDoor == rl.LoadType)
							||(HcObjectType.LO_InWall == rl.LoadType)
							||(HcObjectType.LO_InWindow == rl.LoadType)
							||(HcObjectType.LO_Stringboard == rl.LoadType)
							||(HcObjectType.LO_Ground == rl.LoadType))
						{
							Result.Append (ref aryCoolingLoadofInteriorSurfaces, rl.ZsLfhAll);
						}
					}
				}
				return aryCoolingLoadofInteriorSurfaces;
			}
		}

		/// <summary>
		/// Both inputs come from the cached 24-entry arrays, so all 24 indexes are summed by Add.
		/// </summary>
		double[] aryCoolingLoadofSurfaces = null;
		public double[] CoolingLoadofSurfaces
		{
			get
			{
				if (aryCoolingLoadofSurfaces == null)
				{
					aryCoolingLoadofSurfaces = Add(CoolingLoadofInteriorSurfaces, CoolingLoadofExteriorSurfaces);
				}
				return aryCoolingLoadofSurfaces;
			}
		}

		/// <summary>
		/// Starts from its own zeroed 24-entry array, not the surfaces array, and passes it to
		/// Result.Append together with CoolingLoadofSurfaces; the outcome is kept after the first
		/// read.
		/// </summary>
		double[] aryIndoorCoolingLoad = null;
		public double[] IndoorCoolingLoad
		{
			get
			{
				if (null == aryIndoorCoolingLoad)
				{
					aryIndoorCoolingLoad = new double[nTimeCount];
					Result.Append (ref aryIndoorCoolingLoad, CoolingLoadofSurfaces);
				}
				return aryIndoorCoolingLoad;
			}
		}
	}
}
