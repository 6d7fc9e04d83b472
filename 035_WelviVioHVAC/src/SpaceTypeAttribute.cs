/*
 * Holds a space type as a flat set of string settings laid out for a property grid, and supplies
 * the helpers that control that layout. CSpaceType takes every value through its one constructor
 * and exposes each as a plain get/set property tagged with a category and caption, many also with
 * a PropertyOrder rank. Its PropertySorter converter reads those ranks when the grid asks for
 * properties and hands back the descriptors in ranked order. Six schedule properties also carry a
 * list attribute that, when created, reads the names of matching DaySchedule nodes from the shared
 * XmlInfo.docSpaceType document, so that document must be loaded before those attributes are
 * built.
 */
using System;
using System.ComponentModel;
namespace WelviVio.HVAC
{
    [TypeConverter(typeof(PropertySorter))]
    public class CSpaceType
    {
        /// <summary>
        /// Copies each of the 38 arguments into its backing field with no parsing or checks, so
        /// numbers stay as text and null or empty arguments are stored as given. Every parameter is
        /// a string, and their order differs from both the field order and the display order. For
        /// example, ProXFSJB is the seventh parameter but is shown among the later schedule
        /// entries. A caller that swaps two positional arguments still compiles and silently puts
        /// values under the wrong property.
        /// </summary>
        public CSpaceType(string sProBuildingType, string sProRoomUse, string sProDJSNSJWD, string sProDJSNSJXDSD,
            string sProXJSNSJWD, string sProXJSNSJXDSD, string sProXFSJB, string sProZMSJB, string sProRYSJB,
            string sProDDSBSJB, string sProDRSBSJB, string sProDZSBSJB, string sProQTLZB, string sProQTRZB, string sProRYLZB,
            string sProRYRZB, string sProWHLZB, string sProWHRZB, string sProXFLZB, string sProXFRZB,
            string sProZLZB, string sProZRZB, string sProLDQD, string sProRYMD, string sProSBBZ, string sProXFL, string sProZY,
            string sProZMBZ, string sProSNYXZDFS, string sProDDSBGL, string sProDRSBGL, string sProDZSBGL,
            string sProRYZS, string sProYSLBZ, string sProZD, string sProDDSBTSSYXS, string sProDRSBTSSYXS,
            string sProDZSBTSSYXS)
        {
            // Assignments follow the parameter list, not the field declarations; check against
            // this list when adding or reordering a parameter.
            this._ProBuildingType = sProBuildingType;
            this._ProRoomUse = sProRoomUse;
            this._ProDJSNSJWD = sProDJSNSJWD;
            this._ProDJSNSJXDSD = sProDJSNSJXDSD;
            this._ProXJSNSJWD = sProXJSNSJWD;
            this._ProXJSNSJXDSD = sProXJSNSJXDSD;
            this._ProXFSJB = sProXFSJB;
            this._ProZMSJB = sProZMSJB;
            this._ProRYSJB = sProRYSJB;
            this._ProDDSBSJB = sProDDSBSJB;
            this._ProDRSBSJB = sProDRSBSJB;
            this._ProDZSBSJB = sProDZSBSJB;
            this._ProQTLZB = sProQTLZB;
            this._ProQTRZB = sProQTRZB;
            this._ProRYLZB = sProRYLZB;
            this._ProRYRZB = sProRYRZB;
            this._ProWHLZB = sProWHLZB;
            this._ProWHRZB = sProWHRZB;
            this._ProXFLZB = sProXFLZB;
            this._ProXFRZB = sProXFRZB;
            this._ProZLZB = sProZLZB;
            this._ProZRZB = sProZRZB;

            this._ProLDQD = sProLDQD;
            this._ProRYMD = sProRYMD;
            this._ProSBBZ = sProSBBZ;
            this._ProXFL = sProXFL;
            this._ProZY = sProZY;
            this._ProZMBZ = sProZMBZ;

            this._ProSNYXZDFS = sProSNYXZDFS;
            this._ProDDSBGL = sProDDSBGL;
            this._ProDRSBGL = sProDRSBGL;
            this._ProDZSBGL = sProDZSBGL;
            this._ProRYZS = sProRYZS;
            this._ProYSLBZ = sProYSLBZ;
            this._ProZD = sProZD;
            this._ProDDSBTSSYXS = sProDDSBTSSYXS;
            this._ProDRSBTSSYXS = sProDRSBTSSYXS;
            this._ProDZSBTSSYXS = sProDZSBTSSYXS;
        }

        /// <summary>
        /// These six schedule fields have no initializer, unlike the rest. The only constructor
        /// assigns every field, so no initializer below survives construction, and each field holds
        /// exactly what the caller passed, null included.
        /// </summary>
        private string _ProXFSJB;
        private string _ProRYSJB;
        private string _ProZMSJB;
        private string _ProDDSBSJB;
        private string _ProDRSBSJB;
        private string _ProDZSBSJB;

        private string _ProBuildingType = "";
        private string _ProRoomUse = "";
        private string _ProDJSNSJWD = "";
        private string _ProDJSNSJXDSD = "";
        private string _ProXJSNSJWD = "";
        private string _ProXJSNSJXDSD = "";

        private string _ProZLZB = "";
        private string _ProZRZB = "";
        private string _ProWHLZB = "";
        private string _ProRYLZB = "";
        private string _ProXFLZB = "";
        private string _ProQTLZB = "";
        private string _ProWHRZB = "";
        private string _ProRYRZB = "";
        private string _ProXFRZB = "";
        private string _ProQTRZB = "";

        private string _ProRYMD= "";
        private string _ProZMBZ = "";
        private string _ProSBBZ = "";
        // 新风量
        private string _ProXFL = "";
        private string _ProZY = "";
        private string _ProLDQD = "";

        private string _ProSNYXZDFS = "";
        private string _ProDDSBGL = "";
        private string _ProDRSBGL = "";
        private string _ProDZSBGL = "";
        private string _ProRYZS = "";
        private string _ProYSLBZ = "";
        private string _ProZD = "";
        private string _ProDDSBTSSYXS = "";
        private string _ProDRSBTSSYXS = "";
        private string _ProDZSBTSSYXS = "";

        /// <summary>
        /// Rank 0 puts this near the top, but PropertySorter also gives rank 0 to every property
        /// with no PropertyOrder, so their relative place depends on how PropertyOrderPair compares
        /// equal ranks. ReadOnly(true) only blocks editing through the grid; the setter stays
        /// public, so code can still change the value.
        /// </summary>
        [PropertyOrder(0), Category("基本设置"), ReadOnly(true), Description("建筑类型"), DisplayName("建筑类型")]
        public string ProBuildingType
        {
            get { return _ProBuildingType; }
            set { _ProBuildingType = value; }
        }

        [PropertyOrder(1), Category("基本设置"), Description("房间用途"), DisplayName("房间用途")]
        public string ProRoomUse
        {
            get { return _ProRoomUse; }
            set { _ProRoomUse = value; }
        }

        [PropertyOrder(2), Category("设计参数"), Description("冬季室内设计温度"), DisplayName("冬季室内设计温度")]
        public string ProDJSNSJWD
        {
            get { return _ProDJSNSJWD; }
            set { _ProDJSNSJWD = value; }
        }

        [PropertyOrder(3), Category("设计参数"), Description("冬季室内设计相对湿度"), DisplayName("冬季室内设计相对湿度")]
        public string ProDJSNSJXDSD
        {
            get { return _ProDJSNSJXDSD; }
            set { _ProDJSNSJXDSD = value; }
        }

        [PropertyOrder(4), Category("设计参数"), Description("夏季室内设计温度"), DisplayName("夏季室内设计温度")]
        public string ProXJSNSJWD
        {
            get { return _ProXJSNSJWD; }
            set { _ProXJSNSJWD = value; }
        }

        [PropertyOrder(5), Category("设计参数"), Description("夏季室内设计相对湿度"), DisplayName("夏季室内设计相对湿度")]
        public string ProXJSNSJXDSD
        {
            get { return _ProXJSNSJXDSD; }
            set { _ProXJSNSJXDSD = value; }
        }

        /// <summary>
        /// Of the ten index properties, this one has rank 6 and the other nine share rank 7. Their
        /// order within the group therefore comes from PropertyOrderPair's handling of equal ranks,
        /// not from declaration order.
        /// </summary>
        [PropertyOrder(6), Category("冷热指标"), Description("总冷指标"), DisplayName("总冷指标")]
        public string ProZLZB
        {
            get { return _ProZLZB; }
            set { _ProZLZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("总热指标"), DisplayName("总热指标")]
        public string ProZRZB
        {
            get { return _ProZRZB; }
            set { _ProZRZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("维护冷指标"), DisplayName("维护冷指标")]
        public string ProWHLZB
        {
            get { return _ProWHLZB; }
            set { _ProWHLZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("人员冷指标"), DisplayName("人员冷指标")]
        public string ProRYLZB
        {
            get { return _ProRYLZB; }
            set { _ProRYLZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("新风冷指标"), DisplayName("新风冷指标")]
        public string ProXFLZB
        {
            get { return _ProXFLZB; }
            set { _ProXFLZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("其他冷指标"), DisplayName("其他冷指标")]
        public string ProQTLZB
        {
            get { return _ProQTLZB; }
            set { _ProQTLZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("维护热指标"), DisplayName("维护热指标")]
        public string ProWHRZB
        {
            get { return _ProWHRZB; }
            set { _ProWHRZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("人员热指标"), DisplayName("人员热指标")]
        public string ProRYRZB
        {
            get { return _ProRYRZB; }
            set { _ProRYRZB = value; }
        }
        [PropertyOrder(7), Category("冷热指标"), Description("新风热指标"), DisplayName("新风热指标")]
        public string ProXFRZB
        {
            get { return _ProXFRZB; }
            set { _ProXFRZB = value; }
        }

        [PropertyOrder(7), Category("冷热指标"), Description("其他热指标(W/m^2)"), DisplayName("其他热指标(W/m^2)")]
        public string ProQTRZB
        {
            get { return _ProQTRZB; }
            set { _ProQTRZB = value; }
        }
        /// <summary>
        /// Rank 8 here and the rank 9 shared by the next five properties follow the same tie rule
        /// as the rank-7 group.
        /// </summary>
        [PropertyOrder(8), Category("其他参数"), Description("人员密度"), DisplayName("人员密度")]
        public string ProRYMD
        {
            get { return _ProRYMD; }
            set { _ProRYMD = value; }
        }
        [PropertyOrder(9), Category("其他参数"), Description("照明标准"), DisplayName("照明标准")]
        public string ProZMBZ
        {
            get { return _ProZMBZ; }
            set { _ProZMBZ = value; }
        }
        // 设备标准
        [PropertyOrder(9), Category("其他参数"), Description("设备标准"), DisplayName("设备标准")]
        public string ProSBBZ
        {
            get { return _ProSBBZ; }
            set { _ProSBBZ = value; }
        }
        [PropertyOrder(9), Category("其他参数"), Description("新风量"), DisplayName("新风量")]
        public string ProXFL
        {
            get { return _ProXFL; }
            set { _ProXFL = value; }
        }
        [PropertyOrder(9), Category("其他参数"), Description("噪音"), DisplayName("噪音")]
        public string ProZY
        {
            get { return _ProZY; }
            set { _ProZY = value; }
        }
        [PropertyOrder(9), Category("其他参数"), Description("劳动强度(enum)"), DisplayName("劳动强度(enum)")]
        public string ProLDQD
        {
            get { return _ProLDQD; }
            set { _ProLDQD = value; }
        }
        /// <summary>
        /// Each of the six schedule properties pairs a ListAttr attribute, whose constructor loads
        /// DaySchedule names of one category, with a matching converter. The value itself is still
        /// a free string, and nothing in this class forces it to be one of the listed names. These
        /// properties have no PropertyOrder, so the sorter ranks them 0.
        /// </summary>
        [ListAttrXinFeng, TypeConverter(typeof(ConverterXinFeng)),
         Category("其他参数"), Description("新风时间表"), DisplayName("新风时间表")]
        public string ProXFSJB
        {
            get { return _ProXFSJB; }
            set { _ProXFSJB = value; }
        }
        [ListAttrRenYuan, TypeConverter(typeof(ConverterRenYuan)),
         Category("其他参数"), Description("人员时间表"), DisplayName("人员时间表")]
        public string ProRYSJB
        {
            get { return _ProRYSJB; }
            set { _ProRYSJB = value; }
        }
        [ListAttrZhaoMing, TypeConverter(typeof(ConverterZhaoMing)),
         Category("其他参数"), Description("照明时间表"), DisplayName("照明时间表")]
        public string ProZMSJB
        {
            get { return _ProZMSJB; }
            set { _ProZMSJB = value; }
        }
        [ListAttrDianDong, TypeConverter(typeof(ConverterDianDong)),
         Category("其他参数"), Description("电动设备时间表"), DisplayName("电动设备时间表")]
        public string ProDDSBSJB
        {
            get { return _ProDDSBSJB; }
            set { _ProDDSBSJB = value; }
        }
        [ListAttrDianRe, TypeConverter(typeof(ConverterDianRe)),
         Category("其他参数"), Description("电热设备时间表"), DisplayName("电热设备时间表")]
        public string ProDRSBSJB
        {
            get { return _ProDRSBSJB; }
            set { _ProDRSBSJB = value; }
        }
        [ListAttrDianZi, TypeConverter(typeof(ConverterDianZi)),
         Category("其他参数"), Description("电子设备时间表"), DisplayName("电子设备时间表")]
        public string ProDZSBSJB
        {
            get { return _ProDZSBSJB; }
            set { _ProDZSBSJB = value; }
        }
        /// <summary>
        /// This property and all those after it carry no PropertyOrder, so PropertySorter ranks
        /// them 0, the same as ProBuildingType, rather than after the rank-9 group.
        /// </summary>
        [Category("其他参数"), Description("室内允许最大风速(m/s)"), DisplayName("室内允许最大风速(m/s)")]
        public string ProSNYXZDFS
        {
            get { return _ProSNYXZDFS; }
            set { _ProSNYXZDFS = value; }
        }
        [Category("其他参数"), Description("电动设备功率(W/m2)"), DisplayName("电动设备功率(W/m2)")]
        public string ProDDSBGL
        {
            get { return _ProDDSBGL; }
            set { _ProDDSBGL = value; }
        }
        [Category("其他参数"), Description("电热设备功率(W/m2)"), DisplayName("电热设备功率(W/m2)")]
        public string ProDRSBGL
        {
            get { return _ProDRSBGL; }
            set { _ProDRSBGL = value; }
        }
        [Category("其他参数"), Description("电子设备功率(W/m2)"), DisplayName("电子设备功率(W/m2)")]
        public string ProDZSBGL
        {
            get { return _ProDZSBGL; }
            set { _ProDZSBGL = value; }
        }
        [Category("其他参数"), Description("人员总数"), DisplayName("人员总数")]
        public string ProRYZS
        {
            get { return _ProRYZS; }
            set { _ProRYZS = value; }
        }
        [Category("其他参数"), Description("用水量标准"), DisplayName("用水量标准")]
        public string ProYSLBZ
        {
            get { return _ProYSLBZ; }
            set { _ProYSLBZ = value; }
        }
        [Category("其他参数"), Description("照度"), DisplayName("照度")]
        public string ProZD
        {
            get { return _ProZD; }
            set { _ProZD = value; }
        }
        [Category("其他参数"), Description("电动设备同时使用系数"), DisplayName("电动设备同时使用系数")]
        public string ProDDSBTSSYXS
        {
            get { return _ProDDSBTSSYXS; }
            set { _ProDDSBTSSYXS = value; }
        }
        [Category("其他参数"), Description("电热设备同时使用系数"), DisplayName("电热设备同时使用系数")]
        public string ProDRSBTSSYXS
        {
            get { return _ProDRSBTSSYXS; }
            set { _ProDRSBTSSYXS = value; }
        }
        [Category("其他参数"), Description("电子设备同时使用系数"), DisplayName("电子设备同时使用系数")]
        public string ProDZSBTSSYXS
        {
            get { return _ProDZSBTSSYXS; }
            set { _ProDZSBTSSYXS = value; }
        }
    }

    /// <summary>
    /// Turns PropertyOrder attributes into display order; it is attached to CSpaceType through
    /// TypeConverter. As an ExpandableObjectConverter, it also lets a CSpaceType shown as a nested
    /// value expand into its properties.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returning true tells callers such as a property grid to call GetProperties below for the
        /// descriptor list.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Starts from the standard descriptors, already filtered by the caller's attributes,
            // so only those descriptors are ranked and reordered.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            System.Collections.ArrayList orderedProperties = new System.Collections.ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                // Indexing by attribute type gives the PropertyOrderAttribute applied to this
                // property, or null when there is none.
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];

                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;

                    // Only the name and rank are kept; the descriptors are matched back by name at
                    // the end.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // Unranked properties default to 0. Example: ProSNYXZDFS has no PropertyOrder,
                    // so it is paired with 0, the same rank as ProBuildingType.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }

            // ArrayList.Sort with no comparer relies on PropertyOrderPair implementing
            // IComparable. The resulting order, including among equal ranks, is whatever that
            // comparison defines.
            orderedProperties.Sort();

            System.Collections.ArrayList propertyNames = new System.Collections.ArrayList();

            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }

            // PropertyDescriptorCollection.Sort(string[]) returns a new collection with the named
            // descriptors first, in the given order. Because every descriptor's name was listed,
            // the whole result follows the ranked order.
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
    }

    /// <summary>
    /// Restricted to properties and read here only by PropertySorter. The rank is set once in the
    /// constructor and has no setter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : System.Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        public int Order
        {
            get
            {
                return _order;
            }
        }
    }


    /// <summary>
    /// Gathers the names of the DaySchedule entries whose cate attribute equals this class's
    /// category string. The five classes that follow repeat the same steps, each with a different
    /// category literal. The query runs in the constructor, so the list reflects the document at
    /// the moment the attribute object is created, not when a schedule is later chosen.
    /// </summary>
    internal class ListAttrXinFeng : System.Attribute
    {
        /// <summary>
        /// Public so that code holding the attribute can read the names; entries keep document
        /// order, and duplicates are not removed.
        /// </summary>
        public string[] lists;  
        public ListAttrXinFeng()  
        {
            // If XmlInfo.docSpaceType is null, this call throws, so the document must be loaded
            // first. The XPath is relative to the document node, so it matches only when
            // SpaceTypes is the root element.
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='新风']");
            // The array is sized from the match count, so when nothing matches the result is an
            // empty array, not null.
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                // Example: three matching nodes named a, b and c give lists = {a, b, c}. If a
                // matching node has no name attribute, the indexer returns null, the Value access
                // throws, and construction of the attribute fails.
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
    /// <summary>
    /// Same steps as ListAttrXinFeng, applied to ProRYSJB with its own category literal.
    /// </summary>
    internal class ListAttrRenYuan : System.Attribute
    {
        public string[] lists;
        public ListAttrRenYuan()
        {
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='人员']");
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
    /// <summary>
    /// Same steps as ListAttrXinFeng, applied to ProZMSJB with its own category literal.
    /// </summary>
    internal class ListAttrZhaoMing : System.Attribute
    {
        public string[] lists;
        public ListAttrZhaoMing()
        {
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='照明']");
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
    /// <summary>
    /// Same steps as ListAttrXinFeng, applied to ProDDSBSJB with its own category literal.
    /// </summary>
    internal class ListAttrDianDong : System.Attribute
    {
        public string[] lists;
        public ListAttrDianDong()
        {
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='电动设备']");
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
    /// <summary>
    /// Same steps as ListAttrXinFeng, applied to ProDRSBSJB with its own category literal.
    /// </summary>
    internal class ListAttrDianRe : System.Attribute
    {
        public string[] lists;
        public ListAttrDianRe()
        {
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='电热设备']");
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
    /// <summary>
    /// Same steps as ListAttrXinFeng, applied to ProDZSBSJB with its own category literal.
    /// </summary>
    internal class ListAttrDianZi : System.Attribute
    {
        public string[] lists;
        public ListAttrDianZi()
        {
            System.Xml.XmlNodeList xnlDayTimeList = XmlInfo.docSpaceType.SelectNodes(@"SpaceTypes/DaySchedules/DaySchedule[@cate='电子设备']");
            lists = new string[xnlDayTimeList.Count];
            for (int i = 0; i < xnlDayTimeList.Count; i++)
            {
                lists[i] = xnlDayTimeList.Item(i).Attributes["name"].Value;
            }
        }
    }
}
