/*
 * Holds wire settings shown in a property grid. Every property sits in the 参数 category with a
 * display name, and WireType, LineType and LayMode get combo-box converters. The numeric getters
 * replace out-of-range stored values with defaults, while the setters store anything. As a result,
 * a field can hold a value that its getter never returns.
 */
using WelviVio.LIB.HYPropertyGrid;

namespace WelviVio.Revit.MEP.Modeling
{
    /// <summary>
    /// 导线参数扩展类
    /// </summary>
    public class WireParameters
    {
        /// <summary>
        /// 公共属性
        /// </summary>
        protected const string categoryName = "参数";

        /// <summary>
        /// Has no default: WireType stays null until it is set, and the getter has no fallback.
        /// </summary>
        private string wireType;
        /// <summary>
        /// 导线类型
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ComboBoxItemWireType))]
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.DisplayName("导线类型")]
        public string WireType
        {
            get { return wireType; }
            set { wireType = value; }
        }

        private string lineType;
        /// <summary>
        /// 线型
        /// </summary>
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.DisplayName("线型")]
        [System.ComponentModel.TypeConverter(typeof(ComboBoxItemLineType))]
        public string LineType
        {
            get { return lineType; }
            set { lineType = value; }
        }

        /// <summary>
        /// 火线默认值为1
        /// </summary>
        private int wireHot = 1;
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.DisplayName("火线")]
        public int WireHot
        {
            // Zero or a negative value reads as 1; for example, setting 0 and then reading returns
            // 1.
            get { return (wireHot > 0 ? wireHot : 1); }
            set { wireHot = value; }
        }


        /// <summary>
        /// 中性线默认值为1
        /// </summary>
        private int wireNeutral = 1;
        [System.ComponentModel.DisplayName("中性线")]
        [System.ComponentModel.Category(categoryName)]
        public int WireNeutral
        {
            // Same rule as the hot count: only values above zero are returned as stored.
            get { return (wireNeutral > 0 ? wireNeutral : 1); }
            set { wireNeutral = value; }
        }


        /// <summary>
        /// 地线默认值为1
        /// </summary>
        private int wireGround = 1;
        [System.ComponentModel.DisplayName("地线")]
        [System.ComponentModel.Category(categoryName)]
        public int WireGround
        {
            // Unlike the hot and neutral counts, 0 is kept here; only a negative count such as -2
            // reads as 1.
            get { return (wireGround >= 0 ? wireGround : 1); }
            set { wireGround = value; }
        }

        /// <summary>
        /// 火线截面
        /// </summary>
        private double hotWireCrossSection = 2.5;
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.DisplayName("火线截面")]
        public double HotWireCrossSection
        {
            // Any value not above zero reads as 2.5, NaN included, because every comparison with
            // NaN is false.
            get { return (hotWireCrossSection > 0 ? hotWireCrossSection : 2.5); }
            set { hotWireCrossSection = value; }
        }

        /// <summary>
        /// PE/N截面
        /// </summary>
        private double wireCrossSection = 2.5;
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.DisplayName("PE/N截面")]
        public double WireCrossSection
        {
            // Same fallback as the hot section: 0 or -1 reads as 2.5.
            get { return (wireCrossSection > 0 ? wireCrossSection : 2.5); }
            set { wireCrossSection = value; }
        }
        /// <summary>
        /// 敷设方式
        /// </summary>
        private string layMode;
        [System.ComponentModel.DisplayName("敷设方式")]
        [System.ComponentModel.Category(categoryName)]
        [System.ComponentModel.TypeConverter(typeof(ComboBoxItemLayMode))]
        public string LayMode
        {
            // Like WireType and LineType, it has no fallback and stays null until it is set.
            get { return layMode; }
            set { layMode = value; }
        }
    }
}
