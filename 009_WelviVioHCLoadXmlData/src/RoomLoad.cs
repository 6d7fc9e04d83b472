/*
 * Reads room load results from XML into RoomLoad objects. Each element's attributes fill scalar
 * values and hourly arrays. A nested ChildCollect element becomes ChildWhJg entries under the room
 * load. When the load type is fresh air, a second pass reads the extra fresh-air fields. The
 * remaining classes are Hashtable collections keyed by integer ID, and each one also registers its
 * entries in a shared hCurrIDList that it reaches through its parent. Add methods take a new ID
 * from AddCurrID, while Load methods keep the stored ID and raise CurrID to it when it is larger.
 */
using System;
using System.Xml;
using System.Collections;

namespace WelviVio.HCLoad.XmlData
{
	/// <summary>
	/// Holds one load entry of a room, filled from XML by DoPropExchange, and links back to its
	/// room through the owning RoomLoadCollect.
	/// </summary>
	public class RoomLoad : object
	{
		/// <summary>
		/// Stays null for ChildWhJg instances, because their constructor passes null to this class.
		/// </summary>
		private RoomLoadCollect	parent = null;
		private string	sLoadType;
		private int		nID;
		private string	sDescription;
		private string	sName;
		private string	sGuidString;
		/// <summary>
		/// A value of -1 means no WhType attribute was read; LoadType uses this value only when
		/// LoadTypeStr is empty.
		/// </summary>
		private int nWhType = -1;
		/// <summary>
		/// A value of -1 means no template is linked; WhTempl returns null for any negative value.
		/// </summary>
		private int m_nWhId = -1;
		/// <summary>
		/// Cache filled on the first read of ZsLfhAll and never cleared, so later changes to
		/// ZsLfhXr or ZsLfhQr do not reach it.
		/// </summary>
		private double[] aryZsLfhAll;
		private double[] adZsLfhXr;
		private double[] adZsLfhQr;
		private double[] adZsSfh;
		private double[] adColdFsZd;
		private double[] adColdTc;
		private double[] adColdLoad;
		private double[] adColdXrLoad;
		private double[] adColdQrLoad;
		private double[] adColdsLoad;
		private double dDjRfhXr;
		private double dDjRfhQr;
		private double dDjSfh;
		private double dHeatQj;
		private double dHeatQ1;
        private double dHeatV;
        private double dHeatQ2;
        private double dHeatQ3;

		//---------------------------------------------------------
		private ChildCollect childCollect;
		//---------------------------------------------------------
		public RoomLoad(RoomLoadCollect roomLoadCollect)
		{
			// The collection may be null here; Room then returns null instead of throwing.
			parent = roomLoadCollect;
		}

		//---------------------------------------------------------
		public Room Room
		{
			get
			{
				// A detached load, including every ChildWhJg, has no room.
				if (parent == null)
				{
					return null;
				}
				return parent.Parent;
			}
		}
		//---------------------------------------------------------
		public virtual RoomLoadCollect ParentRoomLoadCollect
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
		/// <summary>
		/// 维护结构类型
		/// </summary>
		public string LoadTypeStr
		{
			get { return sLoadType; }
			set { sLoadType = value; }
		}
		/// <summary>
		/// 维护结构类型
		/// </summary>
		public virtual HcObjectType LoadType
		{
			get
			{
				// The text attribute takes priority; the numeric WhType is used only when the text
				// is null or empty.
				if (string.IsNullOrEmpty(LoadTypeStr))
				{
					// Enum.ToObject does not check that the value is defined, so the default
					// WhType of -1 yields an HcObjectType value of -1 rather than an exception.
					return (HcObjectType)Enum.ToObject(typeof(HcObjectType), WhType);
				}
				return HcObjectTypeName.ToType(LoadTypeStr);
			}
		}
		//---------------------------------------------------------
		public int ID
		{
			get { return nID; }
			set { nID = value; }
		}
		/// <summary>
		/// 维护结构类型
		/// </summary>
		public int WhType
		{
			get { return nWhType; }
			set { nWhType = value; }
		}
		//---------------------------------------------------------
		public string Description
		{
			get { return sDescription; }
			set { sDescription = value; }
		}
		//---------------------------------------------------------
		public string Name
		{
			get { return sName; }
			set { sName = value; }
		}
		//---------------------------------------------------------
		public string GuidString
		{
			get { return sGuidString; }
			set { sGuidString = value; }
		}

		#region 冷负荷属性
		/// <summary>
		/// 室内发热量 24*1 Float
		/// </summary>
		public double[] ZsLfhAll
		{
			get
			{
				// The sum is built only once, on the first read, and the same array is returned
				// afterwards.
				if (aryZsLfhAll == null)
				{
					aryZsLfhAll = new double[24];
					// The loop runs to the shorter input, so the remaining hours stay 0; for
					// example, Xr {1,2} and Qr {3,4,5} give {4,6,0,...,0}.
					for (int i = 0; i < Math.Min(ZsLfhQr.Length, ZsLfhXr.Length); i++)
					{
						aryZsLfhAll[i] = ZsLfhXr[i] + ZsLfhQr[i];
					}
				}
				return aryZsLfhAll;
			}
		}
		/// <summary>
		/// 室内发热量 24*1 Float
		/// </summary>
		public double[] ZsLfhXr
		{
			get { return adZsLfhXr; }
			set { adZsLfhXr = value; }
		}
		/// <summary>
		/// 室内发热量 24*1 Float
		/// </summary>
		public double[] ZsLfhQr
		{
			get { return adZsLfhQr; }
			set { adZsLfhQr = value; }
		}
		//---------------------------------------------------------
		/// <summary>
		/// 室内发湿量
		/// 24*1 Float
		/// </summary>
		public double[] ZsSfh
		{
			get{ return adZsSfh;}
			set{ adZsSfh = value;}
		}
		/// <summary>
		/// 发散周期
		/// 24*1 Float
		/// </summary>
		public double[] ColdFsZd
		{
			get{ return adColdFsZd;}
			set{ adColdFsZd = value;}
		}
		/// <summary>
		/// 传热系数
		/// 24*1 Float
		/// </summary>
		public double[] ColdTc
		{
			get{ return adColdTc;}
			set{ adColdTc = value;}
		}
		/// <summary>
		/// 时刻冷负荷,包含新风在内 24*1 Int
		/// </summary>
		public double[] ColdLoad
		{
			get{ return adColdLoad;}
			set{ adColdLoad = value;}
		}
		/// <summary>
		/// 时刻显热,包含新风在内 24*1 Int
		/// </summary>
		public double[] ColdXrLoad
		{
			get{ return adColdXrLoad;}
			set{ adColdXrLoad = value;}
		}
		/// <summary>
		/// 时刻潜热,包含新风在内 24*1 Int
		/// </summary>
		public double[] ColdQrLoad
		{
			get{ return adColdQrLoad;}
			set{ adColdQrLoad = value;}
		}
		/// <summary>
		/// 总冷负荷,包含新风在内 Int
		/// </summary>
		public double[] ColdsLoad
		{
			get{ return adColdsLoad;}
			set{ adColdsLoad = value;}
		}
		/// <summary>
		/// 冬季热负荷,不含新风  Double (单位是KW)
		/// </summary>
		public double DjRfhXr
		{
			get{ return dDjRfhXr;}
			set{ dDjRfhXr = value;}
		}
		/// <summary>
		/// 冬季冷负荷,不含新风  Double
		/// </summary>
		public double DjRfhQr
		{
			get{ return dDjRfhQr;}
			set{ dDjRfhQr = value;}
		}
		//---------------------------------------------------------
		/// <summary>
		/// 室内冬季发湿量  Double
		/// </summary>
		public double DjSfh
		{
			get{ return dDjSfh;}
			set{ dDjSfh = value;}
		}
		/// <summary>
		/// 热负荷 HeatQj
		/// </summary>

		public double HeatQj
		{
			get
			{
				return dHeatQj;
			}
			set
			{
				dHeatQj = value;
			}
		}

		/// <summary>
		/// 围护加热量 HeatQy
		/// </summary>
		public double HeatQ1
		{
			get
			{
				return dHeatQ1;
			}
			set
			{
				dHeatQ1 = value;
			}
		}

        public double HeatV
        {
            get
            {
                return dHeatV; ;
            }
            set
            {
                dHeatV = value;
            }
        }

        public double HeatQ2
        {
            get
            {
                return dHeatQ2;
            }
            set
            {
                dHeatQ2 = value;
            }
        }

        public double HeatQ3
        {
            get
            {
                return dHeatQ3;
            }
            set
            {
                dHeatQ3 = value;
            }
        }
		public ChildCollect ChildCollect
		{
			get
			{
				return childCollect;
			}
		}

        #endregion



		//---------------------------------------------------------
		/// <summary>
		/// AddChildCollect
		/// </summary>
		public void AddChildCollect()
		{
			try
			{
				// Any existing child collection is replaced, so DoPropExchange calls this only
				// when ChildCollect is still null.
				childCollect = new  ChildCollect(this);
			}
			catch ( Exception e2 )
			{
				// The rethrow wraps the original exception's full text in a plain Exception, so
				// callers see the type Exception and not the original type.
				throw new Exception ( e2.ToString ( ) );
			}
		}
		/// <summary>
		/// 维护结构ID
		/// </summary>
		public int WhID
		{
			get { return m_nWhId; }
			set { m_nWhId = value; }
		}
		/// <summary>
		/// 维护结构模板
		/// </summary>
		public WhTempl WhTempl
		{
			get
			{
				// A negative WhID means no template is linked, and the lookup through the owning
				// collection's DataBase is skipped.
				if (WhID < 0)
				{
					return null;
				}
				return ParentRoomLoadCollect.DataBase.WallDataTemplDict.GetWhTempl(WhID);
			}
		}

		#region 领域操作
		/// <summary>
		/// Fills this object from one XML element and returns true; with bLoad false, nothing is
		/// read and false is returned. Children and fresh-air data are read last, after the fields
		/// they depend on.
		/// </summary>
		public virtual bool DoPropExchange(XmlElement xe3, bool bLoad)
		{
			if (!bLoad) return false;
			// int.Parse throws if the ID attribute is missing or not an integer, so an element
			// without an ID is rejected here.
			ID = int.Parse(xe3.GetAttribute("ID"));
			LoadTypeStr = xe3.GetAttribute("LoadType");
			Name = xe3.GetAttribute("Name");
			Description = xe3.GetAttribute("Description");
			GuidString = xe3.GetAttribute("GuidString");
			ZsLfhXr = DataBase.StrToDblArr(xe3.GetAttribute("ZsLfhXr"));
			ZsLfhQr = DataBase.StrToDblArr(xe3.GetAttribute("ZsLfhQr"));
			ZsSfh = DataBase.StrToDblArr(xe3.GetAttribute("ZsSfh"));
			ColdFsZd = DataBase.StrToDblArr(xe3.GetAttribute("ColdFsZd"));
			ColdTc = DataBase.StrToDblArr(xe3.GetAttribute("ColdTc"));
			ColdLoad = DataBase.StrToDblArr(xe3.GetAttribute("ColdLoad"));
			ColdXrLoad = DataBase.StrToDblArr(xe3.GetAttribute("ColdXrLoad"));
			ColdQrLoad = DataBase.StrToDblArr(xe3.GetAttribute("ColdQrLoad"));
			ColdsLoad = DataBase.StrToDblArr(xe3.GetAttribute("ColdsLoad"));
			// A missing WhType or WhID attribute resets the value to -1 rather than leaving an
			// older value in place.
			if (!string.IsNullOrEmpty(xe3.GetAttribute("WhType")))
			{
				WhType = int.Parse(xe3.GetAttribute("WhType"));
			}
			else
			{
				WhType = -1;
			}
			if (!string.IsNullOrEmpty(xe3.GetAttribute("WhID")))
			{
				WhID = int.Parse(xe3.GetAttribute("WhID"));
			}
			else
			{
				WhID = -1;
			}

			// From here on, a missing attribute leaves the current value unchanged, unlike the
			// WhType and WhID handling above, which resets to -1.
			if (!string.IsNullOrEmpty(xe3.GetAttribute("DjRfhXr")))
			{
				DjRfhXr = ToDouble(xe3.GetAttribute("DjRfhXr"));
			}
			if (!string.IsNullOrEmpty(xe3.GetAttribute("DjRfhQr")))
			{
				DjRfhQr = ToDouble(xe3.GetAttribute("DjRfhQr"));
			}
			if (!string.IsNullOrEmpty(xe3.GetAttribute("DjSfh")))
			{
				DjSfh = ToDouble(xe3.GetAttribute("DjSfh"));
			}

			if (!string.IsNullOrEmpty(xe3.GetAttribute("HeatQj")))
			{
				HeatQj = ToDouble(xe3.GetAttribute("HeatQj"));
			}
			if (!string.IsNullOrEmpty(xe3.GetAttribute("HeatQ1")))
			{
				HeatQ1 = ToDouble(xe3.GetAttribute("HeatQ1"));
			}
            if (!string.IsNullOrEmpty(xe3.GetAttribute("HeatV")))
            {
                HeatV = ToDouble(xe3.GetAttribute("HeatV"));
            }
            if (!string.IsNullOrEmpty(xe3.GetAttribute("HeatQ2")))
            {
                HeatQ2 = ToDouble(xe3.GetAttribute("HeatQ2"));
            }
            if (!string.IsNullOrEmpty(xe3.GetAttribute("HeatQ3")))
            {
                HeatQ3 = ToDouble(xe3.GetAttribute("HeatQ3"));
            }

			// Only the first ChildCollect element is read; each of its child nodes is cast to
			// XmlElement and becomes one ChildWhJg.
			XmlNode xn3 = xe3.SelectSingleNode("ChildCollect");
			if (xn3 != null)
			{
				XmlNodeList nodeList = xn3.ChildNodes;
				// Calling DoPropExchange again appends to the same existing collection instead of
				// starting a new one.
				if (ChildCollect == null)
				{
					AddChildCollect();
				}
				foreach ( XmlNode node in nodeList)
				{
					XmlElement xeChildCollect = ( XmlElement )node;
					ChildWhJg childWhJg = new ChildWhJg ( ChildCollect );
					// The child reads its own element with the ChildWhJg override, which reads a
					// different set of attributes.
					childWhJg.DoPropExchange ( xeChildCollect, bLoad );
					ChildCollect.LoadChildWhJg ( childWhJg );
				}
			}
			// This check must stay after LoadTypeStr and WhType are set, because LoadType is
			// derived from both of them.
			if (HcObjectType.LO_FreshAir == this.LoadType)
			{
				DoPropExchange_FreshAir ( xe3, bLoad );
			}
			return true;
		}
		#endregion

        #region 逐时负荷(WasForFYl)

        /// <summary>
        /// These hourly fields and the heat fields below are set only by DoPropExchange_FreshAir,
        /// so they stay null or 0 for loads that are not fresh air.
        /// </summary>
        protected double[] m_dXrLoad;
        /// <summary>
		/// 时刻显热,包含新风在内 24*1 Int
		/// </summary>
		public double[] XrLoad
		{
            get { return m_dXrLoad; }
		}
        protected double[] m_dQrLoad;
        /// <summary>
		/// 时刻潜热,包含新风在内 24*1 Int
		/// </summary>
		public double[] QrLoad
		{
            get { return m_dQrLoad; }
		}
        protected double[] m_dLoad;
        /// <summary>
		/// 时刻冷负荷,包含新风在内 24*1 Int
		/// </summary>
		public double[] Load
		{
            get { return m_dLoad; }
		}
        protected double[] m_dSLoad;
        /// <summary>
		/// 总冷负荷,包含新风在内 Int
		/// </summary>
		public double[] SLoad
		{
            get { return m_dSLoad; }
		}
        protected double[] m_dTakeonXrLoad;
        /// <summary>
		/// 时刻显热,包含新风在内 24*1 Int
		/// </summary>
		public double[] TakeonXrLoad
		{
            get { return m_dTakeonXrLoad; }
		}
        private double[] m_dTakeonQrLoad;
        /// <summary>
		/// 时刻潜热,包含新风在内 24*1 Int
		/// </summary>
		public double[] TakeonQrLoad
		{
            get { return m_dTakeonQrLoad; }
		}
        private double[] m_dTakeonLoad;
        /// <summary>
		/// 时刻冷负荷,包含新风在内 24*1 Int
		/// </summary>
		public double[] TakeonLoad
		{
            get { return m_dTakeonLoad; }
		}
        private double[] m_dTakeonSLoad;
        /// <summary>
		/// 总冷负荷,包含新风在内 Int
		/// </summary>
		public double[] TakeonSLoad
		{
            get { return m_dTakeonSLoad; }
        }

		/// <summary>
		/// 新风量
		/// </summary>
        private double m_dFreshAirG;
        public double FreshAirG
        {
            get { return m_dFreshAirG; }
        }
		/// <summary>
		/// 是否制冷
		/// </summary>
        private bool m_IsCooling;
        public bool IsCooling
        {
            get { return m_IsCooling; }
        }

		/// <summary>
		/// 计算完成的制热显热值，待用(kW)
		/// </summary>
        private double m_dHeatXrLoad;
        public double HeatXrLoad
        {
            get { return m_dHeatXrLoad; }
        }
		/// <summary>
		/// 计算完成的加湿潜热值(kW)
		/// </summary>
        private double m_dHeatQrLoad;
        public double HeatQrLoad
        {
            get { return m_dHeatQrLoad; }
        }

		/// <summary>
		/// 计算完成的制热量(kW)
		/// </summary>
        private double m_dHeatLoad;
        public double HeatLoad
        {
            get { return m_dHeatLoad; }
        }

		/// <summary>
		/// 计算完成的制热湿值，待用(kg/h)
		/// </summary>
        private double m_dHeatsLoad;
        public double HeatsLoad
        {
            get { return m_dHeatsLoad; }
        }

		/// <summary>
		/// 考虑回风的加热显热需求(kW)
		/// </summary>
        private double m_dHeatTakeonXrLoad;
        public double HeatTakeonXrLoad
        {
            get { return m_dHeatTakeonXrLoad; }
        }

		/// <summary>
		/// 考虑回风的加热潜热需求(kW)
		/// </summary>
        private double m_dHeatTakeonQrLoad;
        public double HeatTakeonQrLoad
        {
            get { return m_dHeatTakeonQrLoad; }
        }

		/// <summary>
		/// 考虑回风的加热总热需求(kW)
		/// </summary>
        private double m_dHeatTakeonLoad;
        public double HeatTakeonLoad
        {
            get { return m_dHeatTakeonLoad; }
        }

		/// <summary>
		/// 考虑回风的加湿需求(kg/h)
		/// </summary>
        private double m_dHeatTakeonsLoad;
        public double HeatTakeonsLoad
        {
            get { return m_dHeatTakeonsLoad; }
        }

        /// <summary>
        /// Qj, Q1, V, Q2 and Q3 are read-only views of the HeatQj, HeatQ1, HeatV, HeatQ2 and HeatQ3
        /// values read from XML.
        /// </summary>
        public double Qj
        {
            get { return HeatQj; }
        }

        public double Q1
        {
            get { return HeatQ1; }
        }

        public double V
        {
            get { return HeatV; }
        }

        public double Q2
        {
            get { return HeatQ2; }
        }

        public double Q3
        {
            get { return HeatQ3; }
        }

		/// <summary>
		/// 挟带热量
		/// </summary>
        private bool m_bIsHjCr;
        public bool IsHjCr
        {
            get { return m_bIsHjCr; }
        }
        private double m_dHjFh;
        public double HjFh
        {
            get { return m_dHjFh; }
        }


        #endregion
		/// <summary>
		/// Only the exact string "1" counts as true; "true", "0", an empty string and null all give
		/// false.
		/// </summary>
		private static bool ToBool(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			if (str == "1")
			{
				return true;
			}
			return false;
		}
		protected static double ToDouble(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				// The float literal widens to the double 0.
				return 0f;
			}
			try
			{
				return Convert.ToDouble(str);
			}
			catch(Exception ex)
			{
                string strErrorInfo = ex.Message;
				return 0f;
			}
		}
		protected static int ToInt(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return 0;
			}
			try
			{
				return int.Parse(str);
			}
			catch(Exception ex)
			{
                string strErrorInfo = ex.Message;
				return 0;
			}
		}

		/// <summary>
		/// Reads the fresh-air copies of the hourly arrays, the take-on arrays and the heat totals
		/// into the protected and private fields, which only the read-only properties expose.
		/// </summary>
		protected void DoPropExchange_FreshAir ( XmlElement xe, bool bLoad )
		{
			if (!bLoad)
			{
				return ;
			}

			// These read the same Cold* attributes as DoPropExchange, but store them in separate
			// fields.
			m_dXrLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdXrLoad"));
			m_dQrLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdQrLoad"));
			m_dLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdLoad"));
			m_dSLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdsLoad"));
			m_dTakeonXrLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdTakeonXrLoad"));
			m_dTakeonQrLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdTakeonQrLoad"));
			m_dTakeonLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdTakeonLoad"));
			m_dTakeonSLoad = DataBase.StrToDblArr(xe.GetAttribute("ColdTakeonsLoad"));

			m_dHeatXrLoad = ToDouble(xe.GetAttribute("HeatXrLoad"));
			m_dHeatQrLoad = ToDouble(xe.GetAttribute("HeatQrLoad"));
			m_dHeatLoad = ToDouble(xe.GetAttribute("HeatLoad"));
			m_dHeatsLoad = ToDouble(xe.GetAttribute("HeatsLoad"));
			m_dHeatTakeonXrLoad = ToDouble(xe.GetAttribute("HeatTakeonXrLoad"));
			m_dHeatTakeonQrLoad = ToDouble(xe.GetAttribute("HeatTakeonQrLoad"));
			m_dHeatTakeonLoad = ToDouble(xe.GetAttribute("HeatTakeonLoad"));
			m_dHeatTakeonsLoad = ToDouble(xe.GetAttribute("HeatTakeonsLoad"));
			m_bIsHjCr = ToBool(xe.GetAttribute("IsHjCr"));
            // The attribute name HeatHjFh differs from the property name HjFh.
            m_dHjFh = ToDouble(xe.GetAttribute("HeatHjFh"));
            m_dFreshAirG =double.Parse( xe.GetAttribute("FreshAirG"));
            // IsCooling is true only when FreshLoadType is exactly "0"; a missing attribute gives
            // an empty string and so false.
            m_IsCooling=("0"==xe.GetAttribute("FreshLoadType"));
		}
	}

	/// <summary>
	/// A child entry of a room load, kept in a ChildCollect rather than in a RoomLoadCollect, with
	/// its own set of hourly arrays.
	/// </summary>
	public class ChildWhJg : RoomLoad
	{
		private ChildCollect parentCollect;

        private double[] adColdF11;
        private double[] adColdF2;
        private double[] adColdZsFsZd;
        private double[] adColdSsFsZd;
        private double[] adColdZsCl;
        private double[] adColdSsCl;
        private double[] adColdZsLoad;
        private double[] adColdSsLoad;
        private double[] adColdFsLoad;
        private double[] adColdCrLoad;

        /// <summary>
        /// Passing null to the base constructor leaves the inherited parent empty, so Room returns
        /// null for a child.
        /// </summary>
        public ChildWhJg(ChildCollect childCollect)
            : base(null)
        {
            parentCollect = childCollect;
        }

		public ChildCollect ParentChildCollect
		{
			get
			{
				return parentCollect;
			}
			set
			{
				parentCollect = value;
			}
		}

		/// <summary>
		/// Always returns null, so any lookup that goes through the owning RoomLoadCollect finds
		/// nothing for a child.
		/// </summary>
		public override RoomLoadCollect ParentRoomLoadCollect
		{
			get
			{
				return  null;
			}
		}

		/// <summary>
		/// Reads a fixed attribute set; it reads no LoadType, GuidString or WhID, reads no nested
		/// children and makes no fresh-air pass.
		/// </summary>
		public override bool DoPropExchange(XmlElement xe4, bool bLoad)
		{
			if (!bLoad) return false;
			ID = int.Parse ( xe4.GetAttribute ( "ID" ) );
			// Unlike the base class, a missing WhType attribute makes int.Parse throw instead of
			// falling back to -1.
			WhType = int.Parse ( xe4.GetAttribute ( "WhType" ) );
			Name = xe4.GetAttribute ( "Name" );
			Description = xe4.GetAttribute ( "Description" );
			ZsLfhXr = DataBase.StrToDblArr ( xe4.GetAttribute ( "ZsLfhXr" ) );
			ZsLfhQr =DataBase.StrToDblArr ( xe4.GetAttribute ( "ZsLfhQr" ) );
			ZsSfh = DataBase.StrToDblArr ( xe4.GetAttribute ( "ZsSfh" ) );
			ColdTc = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdTc" ) );
			ColdF11 = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdF11" ) );
			ColdF2 = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdF2" ) );
			ColdZsFsZd = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdZsFsZd" ) );
			ColdSsFsZd = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdSsFsZd" ) );
			ColdZsCl = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdZsCl" ) );
			ColdSsCl = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdSsCl" ) );
			ColdZsLoad = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdZsLoad" ) );
			ColdSsLoad = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdSsLoad" ) );
			ColdFsLoad = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdFsLoad" ) );
			ColdCrLoad = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdCrLoad" ) );
			ColdLoad = DataBase.StrToDblArr ( xe4.GetAttribute ( "ColdLoad" ) );
			// These are assigned without a presence check, so a missing attribute sets the value
			// to 0 instead of keeping the old one.
			DjRfhXr = RoomLoad.ToDouble ( xe4.GetAttribute("DjRfhXr") );
			DjRfhQr = RoomLoad.ToDouble ( xe4.GetAttribute("DjRfhQr") );
			DjSfh = RoomLoad.ToDouble ( xe4.GetAttribute("DjSfh") );
			HeatQj = RoomLoad.ToDouble ( xe4.GetAttribute ( "HeatQj" ) );
			HeatQ1 = RoomLoad.ToDouble ( xe4.GetAttribute ( "HeatQ1" ) );
			return true;
		}

        //----------------------------负荷参数-------
        public double[] ColdF11
        {
            get { return adColdF11; }
            set { adColdF11 = value; }
        }
        public double[] ColdF2
        {
            get { return adColdF2; }
            set { adColdF2 = value; }
        }
        public double[] ColdZsFsZd
        {
            get { return adColdZsFsZd; }
            set { adColdZsFsZd = value; }
        }
        public double[] ColdSsFsZd
        {
            get { return adColdSsFsZd; }
            set { adColdSsFsZd = value; }
        }
        public double[] ColdZsCl
        {
            get { return adColdZsCl; }
            set { adColdZsCl = value; }
        }
        public double[] ColdSsCl
        {
            get { return adColdSsCl; }
            set { adColdSsCl = value; }
        }
        public double[] ColdZsLoad
        {
            get { return adColdZsLoad; }
            set { adColdZsLoad = value; }
        }
        public double[] ColdSsLoad
        {
            get { return adColdSsLoad; }
            set { adColdSsLoad = value; }
        }
        public double[] ColdFsLoad
        {
            get { return adColdFsLoad; }
            set { adColdFsLoad = value; }
        }
        public double[] ColdCrLoad
        {
            get { return adColdCrLoad; }
            set { adColdCrLoad = value; }
        }
	}

	/// <summary>
	/// A table of TimeAssign objects keyed by ID, whose IDs are shared through the object reached
	/// via parent.Parent.
	/// </summary>
	public class TimeAssigns : Hashtable
	{
		private DataDict parent;
		public TimeAssigns ( DataDict dataDict )
		{
			parent = dataDict;
		}
		public DataDict Parent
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
		/// <summary>
		/// Sets the back-reference, takes an ID from AddCurrID and stores the object in both this
		/// table and the shared ID list.
		/// </summary>
		public int AddTimeAssign(TimeAssign timeAssign)
		{
			try
			{
				timeAssign.Parent = this;
				int ID = this.parent.Parent.AddCurrID ( );
				timeAssign.ID = ID;
				// Hashtable.Add throws on a duplicate key, and the exception comes back wrapped in
				// a plain Exception.
				this.Add(ID,timeAssign);
				parent.Parent.hCurrIDList.Add ( ID, timeAssign );
				return ID;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void RemoveTimeAssign(int ID)
		{
			// Removing an ID that is not present is a no-op in both tables.
			try
			{
				this.Remove(ID);
				parent.Parent.hCurrIDList.Remove ( ID );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public TimeAssign GetTimeAssign(int ID)
		{
			try
			{
				// The Hashtable indexer returns null for an unknown key, and casting null
				// succeeds, so a missing ID yields null rather than an exception.
				return (TimeAssign)this[ID];
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public bool LoadTimeAssign(TimeAssign timeAssign)
		{
			// Keeps the stored ID, returning false if any collection already registered it in the
			// shared list; Parent is assigned even when the object is rejected.
			try
			{
				timeAssign.Parent = this;
				int ID = timeAssign.ID;
				if ( parent.Parent.hCurrIDList.ContainsKey ( ID ) )
				{
					return false;
				}
				// CurrID is raised to the largest loaded ID; for example, loading IDs 5 and then 3
				// leaves CurrID at 5.
				if ( ID > parent.Parent.CurrID )
				{
					parent.Parent.CurrID = ID;
				}
				this.Add(ID,timeAssign);
				parent.Parent.hCurrIDList.Add ( ID, timeAssign );
				return true;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
	}

	/// <summary>
	/// The same ID-keyed pattern for Material objects, but parent is the DataBase itself, so the ID
	/// counter and shared list are reached directly.
	/// </summary>
	public class MaterialTable : Hashtable
	{
		private DataBase	parent;

		public MaterialTable ( DataBase dataBase )
		{
			parent = dataBase;
		}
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
		/// <summary>
		/// Gets a new ID from the DataBase and registers the material both here and in the shared
		/// list.
		/// </summary>
		public int AddMaterial(Material material)
		{
			try
			{
				material.Parent = this;
				int ID ;
				ID  =  parent.AddCurrID ( );
				material.ID = ID;
				this.Add(ID,material);
				parent.hCurrIDList.Add ( ID, material );
				return ID;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void RemoveMaterial(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.hCurrIDList.Remove ( ID );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public Material GetMaterial(int ID)
		{
			try
			{
				return (Material)this[ID];
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public bool LoadMaterial(Material material)
		{
			// Returns false on an ID that is already registered anywhere in the DataBase;
			// otherwise it keeps CurrID at least as large as the loaded ID.
			try
			{
				material.Parent = this;
				int ID = material.ID;
				if ( parent.hCurrIDList.ContainsKey ( ID ) )
				{
					return false;
				}
				if ( ID > parent.CurrID )
				{
					parent.CurrID = ID;
				}
				this.Add(ID,material);
				parent.hCurrIDList.Add ( ID, material );
				return true;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
	}

	/// <summary>
	/// The same ID-keyed pattern for SysZone objects, owned directly by the DataBase.
	/// </summary>
	public class SysZoneTable : Hashtable
	{
		private DataBase parent;

		public SysZoneTable ( DataBase dataBase )
		{
			parent = dataBase;
		}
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
		public int AddSysZone(SysZone sysZone)
		{
			try
			{
				sysZone.Parent = this;
				int ID;
				ID = parent.AddCurrID ( ) ;
				sysZone.ID = ID;
				this.Add(ID,sysZone);
				parent.hCurrIDList.Add ( ID, sysZone );
				return ID;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void RemoveSysZone(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.hCurrIDList.Remove ( ID );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public SysZone GetSysZone(int ID)
		{
			try
			{
				return (SysZone)this[ID];
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public bool LoadSysZone(SysZone sysZone)
		{
			// As with materials, an ID already in the shared list is refused, and CurrID is raised
			// to a larger loaded ID.
			try
			{
				sysZone.Parent = this;
				int ID = sysZone.ID;
				if ( parent.hCurrIDList.ContainsKey ( ID ) )
				{
					return false;
				}
				if ( ID > parent.CurrID )
				{
					parent.CurrID = ID;
				}
				this.Add(ID,sysZone);
				parent.hCurrIDList.Add ( ID, sysZone );
				return true;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
	}

	/// <summary>
	/// The same ID-keyed pattern for RoomParam objects, with the shared ID list reached through the
	/// DataDict's Parent.
	/// </summary>
	public class RoomParams : Hashtable
	{
		private DataDict parent;
		public RoomParams ( DataDict dataDict )
		{
			parent = dataDict;
		}
		public DataDict Parent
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
		public int AddRoomParam(RoomParam roomParam)
		{
			try
			{
				roomParam.Parent = this;
				int ID = parent.Parent.AddCurrID ( );
				roomParam.ID = ID;
				this.Add(ID,roomParam);
				parent.Parent.hCurrIDList.Add ( ID, roomParam );
				return ID;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void RemoveRoomParam(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.Parent.hCurrIDList.Remove ( ID );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public RoomParam GetRoomParam(int ID)
		{
			try
			{
				return (RoomParam)this[ID];
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public bool LoadRoomParam(RoomParam roomParam)
		{
			// Keeps the stored ID; returns false for an ID already in the shared list.
			try
			{
				roomParam.Parent = this;
				int ID = roomParam.ID;
				if ( parent.Parent.hCurrIDList.ContainsKey ( ID ) )
				{
					return false;
				}
				if ( ID > parent.Parent.CurrID )
				{
					parent.Parent.CurrID = ID;
				}
				this.Add(ID,roomParam);
				parent.Parent.hCurrIDList.Add ( ID, roomParam );
				return true;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
	}

	/// <summary>
	/// The buildings of a project, keyed by ID, with IDs shared through the project's Parent.
	/// </summary>
	public class BuildingCollect : Hashtable
	{
		private Project parent;
		public BuildingCollect ( Project project )
		{
			parent = project;
			// The constructor always adds one default building, so parent.Parent must already be
			// usable at construction and a new collection is never empty.
			AddBuilding();
		}
		//---------------------------------------------------------
		public Project Parent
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
		//---------------------------------------------------------
		private void AddBuilding()
		{
			try
			{
				// This building receives the collection through its constructor instead of having
				// its Parent property set.
				Building building = new Building ( this );
				int ID = parent.Parent.AddCurrID ( );
				building.ID = ID;
				this.Add(ID,building);
				parent.Parent.hCurrIDList.Add ( ID, building );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public int AddBuilding(Building building)
		{
			try
			{
				building.Parent = this;
				int ID = parent.Parent.AddCurrID ( );
				building.ID = ID;
				this.Add(ID,building);
				parent.Parent.hCurrIDList.Add ( ID, building );
				return ID;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void RemoveBuilding(int ID)
		{
			try
			{
				this.Remove(ID);
				parent.Parent.hCurrIDList.Remove ( ID );
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public void ClearBuilding()
		{
			try
			{
				// Each key is removed from the shared ID list before the table itself is cleared,
				// so no cleared building stays registered.
				foreach ( DictionaryEntry entry in this )
				{
					parent.Parent.hCurrIDList.Remove ( entry.Key );
				}
				Clear();

			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}

		//---------------------------------------------------------
		public Building GetBuilding(int ID)
		{
			try
			{
				return (Building)this[ID];
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
		//---------------------------------------------------------
		public bool LoadBuilding(Building building)
		{
			try
			{
				building.Parent = this;
				int ID = building.ID;
				// The shared list spans every collection, so a building ID that clashes with a
				// material or zone ID is refused as well.
				if ( parent.Parent.hCurrIDList.ContainsKey ( ID ) )
				{
					return false;
				}
				if ( ID > parent.Parent.CurrID )
				{
					parent.Parent.CurrID = ID;
				}
				this.Add(ID,building);
				parent.Parent.hCurrIDList.Add ( ID, building );
				return true;
			}
			catch(Exception e3)
			{
				throw new Exception(e3.ToString());
			}
		}
	}
}
