/*
 * Translates the type names written in the load XML, for envelope parts such as walls, windows,
 * doors, floors and roof and for internal load sources, into HcObjectType values. The constants
 * hold the exact spellings, and ToType tests an input against each of them in turn.
 */
namespace WelviVio.HCLoad.XmlData
{
	public class HcObjectTypeName
	{
		//围护结构类型名称
		public const string HC_HANGFLOOR="HangFloor"; 
		public const string HC_ARCWALL="ArcWall"; 
		public const string HC_BAYWINDOW="BayWindow"; 
		/// <summary>
		/// The outer door name is "OutDoor", not "Door"; "InDoor" is held by a separate constant.
		/// </summary>
		public const string HC_DOOR="OutDoor";
		/// <summary>
		/// The constant for this floor item holds "StringBord", and ToType maps it to
		/// LO_Stringboard.
		/// </summary>
		public const string HC_ITEMFLOOR="StringBord"; 
		public const string HC_GROUND="Ground"; 
		public const string HC_INDOOR="InDoor"; 
		public const string HC_INWINDOW="InWindow"; 
		public const string HC_INWALL="InWall"; 
		public const string HC_ROOF="Roof"; 
		public const string HC_SKYLIGHT="SkyLight"; 
		public const string HC_WALL="OutWall"; 
		public const string HC_WINDOW="OutWindow";

		//设备名称
		public const string HC_BODY="Body"; 
		public const string HC_EQUIPMENT="Equipment"; 
		public const string HC_LIGHTING="Lighting";
		public const string HC_FRESHAIR="FreshAir"; 
		public const string HC_FOOD="Food"; 
		public const string HC_FLOWWATER="FlowWater";
		public const string HC_WATER="Water"; 
		public const string HC_CHEMISTRY="Chemistry";
		public const string HC_FILTERAIR="FilterAir"; 
		public const string HC_OTHER="Other";
		

		/// <summary>
		/// String == is an ordinal, case-sensitive comparison, so "outwall" or "OutWall " with a
		/// trailing space matches nothing. The names whose enum member is spelled differently are
		/// HangFloor to LO_AerialBoard, BayWindow to LO_FlyWindow and FilterAir to LO_Filter.
		/// </summary>
		public static HcObjectType ToType(string sObjTypeName)
		{
			if(HC_DOOR==sObjTypeName)
			{
				return HcObjectType.LO_OutDoor;
			}
			else if(HC_WALL==sObjTypeName)
			{
				return HcObjectType.LO_OutWall;
			}
			else if(HC_WINDOW==sObjTypeName)
			{
				return HcObjectType.LO_OutWindow;
			}
			else if(HC_SKYLIGHT==sObjTypeName)
			{
				return HcObjectType.LO_SkyLight;
			}
			else if(HC_ROOF==sObjTypeName)
			{
				return HcObjectType.LO_Roof;
			}
			else if(HC_GROUND==sObjTypeName)
			{
				return HcObjectType.LO_Ground;
			}
			else if(HC_ITEMFLOOR==sObjTypeName)
			{
				return HcObjectType.LO_Stringboard;
			}
			else if(HC_INDOOR==sObjTypeName)
			{
				return HcObjectType.LO_InDoor;
			}
			else if(HC_INWALL==sObjTypeName)
			{
				return HcObjectType.LO_InWall;
			}
			else if(HC_INWINDOW==sObjTypeName)
			{
				return HcObjectType.LO_InWindow;
			}
			else if(HC_HANGFLOOR==sObjTypeName)
			{
				return HcObjectType.LO_AerialBoard;
			}
			else if(HC_ARCWALL==sObjTypeName)
			{
				return HcObjectType.LO_ArcWall;
			}
			else if(HC_BAYWINDOW==sObjTypeName)
			{
				return HcObjectType.LO_FlyWindow;
			}
			else if(HC_BODY==sObjTypeName)
			{
				return HcObjectType.LO_Body;
			}
			else if(HC_EQUIPMENT==sObjTypeName)
			{
				return HcObjectType.LO_Equipment;
			}
			else if(HC_LIGHTING==sObjTypeName)
			{
				return HcObjectType.LO_Lighting;
			}
			else if(HC_FRESHAIR==sObjTypeName)
			{
				return HcObjectType.LO_FreshAir;
			}
			else if(HC_FOOD==sObjTypeName)
			{
				return HcObjectType.LO_Food;
			}
			else if(HC_FLOWWATER==sObjTypeName)
			{
				return HcObjectType.LO_FlowWater;
			}
			else if(HC_WATER==sObjTypeName)
			{
				return HcObjectType.LO_Water;
			}
			else if(HC_CHEMISTRY==sObjTypeName)
			{
				return HcObjectType.LO_Chemistry;
			}
			else if(HC_FILTERAIR==sObjTypeName)
			{
				return HcObjectType.LO_Filter;
			}
			else if(HC_OTHER==sObjTypeName)
			{
				return HcObjectType.LO_Other;
			}
			// Null, empty and any unlisted name fall through to LO_Unknown; no exception is
			// thrown.
			return HcObjectType.LO_Unknown;
		}
	}
}
