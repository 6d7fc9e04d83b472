/*
 * Holds the data for one node of a power distribution system, either a panel or a circuit loop, as
 * a set of plain get/set properties with no logic. The Revit element, its GUID and the parent's
 * GUID place the node in the tree. The remaining fields carry the load figures and the wire, pipe
 * and switch choices, whose types match the arguments of the CStandardManual lookups, such as the
 * ushort wire count.
 */
namespace CalriFen.PowerSystem
{
    public class CSystemDataBlock
    {
        /// <summary>
        /// The picked element is kept as a reference; the class never reads it, and the GUID string
        /// below is stored separately rather than taken from it.
        /// </summary>
        private Autodesk.Revit.DB.Element m_object;          //获取到的电源点
        /// <summary>
        /// Plain int; the class does not tie it to the nested DataType enum, so any value can be
        /// stored.
        /// </summary>
        private int m_nDataType;
        //负荷信息结构体
        private string m_strGUID;                             //电源点GUID
        private string m_strNum;                              //编号
        private string m_strLoadType;                         //负荷类型
        private string m_strPhase;                             //回路数
        private double m_dPe;                                  //设备功率
        private double m_dUr;                                  //额定电压
        private double m_dKx;                                  //需要系数
        private double m_dCos;                                 //功率因数
        /// <summary>
        /// Stored as given; nothing here computes it from the power, voltage, demand factor or
        /// power factor fields.
        /// </summary>
        private double m_dIc;                                  //计算电流
        //导线选择
        private string m_strWireType;                          //导线型号
        /// <summary>
        /// ushort, matching the nNum argument of GetWireSAndA and GetPipeDia, which reject 0.
        /// </summary>
        private ushort m_nWireNum;                             //导线数量
        //敷设方式
        private string m_strLaying;                            //导线敷设方式
        //导线规格
        private double m_dWireS;                               //导线截面S
        //套管类型型号
        private string m_strPipeType;                          //套管类型
        //套管直径
        private double m_dPipeDia;                             //套管管径
        //开关配置
        private string m_strSwitchName;                        //开关名称
        private string m_strSwitchType;                        //开关类型
        /// <summary>
        /// Held as text, while GetSwitchSpec reports a rating as a double, so a caller has to
        /// convert between them.
        /// </summary>
        private string m_strSwitchSpec;                        //开关型号

        //关联父面板
        private string m_strParentGUID;                        //父面板GUID

        #region 属性

        public Autodesk.Revit.DB.Element M_object
        {
            get { return m_object; }
            set { m_object = value; }
        }

        public int NDataType
        {
            get { return m_nDataType; }
            set { m_nDataType = value; }
        }

        public string StrGUID
        {
            get { return m_strGUID; }
            set { m_strGUID = value; }
        }

        public string StrNum
        {
            get { return m_strNum; }
            set { m_strNum = value; }
        }

        public string StrLoadType
        {
            get { return m_strLoadType; }
            set { m_strLoadType = value; }
        }

        public string StrPhase
        {
            get { return m_strPhase; }
            set { m_strPhase = value; }
        }

        public double DPe
        {
            get { return m_dPe; }
            set { m_dPe = value; }
        }

        public double DUr
        {
            get { return m_dUr; }
            set { m_dUr = value; }
        }

        public double DKx
        {
            get { return m_dKx; }
            set { m_dKx = value; }
        }

        public double DCos
        {
            get { return m_dCos; }
            set { m_dCos = value; }
        }

        public double DIc
        {
            get { return m_dIc; }
            set { m_dIc = value; }
        }

        public string StrWireType
        {
            get { return m_strWireType; }
            set { m_strWireType = value; }
        }

        public ushort NWireNum
        {
            get { return m_nWireNum; }
            set { m_nWireNum = value; }
        }

        public string StrLaying
        {
            get { return m_strLaying; }
            set { m_strLaying = value; }
        }

        public double DWireS
        {
            get { return m_dWireS; }
            set { m_dWireS = value; }
        }

        public string StrPipeType
        {
            get { return m_strPipeType; }
            set { m_strPipeType = value; }
        }

        public double DPipeDia
        {
            get { return m_dPipeDia; }
            set { m_dPipeDia = value; }
        }

        public string StrSwitchName
        {
            get { return m_strSwitchName; }
            set { m_strSwitchName = value; }
        }

        public string StrSwitchType
        {
            get { return m_strSwitchType; }
            set { m_strSwitchType = value; }
        }

        public string StrSwitchSpec
        {
            get { return m_strSwitchSpec; }
            set { m_strSwitchSpec = value; }
        }

        public string StrParentGUID
        {
            get { return m_strParentGUID; }
            set { m_strParentGUID = value; }
        }
        #endregion

        //构造函数
        public CSystemDataBlock()
        {
        }

        //数据类型
        public enum DataType
        {
            /// <summary>
            /// The members are unnumbered, so eDataElecPanel is 0 and eDataSystemLoop is 1.
            /// </summary>
            eDataElecPanel,
            eDataSystemLoop,
        }

    }
}
