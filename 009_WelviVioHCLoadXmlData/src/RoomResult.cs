/*
 * Builds one room's load results from its Room object. The constructor copies the room's hourly
 * cooling arrays and heating scalars into the Result base, then creates an empty bucket for every
 * HcObjectType and walks the room's load items recursively. Each item is added to its type's
 * bucket and to the heating-detail, fresh-air-handling and, where the room allows,
 * air-conditioning accumulators. Grouped totals such as envelope, interior and indoor loads are
 * summed from the buckets the first time they are read and then cached. The rest of the class
 * exposes these results, with hourly cooling arrays of length 24, scalar heating values and
 * per-area densities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelviVio.HCLoad.XmlData;

namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// Inherits the room-level combined arrays and heating values from Result, so CoolingLoad,
    /// HeatingLoad and similar members read in this class come from the base.
    /// </summary>
    public class RoomResult : Result
    {
        #region 成员变量定义
        /// <summary>
        /// Every HcObjectType key is filled at construction, so the ResultOfX getters below never
        /// hit a missing key.
        /// </summary>
        private Dictionary<HcObjectType, RoomLoadResult> m_dicResults;          // 分类结果,便于叠加
        private Result m_ResultOfExteriorSurfaces;      // 围护结构叠加 = 外墙 + 外窗 + 外门 + 屋面 + 上部结构
        private Result m_ResultOfInteriorSurfaces;      // 内部构件叠加 = 内门 + 内窗 + 内墙 + 踢脚板 + 地面
        private Result m_ResultOfSurfaces;              // 外围护 + 内部构件
        private Result m_ResultOfXFDealLoad;            // 新风处理负荷
        private Result m_ResultOfInDoorLoad;            // 室内负荷
        /// <summary>
        /// Fresh air volumes start at 0 and accumulate FreshAirG from fresh-air items: cooling
        /// items go to the first field, and all other items go to m_dDJXFVolum.
        /// </summary>
        private double m_dXFVolum;                    // 新风量
        private double m_dDJXFVolum;
        private Room m_room;

        /// <summary>
        /// Set once the load items have been walked, so a repeated GetLoadItemResult call does not
        /// add every item a second time.
        /// </summary>
        private bool bGetLoadItems;             //  用于判断是否计算各分类负荷

        /// <summary>
        /// Lazily filled caches for the wall and density arrays below; once set, they are never
        /// recomputed.
        /// </summary>
        private double[] aryCoolingLoadofWall;
        private double[] aryCoolingLoadDensity;
        private double[] aryHumidityLoadDensity;
        private double[] aryIndoorCoolingLoadDensity;
        private double[] aryIndoorHumidityLoadDensity;

        /// <summary>
        /// Unlike the two accumulators below, this field is not assigned anywhere in the class, so
        /// readers of it fall back on their null checks.
        /// </summary>
        private HeatingResult m_stuDJCnLoad;        // 采暖负荷			
        private ConsumedHeatingResult m_stuDJHeatDetail;        // 采暖负荷				(冷负荷基本变量)
        private AirConditioningHeatingResult m_stuDJKtLoad;     // 空调负荷	
        #endregion

        #region  成员分类函数
        /// <summary>
        /// 屋面
        /// </summary>
        public RoomLoadResult ResultOfRoof
        { get { return m_dicResults[HcObjectType.LO_Roof]; } }

        /// <summary>
        /// 天窗
        /// </summary>
        public RoomLoadResult ResultOfSkyLight
        { get { return m_dicResults[HcObjectType.LO_SkyLight]; } }

        /// <summary>
        /// 外墙
        /// </summary>
        public RoomLoadResult ResultOfOutWall
        { get { return m_dicResults[HcObjectType.LO_OutWall]; } }

        /// <summary>
        /// 外窗
        /// </summary>
        public RoomLoadResult ResultOfOutWindow
        { get { return m_dicResults[HcObjectType.LO_OutWindow]; } }

        /// <summary>
        /// 内墙
        /// </summary>
        public RoomLoadResult ResultOfInWall
        { get { return m_dicResults[HcObjectType.LO_InWall]; } }

        /// <summary>
        /// 内窗
        /// </summary>
        public RoomLoadResult ResultOfInWindow
        { get { return m_dicResults[HcObjectType.LO_InWindow]; } }

        /// <summary>
        /// 不透明内墙
        /// </summary>
        public RoomLoadResult ResultOfStringboard
        { get { return m_dicResults[HcObjectType.LO_Stringboard]; } }

        /// <summary>
        /// 外门
        /// </summary>
        public RoomLoadResult ResultOfOutDoor
        { get { return m_dicResults[HcObjectType.LO_OutDoor]; } }

        /// <summary>
        /// 内门
        /// </summary>
        public RoomLoadResult ResultOfInDoor
        { get { return m_dicResults[HcObjectType.LO_InDoor]; } }

        /// <summary>
        /// 地面
        /// </summary>
        public RoomLoadResult ResultOfGround
        { get { return m_dicResults[HcObjectType.LO_Ground]; } }

        /// <summary>
        /// 上部结构
        /// </summary>
        public RoomLoadResult ResultOfAerialBoard
        { get { return m_dicResults[HcObjectType.LO_AerialBoard]; } }

        /// <summary>
        /// 天窗
        /// </summary>
        public RoomLoadResult ResultOfFlyWindow
        { get { return m_dicResults[HcObjectType.LO_FlyWindow]; } }

        /// <summary>
        /// 曲面墙
        /// </summary>
        public RoomLoadResult ResultOfArcWall
        { get { return m_dicResults[HcObjectType.LO_ArcWall]; } }

        /// <summary>
        /// 新风
        /// </summary>
        public RoomLoadResult ResultOfFreshAir
        { get { return m_dicResults[HcObjectType.LO_FreshAir]; } }

        /// <summary>
        /// 人
        /// </summary>
        public RoomLoadResult ResultOfPeople
        { get { return m_dicResults[HcObjectType.LO_Body]; } }

        /// <summary>
        /// 灯光
        /// </summary>
        public RoomLoadResult ResultOfLighting
        { get { return m_dicResults[HcObjectType.LO_Lighting]; } }

        /// <summary>
        /// 设备与照明
        /// </summary>
        public RoomLoadResult ResultOfEquipment
        { get { return m_dicResults[HcObjectType.LO_Equipment]; } }

        /// <summary>
        /// 餐厅食物
        /// </summary>
        public RoomLoadResult ResultOfFood
        { get { return m_dicResults[HcObjectType.LO_Food]; } }

        /// <summary>
        /// 化学反应
        /// </summary>
        public RoomLoadResult ResultOfChemistry
        { get { return m_dicResults[HcObjectType.LO_Chemistry]; } }

        /// <summary>
        /// 水池
        /// </summary>
        public RoomLoadResult ResultOfWater
        { get { return m_dicResults[HcObjectType.LO_Water]; } }

        /// <summary>
        /// 水流
        /// </summary>
        public RoomLoadResult ResultOfFlowWater
        { get { return m_dicResults[HcObjectType.LO_FlowWater]; } }

        /// <summary>
        /// 不凝物
        /// </summary>
        public RoomLoadResult ResultOfFilter
        { get { return m_dicResults[HcObjectType.LO_Filter]; } }

        /// <summary>
        /// 其他
        /// </summary>
        public RoomLoadResult ResultOfOther
        { get { return m_dicResults[HcObjectType.LO_Other]; } }
        #endregion

        #region 其他
        /// <summary>
        /// 围护结构
        /// </summary>
        public Result ResultOfExteriorSurfaces
        {
            get
            {
                // The cache is built on first read from bucket values that the constructor has
                // already filled, so later reads return the same object without re-summing.
                // Skylight, fly-window and arc-wall buckets are not part of this sum.
                if (m_ResultOfExteriorSurfaces == null)
                {
                    m_ResultOfExteriorSurfaces = new Result();
                    m_ResultOfExteriorSurfaces.Increase(ResultOfOutWall);
                    m_ResultOfExteriorSurfaces.Increase(ResultOfOutWindow);
                    m_ResultOfExteriorSurfaces.Increase(ResultOfOutDoor);
                    m_ResultOfExteriorSurfaces.Increase(ResultOfRoof);
                    m_ResultOfExteriorSurfaces.Increase(ResultOfAerialBoard);
                }
                return m_ResultOfExteriorSurfaces;
            }
        }

        /// <summary>
        /// 内部结构
        /// </summary>
        public Result ResultOfInteriorSurfaces
        {
            get
            {
                // Summed once and cached, like the envelope total. ResultOfStringboard and
                // ResultOfGround are counted here as interior parts.
                if (m_ResultOfInteriorSurfaces == null)
                {
                    m_ResultOfInteriorSurfaces = new Result();
                    m_ResultOfInteriorSurfaces.Increase(ResultOfInDoor);
                    m_ResultOfInteriorSurfaces.Increase(ResultOfInWindow);
                    m_ResultOfInteriorSurfaces.Increase(ResultOfInWall);
                    m_ResultOfInteriorSurfaces.Increase(ResultOfStringboard);
                    m_ResultOfInteriorSurfaces.Increase(ResultOfGround);
                }
                return m_ResultOfInteriorSurfaces;
            }
        }

        /// <summary>
        /// 构件排除
        /// </summary>
        public Result ResultOfSurfaces
        {
            get
            {
                // Reuses the two cached subtotals, so reading this first also builds and caches
                // both of them.
                if (m_ResultOfSurfaces == null)
                {
                    m_ResultOfSurfaces = new Result();
                    m_ResultOfSurfaces.Increase(ResultOfExteriorSurfaces);
                    m_ResultOfSurfaces.Increase(ResultOfInteriorSurfaces);
                }
                return m_ResultOfSurfaces;
            }
        }

        /// <summary>
        /// 新风处理负荷
        /// </summary>
        public Result ResultOfXFDealLoad
        {
            get
            {
                // Created empty in InitLoaItemResult and filled by AddToResult, so it is non-null
                // after construction.
                return m_ResultOfXFDealLoad;
            }
        }
        /// <summary>
        /// 室内负荷
        /// </summary>
        public Result ResultOfInDoorLoad
        {
            get
            {
                // 室内负荷 = 构件 + 人 + 照明 + 设备 + 过滤 + 食物 + 化学反应 + 水池蒸发 + 水流 + 其他 - 新风处理
                if (m_ResultOfInDoorLoad == null)
                {
                    // Hour by hour, if surfaces are 1000 W, people 300 W, lighting 200 W, all
                    // other buckets are 0 and fresh-air handling is 400 W, the indoor load is 1000
                    // + 300 + 200 - 400 = 1100 W. The fresh-air bucket itself is not added.
                    m_ResultOfInDoorLoad = new Result();
                    // 构件
                    m_ResultOfInDoorLoad.Increase(ResultOfSurfaces);
                    // 人
                    m_ResultOfInDoorLoad.Increase(ResultOfPeople);
                    // 灯光
                    m_ResultOfInDoorLoad.Increase(ResultOfLighting);
                    // 设备与照明
                    m_ResultOfInDoorLoad.Increase(ResultOfEquipment);
                    // 过滤
                    m_ResultOfInDoorLoad.Increase(ResultOfFilter);
                    // 食物
                    m_ResultOfInDoorLoad.Increase(ResultOfFood);
                    // 反应
                    m_ResultOfInDoorLoad.Increase(ResultOfChemistry);
                    // 水池
                    m_ResultOfInDoorLoad.Increase(ResultOfWater);
                    // 水流
                    m_ResultOfInDoorLoad.Increase(ResultOfFlowWater);
                    // 其他
                    m_ResultOfInDoorLoad.Increase(ResultOfOther);
                    // 新风处理
                    m_ResultOfInDoorLoad.Decrease(ResultOfXFDealLoad); 
                }
                return m_ResultOfInDoorLoad;
            }
        }

        /// <summary>
        /// 新风量
        /// </summary>
        public double CoolingFreshAir
        {
            // Total FreshAirG over the cooling fresh-air items found while walking the room's
            // loads.
            get { return this.m_dXFVolum; }
        }

        public double HeatingFreshAir
        {
            get { return this.m_dDJXFVolum; }
        }

        public Room Room
        {
            get { return this.m_room; }
        }

        #endregion


        #region 构造函数
        public RoomResult(Room room)
        {
            m_room = room;
            // 冷负荷结果---保存长度为24数组，单位 W
            m_arrZLFHAll = Result.Sum(room.ZsLfhQr, room.ZsLfhXr);

            // The separate latent and sensible arrays and the humidity array are kept alongside
            // their sum, which feeds the peak-hour index computed just after.
            m_arrZLFhQr = room.ZsLfhQr;
            m_arrZLFhXr = room.ZsLfhXr;
            m_arrZSFh = room.ZsSfh;

            m_dDJRFHXr = room.DjRfhXr;
            m_dDJRFHQr = room.DjRfhQr;
            m_dDJSFH = room.DjSfh;

            // 最大值
            m_nMaxTime = Result.GetMaxValueIndex(m_arrZLFHAll);
            // Order matters: the buckets and accumulators must exist before the walk, because
            // GetLoadItemResult returns early when m_dicResults is null and AddToResult writes
            // into the accumulators.
            InitLoaItemResult();
            //初始化 新风处理负荷和制冷量
            GetLoadItemResult();
        }
        #endregion

        /// <summary>
        /// 初始化分类结果
        /// </summary>
        /// <returns></returns>
        private bool InitLoaItemResult()
        {
            // One empty RoomLoadResult per enum value, including types the room may not contain,
            // so those buckets read as empty results instead of throwing.
            m_dicResults = new Dictionary<HcObjectType, RoomLoadResult>();
            foreach (HcObjectType type in Enum.GetValues(typeof(HcObjectType)))
            {
                m_dicResults.Add(type, new RoomLoadResult());
            }
            m_stuDJHeatDetail = new ConsumedHeatingResult();
            m_stuDJKtLoad = new AirConditioningHeatingResult();
            m_ResultOfXFDealLoad = new Result();
            return true;
        }
        private bool GetLoadItemResult()
        {
            // Returns true without doing anything either when the walk has already run or when the
            // buckets have not been created yet.
            if (bGetLoadItems || m_dicResults == null)
            {
                return true;
            }

            IDictionaryEnumerator myEnumerator = m_room.RoomLoadCollect.GetEnumerator();
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {
                // Each value in RoomLoadCollect is expected to be a RoomLoad; the value is passed
                // straight to AddToResult, which reads its LoadType.
                RoomLoad item = myEnumerator.Value as RoomLoad;
                AddToResult(item); 
            }
            bGetLoadItems = true;
            return true;
        }
        private void AddToResult(RoomLoad loadItem)
        {
            // A fresh-air item contributes its air volume here and is also added to the
            // LO_FreshAir bucket like any other item.
            if (HcObjectType.LO_FreshAir == loadItem.LoadType)
            {
                AppendToFreshAirResult(loadItem); 
            }
            //冷负荷结果
            RoomLoadResult itemResult = new RoomLoadResult(loadItem);
            // The item's result is added into the bucket for its own type, then appended to the
            // shared accumulators, which are passed by ref so the callee may replace them.
            m_dicResults[loadItem.LoadType].Increase(itemResult);
            itemResult.AppendToHeatLoad(ref m_stuDJHeatDetail);  // 采暖负荷					(冷负荷基本变量)
            itemResult.AppendToXFDealLoad(ref m_ResultOfXFDealLoad);
            // The air-conditioning accumulator only receives items when the room is flagged
            // IsKtRfh; otherwise it stays as created in InitLoaItemResult.
            if (m_room.IsKtRfh)
            {
                itemResult.AppendToKTLoad(ref m_stuDJKtLoad);    // 空调负荷	
            }
            
            // Child entries are walked depth-first through the same method, so each child lands in
            // the bucket for its own LoadType rather than its parent's. Values that are not
            // ChildWhJg are skipped.
            if (loadItem.ChildCollect != null)
            {
                IDictionaryEnumerator childEnumerator = loadItem.ChildCollect.GetEnumerator();
                childEnumerator.Reset();
                while (childEnumerator.MoveNext())
                {
                    ChildWhJg childItem = childEnumerator.Value as ChildWhJg;
                    if (childItem != null)
                    {
                        AddToResult(childItem);
                    }
                }
            }
        }
        private bool AppendToFreshAirResult(RoomLoad loadItem)
        {
            // Non-cooling items count toward the heating fresh-air volume.
            if (loadItem.IsCooling)
            {
                this.m_dXFVolum += loadItem.FreshAirG;
            }
            else
            {
                this.m_dDJXFVolum += loadItem.FreshAirG;
            }
            return true; 
        }
        #region 冷负荷
        /// <summary>
        /// 图表----四个叠加进行显示
        /// </summary>
        //1. 围护结构冷负荷,长度　24数组
        public double[] CoolingLoadofExteriorSurfaces
        {
            // Reading any of these arrays triggers the lazy summing of the matching grouped
            // result.
            get { return ResultOfExteriorSurfaces == null ? new double[24] : ResultOfExteriorSurfaces.CoolingLoad; }
        }

        //2. 内围护冷负荷              单位 W  长度　24数组
        public double[] CoolingLoadofInteriorSurfaces
        { get { return ResultOfInteriorSurfaces == null ? new double[24] : ResultOfInteriorSurfaces.CoolingLoad; } }

        //3. 构件冷负荷                长度　24数组
        public double[] CoolingLoadofSurfaces
        { get { return ResultOfSurfaces == null ? new double[24] : ResultOfSurfaces.CoolingLoad; } }

        // 室内冷负荷       24小时
        public double[] IndoorCoolingLoad
        { get { return ResultOfInDoorLoad == null ? new double[24] : ResultOfInDoorLoad.CoolingLoad; } }
        public double[] IndoorCoolingSensibleLoad
        {
            // GetLoadItemResult has already run during construction, so here it returns at once
            // and the value comes from the cached indoor total.
            get { GetLoadItemResult(); return ResultOfInDoorLoad.CoolingSensibleLoad; }
        }
        public double[] IndoorCoolingLatentLoad
        {
            get { return ResultOfInDoorLoad.CoolingLatentLoad; }
        }
        //室内湿负荷
        public double[] IndoorCoolingHumidityLoad
        {
            get { return ResultOfInDoorLoad == null ? new double[24] : ResultOfInDoorLoad.CoolingHumidityLoad; } 
        }

        //新风冷负荷      长度　24数组
        public double[] CoolingVentilationLoad
        { 
            get { return ResultOfFreshAir == null ? new double[24] : ResultOfFreshAir.CoolingLoad; }
        }
        public double[] CoolingVentilationSensibleLoad
        {
            get { return ResultOfFreshAir == null ? new double[24] : ResultOfFreshAir.CoolingSensibleLoad; }
        }
        public double[] CoolingVentilationLatentLoad
        {
            get { return ResultOfFreshAir == null ? new double[24] : ResultOfFreshAir.CoolingLatentLoad; }
        }
        public double[] CoolingVentilationHumidityLoad
        {
            // Reads the LO_FreshAir bucket, which always exists after construction.
            get { return ResultOfFreshAir.CoolingHumidityLoad; }
        }
      
        //新风满足室内负荷  长度　24数组           取小
        public double[] CoolingLoadofSpacebyVentilation
        {
            // Hourly cooling that the fresh-air handling covers; this is the amount subtracted
            // from the indoor total.
            get { return ResultOfXFDealLoad == null ? new double[24] : ResultOfXFDealLoad.CoolingLoad ; }
          
        }

        //新风满足室内负荷  长度　24数组           取小
        public double[] CoolingSensibleLoadofSpacebyVentilation
        { 
            get { return ResultOfXFDealLoad == null ? new double[24] : ResultOfXFDealLoad.CoolingSensibleLoad; } 
        }
        public double[] CoolingLatentLoadofSpacebyVentilation
        {
            get { return ResultOfXFDealLoad == null ? new double[24] : ResultOfXFDealLoad.CoolingLatentLoad; }
        }
        public double[] CoolingHumidityLoadofSpacebyVentilation
        {
            get { return ResultOfXFDealLoad == null ? new double[24] : ResultOfXFDealLoad.CoolingHumidityLoad; } 
        }


        //墙体冷量
        public double[] CoolingLoadofWall
        {
            // Only the outer and inner wall buckets are summed, and the result is cached on first
            // read.
            get { return aryCoolingLoadofWall == null ? aryCoolingLoadofWall = Result.Sum(ResultOfOutWall.CoolingLoad, ResultOfInWall.CoolingLoad) : aryCoolingLoadofWall; }
        }
        //结果的快速访问
        //3.房间冷负荷最大值
        public int PeakCoolingLoadHour
        {
            // Returns the base class's MaxValueTime; the constructor computes m_nMaxTime from the
            // combined hourly cooling array.
            get { return MaxValueTime; }
        }
        //4.室内冷负荷最大值
        public int PeakIndoorCoolingLoadHour
        {
            // Recomputed on each read from the cached indoor cooling array rather than being
            // stored.
            get { return Result.GetMaxValueIndex(ResultOfInDoorLoad.CoolingLoad); }
        }
        //5.房间冷负荷密度 使用面积
        public double[] CoolingLoadDensity
        {
            //  除以房间面积为　面冷负荷　
            get { return aryCoolingLoadDensity == null ? aryCoolingLoadDensity = Result.Devide(CoolingLoad, m_room.RoomArea) : aryCoolingLoadDensity; }
        }
        //6.房间湿负荷密度
        public double[] HumidityLoadDensity
        {
            // Both the room's humidity array and the area go to Result.Devide, and the result is
            // cached after the first read.
            get { return aryHumidityLoadDensity == null ? aryHumidityLoadDensity = Result.Devide(CoolingHumidityLoad, m_room.RoomArea) : aryHumidityLoadDensity; }
        }
        //7.室内冷负荷密度
        public double[] IndoorCoolingLoadDensity
        {
            // Uses the indoor total, which already has fresh-air handling taken out, rather than
            // the room-level CoolingLoad.
            get { return aryIndoorCoolingLoadDensity == null ? aryIndoorCoolingLoadDensity = Result.Devide(ResultOfInDoorLoad.CoolingLoad, m_room.RoomArea) : aryIndoorCoolingLoadDensity; }
        }
        //8.室内湿负荷密度
        public double[] IndoorHumidityLoadDensity
        {
            get { return aryIndoorHumidityLoadDensity == null ? aryIndoorHumidityLoadDensity = Result.Devide(ResultOfInDoorLoad.CoolingHumidityLoad, m_room.RoomArea) : aryIndoorHumidityLoadDensity; }
        }
                
        #endregion
        #region 动感图形页面变量

        // 此处为动感图显界面添加查询变量
        //房间之间参数
        /// <summary>
        /// 设计冷季室内空气 干球温度 （℃）
        /// </summary>
        public double DesignCoolT
        {
            // Read live from the room's parameters each time, so edits to RoomParam show up here.
            get { return Room.RoomParam.XjSnSjWd; }
        }

        /// <summary>
        /// 相对湿度 （%）
        /// </summary>
        public double CoolingRelativeHumidity
        {
            get { return Room.RoomParam.XjSnSjXdSd; }
        }
        #endregion
        /// <summary>
        /// 热负荷表计算结果
        /// </summary>
        public HeatingResult HeatingResult
        {
            get { return m_stuDJCnLoad; }
        }

        public AirConditioningHeatingResult AirConditioningHeatingResult
        {
            get { return m_stuDJKtLoad; }
        }

        #region DHA01 --need
        public double HeatingAirConditioningLoad
        {
            get
            {
                // Returns 0 unless the room is flagged IsKtRfh, which matches AddToResult only
                // appending to this accumulator for such rooms.
                if (m_room.IsKtRfh && m_stuDJKtLoad != null)
                {
                    return m_stuDJKtLoad.HeatingLoad;
                }
                return 0;
            }
        }
        public double HeatingAirConditioningSensibleLoad
        {
            get
            {
                if (m_room.IsKtRfh && m_stuDJKtLoad != null)
                {
                    return m_stuDJKtLoad.HeatingSensibleLoad;
                }
                return 0;
            }
        }
        public double HeatingAirConditioningLatentLoad
        {
            get
            {
                if (m_room.IsKtRfh && m_stuDJKtLoad != null)
                {
                    return m_stuDJKtLoad.HeatingLatentLoad;
                }
                return 0;
            }
        }
        public double HeatingAirConditioningHumidityLoad
        {
            get
            {
                if (m_room.IsKtRfh && m_stuDJKtLoad != null)
                {
                    return m_stuDJKtLoad.HeatingHumidityLoad;
                }
                return 0;
            }
        }
        public double IndoorHeatingLoad
        {
            get
            {
                // The indoor heating values are gated on IsKtRfh in the same way, even though the
                // indoor total itself is built for every room.
                if (m_room.IsKtRfh && ResultOfInDoorLoad != null)
                {
                    return ResultOfInDoorLoad.HeatingLoad;
                }
                return 0;
            }
        }
        public double IndoorHeatingSensibleLoad
        {
            get
            {
                if (m_room.IsKtRfh && ResultOfInDoorLoad != null)
                {
                    return ResultOfInDoorLoad.HeatingSensibleLoad;
                }
                return 0;
            }
        }
        public double IndoorHeatingLatentLoad
        {
            get
            {
                if (m_room.IsKtRfh && ResultOfInDoorLoad != null)
                {
                    return ResultOfInDoorLoad.HeatingLatentLoad;
                }
                return 0;
            }
        }
        public double IndoorHeatingHumidityLoad
        {
            get
            {
                if (m_room.IsKtRfh && ResultOfInDoorLoad != null)
                {
                    return ResultOfInDoorLoad.HeatingHumidityLoad;
                }
                return 0;
            }
        }
        public double HeatingVentilationLoad
        {
            get
            {
                // The fresh-air bucket exists after construction, so this returns that bucket's
                // heating value, which is 0 when no fresh-air items were added.
                if (ResultOfFreshAir != null)
                {
                    return ResultOfFreshAir.HeatingLoad;
                }
                return 0;
            }
        }
        public double HeatingVentilationSensibleLoad
        {
            get
            {
                if (ResultOfFreshAir != null)
                {
                    return ResultOfFreshAir.HeatingSensibleLoad;
                }
                return 0;
            }
        }
        public double HeatingVentilationLatentLoad
        {
            get
            {
                if (ResultOfFreshAir != null)
                {
                    return ResultOfFreshAir.HeatingLatentLoad;
                }
                return 0;
            }
        }
        public double HeatingVentilationHumidityLoad
        {
            get
            {
                if (ResultOfFreshAir != null)
                {
                    return ResultOfFreshAir.HeatingHumidityLoad;
                }
                return 0;
            }
        }
        //以下为热负荷结果接口
        // 热负荷
        public double HeatingTotalLoadDensity// 密度
        {
            // Plain double division: 3000 W over 25 m² gives 120 W/m², and a zero RoomArea yields
            // Infinity or NaN rather than an exception.
            get { return HeatingLoad / m_room.RoomArea; }
        }
        //湿负荷
        public double HeatingHumidityLoadDensity// 密度
        {
            get { return HeatingHumidityLoad / m_room.RoomArea; }
        }

        /// <summary>
        /// 热加湿潜热
        /// </summary>
        public double HeatingHumidityDealLatentLoad
        {
            get
            {
                // Heating parts of the fresh-air-handling accumulator, with 0 only if that
                // accumulator is missing.
                if (ResultOfXFDealLoad != null)
                {
                    return ResultOfXFDealLoad.HeatingLatentLoad;
                }
                return 0;
            }
        }
        /// <summary>
        /// 热加湿显热
        /// </summary>
        public double HeatingHumidityDealSensibleLoad
        {
            get
            {
                if (ResultOfXFDealLoad != null)
                {
                    return ResultOfXFDealLoad.HeatingSensibleLoad;
                }
                return 0;
            }
        }
        public double HeatingHumidityDealHumidityLoad
        {
            get
            {
                if (ResultOfXFDealLoad != null)
                {
                    return ResultOfXFDealLoad.HeatingHumidityLoad;
                }
                return 0;
            }
        }
        public double IndoorHeatingAirConditioningLoadDentisy
        {
            // Unlike HeatingAirConditioningLoad this is not gated on IsKtRfh, so for other rooms
            // it divides the value held by the untouched accumulator created in InitLoaItemResult.
            get { return this.AirConditioningHeatingResult.HeatingLoad / m_room.RoomArea; }
        }
        /// <summary>
        /// 空调热负荷
        /// </summary>
        public double HeatingAirConditioningLoadDensity
        {
            get { return this.AirConditioningHeatingResult.HeatingLoad / m_room.RoomArea; }
        }

        public double DesignHeatT
        {
            get { return this.Room.RoomParam.DjSnSjWd; }
        }
        public double HeatingRelativeHumidity
        {
            get { return this.Room.RoomParam.DjSNSjXdSd; }
        }

        public double BasicHeatingLoadofSurfaces
        {
            // These heating-detail values come from m_stuDJHeatDetail, which AddToResult appends
            // to for every item regardless of IsKtRfh.
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.BaseHeatLoad;}
        }
        public double AdditionalHeatingLoadofSurfaces
        {
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.AdditionHeatLoad; }
        }
        /// <summary>
        /// 缝隙冷风渗入耗热量
        /// </summary>
        public double GapInfiltrationHeatingLoad
        {
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.GapFilterAirLoad; }
        }
        /// <summary>
        /// 外门冷风侵入耗热量
        /// </summary>
        public double AirInfiltrationHeatingLoad
        {
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.AirFilterLoad; }
        }
        /// <summary>
        /// 房间之内的外门冷风侵入耗热量
        /// </summary>
        public double HeatingLoadbyOpeningtheoutdoor
        {
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.DoorOpenHeatLoad; }
        }
        /// <summary>
        /// 相邻房间温度差传热量
        /// </summary>
        public double HeatingRadiatorTransferLoad
        {
            get { return (m_stuDJHeatDetail == null) ? 0 : m_stuDJHeatDetail.InterRoomHeatLoad; }
        }
        /// <summary>
        /// 采暖散热器负荷
        /// </summary>
        public double HeatingRadiatorLoad
        {
            // Returns 0 whenever m_stuDJCnLoad is null.
            get { return (m_stuDJCnLoad == null) ? 0 : m_stuDJCnLoad.HeatingLoad; }
        }
        /// <summary>
        ///采暖散热器总热负荷
        /// </summary>
        public double HeatingRadiatorbutTransferLoad
        {
            get { return (m_stuDJCnLoad == null) ? 0 : m_stuDJCnLoad.HeatingLoadButTransfer; }
        }
        /// <summary>
        /// 采暖
        /// </summary>
        public double HeatingRadiatorLoadDensity
        {
            // Divides the radiator load, including that 0 fallback, by RoomArea.
            get { return HeatingRadiatorLoad / m_room.RoomArea; }
        }
        /// <summary>
        /// 采暖
        /// </summary>
        public double HeatingRadiatorbutTransferLoadDensity
        {
            get { return HeatingRadiatorbutTransferLoad / m_room.RoomArea; }
        }
        #endregion
       
    }
}
