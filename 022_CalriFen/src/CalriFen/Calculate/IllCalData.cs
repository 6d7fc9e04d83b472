using System.Collections.Generic;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB;

namespace CalriFen.Calculate
{
    #region 照度计算界面数据结构

    /// <summary>内部使用 的整体数据结构</summary>
    public class IllCalData
    {
        /// <summary>
        /// One entry per room; the active row below is a separate object, so edits to it reach this
        /// list only when copied back with Set.
        /// </summary>
        public List<DGVRowData> arDGVData;//存放单个房间数据  用于多个房间data之间的数据保存
        public DGVRowData activeDGVRowData; //用于计算的活动数据

        /// <summary>
        /// Starts with an empty row list and a fresh active row, so activeDGVRowData is never null
        /// after construction.
        /// </summary>
        public IllCalData()
        {
            arDGVData = new List<DGVRowData>();
            activeDGVRowData = new DGVRowData();
        }
    }
    /// <summary>照度计算界面  房间级数据结构</summary>
    public class DGVRowData
    {
        //主要数据
        public int nIndex;//房间序号,自动计算方面查询数据和赋值计算结果
        public int nFJBH; // 房间编号
        public string sFJMC; // 房间名称
        public string sFJLX; // 房间面积方式  默认0--矩形  1--多边形  2--文本描述

        public double dFJMJ; //房间面积，默认0，计算方式 L*W
        public double dFJGD; //房间高度，默认3.0m
        public double dGZMGD;//工作面高度，工业默认0.75m，民用0
        public double dAZGD;//灯具安装高度 ,由系统获得---顶-工作面-吊杆  鼠标移动动态更新

        public FSXSData dDPFSXS; //顶棚反射系数 ，计算方法影响数据来源，直接影响计算结果
        public FSXSData dSBFSXS; //墙上半反射系数
        public FSXSData dXBFSXS; //墙下半反射系数
        public FSXSData dDMFSXS; //地面反射系数

        public double dCMJ;// 窗面积，默认0，计算方式 L*W
        public double dCFSXS;//窗子反射系数，默认20%-无用

        public double dPJZD; //估算光源平均照度，计算所得，调整数据，保持 b值和计算照度和设计
        public double dYQGLMD;//功率密度，计算所得，已知标准值后，赋值照度标准值，计算所需功率密度标并与照度拥过的标准功率密度比较
        
        public DJCSData djcsData; //灯具参数
        public GYCSData gycsData;//光源参数
        public LayoutData layoutData;//布灯方式
        
        public CalResultData calResultData;//  计算结果数据
        
        //选择目标
        public string sJZWLX;//目标建筑物类型
        public string sCSLX;//目标场所类型
        
        //周长
        public double dPerimeter;//房间周长
        public double dWallPerimeter;//围护结构周长
        public List<XYZ> arPtRoom;//房间边界
        public Autodesk.Revit.DB.Mechanical.Space room;

        /// <summary>
        /// Every reference-type member is created here except room, which stays null until a Revit
        /// space is assigned. This lets Set and the calculation use nested objects without null
        /// checks.
        /// </summary>
        public DGVRowData()
        {
            nIndex = 0;//序号
            nFJBH = 1; // 房间编号
            sFJMC = "默认房间"; // 房间名称
            // Stored as display text, while the comment above lists numeric codes; comparisons
            // elsewhere must use the same text.
            sFJLX = "矩形"; // 房间面积方式  默认0--矩形  1--多边形  2--文本描述
            
            dFJMJ = 0;//房间面积，默认0，计算方式 L*W
            dFJGD = 3.0;//房间高度，默认3.0m
            dGZMGD = 0.75;//工作面高度，工业默认0.75m，民用0
            dAZGD = 3.0;//灯具安装高度 ,由系统获得---顶-工作面-吊杆  鼠标移动动态更新

            dDPFSXS = new FSXSData(); //顶棚反射系数 ，计算方法影响数据来源，直接影响计算结果
            dSBFSXS = new FSXSData(); //墙上半反射系数
            dXBFSXS = new FSXSData(); //墙下半反射系数
            dDMFSXS = new FSXSData(); //地面反射系数

            dCMJ = 0;//窗面积，默认0，计算方式 L*W
            dCFSXS = 20;//窗子反射系数，默认20%-无用

            // These defaults, 300 for illuminance and 11 for power density, apply until a
            // calculation or a standards lookup replaces them.
            dPJZD = 300; //估算光源平均照度，计算所得，调整数据，保持 b值和计算照度和设计
            dYQGLMD = 11; //功率密度，计算所得，已知标准值后，赋值照度标准值，计算所需功率密度标并与照度拥过的标准功率密度比较

            djcsData = new DJCSData(); //灯具参数
            gycsData = new GYCSData(); //光源参数
            layoutData = new LayoutData(); //布灯方式数据

            calResultData = new CalResultData(); //  计算结果数据

            //选择目标
            sJZWLX = "";
            sCSLX = "";

            //周长
            dPerimeter = 0;//房间周长
            dWallPerimeter = 0;//围护结构周长

            arPtRoom = new List<XYZ>();//房间边界
            room = null;
        }
        /// <summary>
        /// Copies another row into this one while keeping this instance's own nested objects:
        /// reflectances, luminaire, lamp, layout and result data are copied field by field through
        /// their Set methods, so later edits to the source do not reach them. nIndex is not copied,
        /// so the target keeps its own position.
        /// </summary>
        public void Set(DGVRowData data)
        {
            nFJBH = data.nFJBH;//房间编号
            sFJMC = data.sFJMC; // 房间名称
            sFJLX = data.sFJLX; // 房间面积方式  默认0--矩形  1--多边形  2--文本描述

            dFJMJ = data.dFJMJ;//房间面积，默认0，计算方式 L*W
            dFJGD = data.dFJGD;//房间高度，默认3.0m
            dGZMGD = data.dGZMGD;//工作面高度，工业默认0.75m，民用0
            dAZGD = data.dAZGD;//灯具安装高度 ,由系统获得---顶-工作面-吊杆  鼠标移动动态更新

            // Calls Set on this row's existing objects, which the constructor always creates; the
            // source row's nested objects must also be non-null, or a NullReferenceException
            // follows.
            dDPFSXS.Set(data.dDPFSXS); //顶棚反射系数 ，计算方法影响数据来源，直接影响计算结果
            dSBFSXS.Set(data.dSBFSXS); //墙上半反射系数
            dXBFSXS.Set(data.dXBFSXS); //墙下半反射系数
            dDMFSXS.Set(data.dDMFSXS); //地面反射系数

            dCMJ = data.dCMJ;//窗面积，默认0，计算方式 L*W
            dCFSXS = data.dCFSXS;//窗子反射系数，默认20%-无用

            dPJZD = data.dPJZD; //估算光源平均照度，计算所得，调整数据，保持 b值和计算照度和设计
            dYQGLMD = data.dYQGLMD; //功率密度，计算所得，已知标准值后，赋值照度标准值，计算所需功率密度标并与照度拥过的标准功率密度比较

            djcsData.Set(data.djcsData); //灯具参数
            gycsData.Set(data.gycsData); //光源参数
            layoutData.Set(data.layoutData); //布灯方式数据

            calResultData.Set(data.calResultData); //  计算结果数据

            //选择目标
            sJZWLX = data.sJZWLX;
            sCSLX = data.sCSLX;

            //周长
            dPerimeter = data.dPerimeter; //房间周长
            dWallPerimeter = data.dWallPerimeter; //围护结构周长

            // The boundary point list and the Revit space are shared by reference rather than
            // copied, so both rows see the same list and the same Space afterwards.
            arPtRoom = data.arPtRoom; //房间边界
            room = data.room;
        }
    }

    /// <summary>灯具参数</summary>
    public class DJCSData
    {
        public double dDJWHXS;//灯间维护系数
        public string sDJLX;//灯具类型
        public string sDJMC;//灯具名称
        public string sDJXH;//灯具型号
        public double dDJXL; //灯具效率（灯具效率=灯具光通量/灯具内光源总的光通量的和）
        public double dLYXS; //利用系数
        public double dAA;//灯具布置方式系数a
        public double dBB;//灯具布置方式系数b
        public int nZLQNum;//灯具支路数
        public double dZLQGL;//灯具支路功率（一个支路几支灯）

        public DJCSData()
        {
            dDJWHXS = 0;
            sDJLX = "";
            sDJMC = "";
            sDJXH = "";
            dDJXL = 0;
            dLYXS = 0;
            dAA = 0;
            dBB = 0;
            nZLQNum = 0;
            dZLQGL = 0;
        }
        public void Set(DJCSData data)
        {
            dDJWHXS = data.dDJWHXS;
            sDJLX = data.sDJLX;
            sDJMC = data.sDJMC;
            sDJXH = data.sDJXH;
            dDJXL = data.dDJXL;
            dLYXS = data.dLYXS;
            dAA = data.dAA;
            dBB = data.dBB;
            nZLQNum = data.nZLQNum;
            dZLQGL = data.dZLQGL;
        }
    }
    /// <summary>光源参数</summary>
    public class GYCSData
    {

        public string sSCCJ;//灯具（光源）生产厂家
        public string sGYLX;//光源类型
        public string sGYXH;//光源型号
        public string sGYMC;//光源名称
        public int nGYSL;//光源数量
        public double dGL;//功率
        public double dTGL;//统功率=功率*镇流器功率

        public GYCSData()
        {
            sSCCJ = ""; //灯具（光源）生产厂家
            sGYLX = ""; //光源类型
            sGYXH = ""; //光源型号
            sGYMC = ""; //光源名称
            // Defaults to one lamp per luminaire rather than zero, so a new record never starts
            // with a lamp count of zero.
            nGYSL = 1; //光源数量
            dGL = 0; //功率
            dTGL = 0; //统功率=功率*镇流器功率
        }
        public void Set(GYCSData data)
        {
            sSCCJ = data.sSCCJ; //灯具（光源）生产厂家
            sGYLX = data.sGYLX; //光源类型
            sGYXH = data.sGYXH; //光源型号
            sGYMC = data.sGYMC; //光源名称
            nGYSL = data.nGYSL; //光源数量
            dGL = data.dGL; //功率
            dTGL = data.dTGL; //统功率=功率*镇流器功率
        }
    }
    /// <summary>布灯方式</summary>
    public class LayoutData
    {
        public int nDJNum;//灯具数量
        public int nRowNum;//行数
        public int nColNum;//列数
        public int nVector;//矢量（m) 表示几何中心到房间中心线矢量

        public double dBJB;//灯距比

        public LayoutData()
        {
            nDJNum = 0;//灯具数量
            nRowNum = 0;//行数
            nColNum = 0;//列数
            nVector = 0;//矢量（m) 表示几何中心到房间中心线矢量

            // The float literal 0.5f is exactly representable, so the stored double is exactly
            // 0.5.
            dBJB = 0.5f;//灯距比

        }
        public void Set(LayoutData data)
        {
            nDJNum = data.nDJNum;//灯具数量
            nRowNum = data.nRowNum;//行数
            nColNum = data.nColNum;//列数
            nVector = data.nVector;//矢量（m) 表示几何中心到房间中心线矢量

            dBJB = data.dBJB;//灯距比
        }
    }

    /// <summary>计算结果 </summary>
    public class CalResultData
    {
        public double dZDZ;//最低值
        public double dGLMD;//功率密度拟选灯具功率密度
        public double dHSGLMD;//照度校正下的功率密度
        /// <summary>
        /// Holds its own copy of the a and b coefficients, separate from the fields of the same
        /// names in DJCSData; Set on either class does not update the other.
        /// </summary>
        public double dAA;//灯具布置方式系数a
        public double dBB;//灯具布置方式系数b

        public string sGLMDJH; //计算目的-功率密度和；照度；布置
        public string sZDJYDJH; //灯具计算对应的计算过程

        public CalResultData()
        {
            dZDZ = 0;//最低值
            dGLMD = 0;//功率密度拟选灯具功率密度
            dHSGLMD = 0;//照度校正下的功率密度
            dAA = 0;//灯具布置方式系数a
            dBB = 0;//灯具布置方式系数b

            sGLMDJH = "";
            sZDJYDJH = "";
        }

        public void Set(CalResultData data)
        {
            dZDZ = data.dZDZ;//最低值
            dGLMD = data.dGLMD;//功率密度拟选灯具功率密度
            dHSGLMD = data.dHSGLMD; //照度校正下的功率密度
            dAA = data.dAA;//灯具布置方式系数a
            dBB = data.dBB;//灯具布置方式系数b

            sGLMDJH = data.sGLMDJH;
            sZDJYDJH = data.sZDJYDJH;
        }
    }
    /// <summary>反射系数</summary>
    public class FSXSData
    {
        public string sDescribe;
        public double dValue;

        public FSXSData()
        {
            sDescribe = "";
            dValue = 0;
        }
        /// <summary>
        /// Returns the description so list and grid controls show the reflectance text instead of
        /// the numeric value.
        /// </summary>
        public override string ToString()
        {
            return sDescribe;
        }
        /// <summary>
        /// Copies only the two values, so two rows never share a reflectance object through this
        /// method.
        /// </summary>
        public void Set(FSXSData data)
        {
            sDescribe = data.sDescribe;
            dValue = data.dValue;
        }
    }

    /// <summary>存储数据--照度计算部分</summary>
    public class SelIllAndPowerData
    {
        public string sTrade;
        public string sJZWLX; // 建筑物类型
        public string sCSLX; // 场所类型
        /// <summary>
        /// Kept as text rather than a number, unlike the working-plane height in DGVRowData.
        /// </summary>
        public string sCKGD;//参考高度 工业默认0.75m，民用0

        public double dMBZ; // 照度标准值
        public double dXXZ; // 照度下限值
        public double dXG; // 所需功率密度事实值（查表得到）
        public double dXSZS; //所需功率密度事实值 对应的照度实际值（插值计算得到）

        public double dZDBZ; //功率密度限制值
        /// <summary>
        /// Strings start empty and numbers start at zero, so a record that has not been looked up
        /// reads as zero illuminance and zero power density.
        /// </summary>
        public SelIllAndPowerData()
        {
            sTrade = "";
            sJZWLX = ""; // 建筑物 类型
            sCSLX = ""; // 场所类型
            sCKGD = "";

            dMBZ = 0; // 照度目标值
            dXXZ = 0; // 照度下限值
            dXG = 0; // 所需功率密度事实值（查表得到）
            dXSZS = 0; //所需功率密度事实值 对应的照 度（插值计算得到）

            dZDBZ = 0; //功率密度限制值
        }
        public void Set(SelIllAndPowerData data)
        {
            sTrade = data.sTrade;
            sJZWLX = data.sJZWLX; // 建筑物类型
            sCSLX = data.sCSLX; // 场所类型(房间类型)
            sCKGD = data.sCKGD;

            dMBZ = data.dMBZ; // 照度标准值
            dXXZ = data.dXXZ; // 照度下限值
            dXG = data.dXG; // 所需功率密度事实值（查表得到）
            dXSZS = data.dXSZS; //所需功率密度事实值 对应的照度实际值（插值计算得到）

            dZDBZ = data.dZDBZ; //功率密度限制值
        }
    }
    
    #endregion


}
