/*
 * Helpers for pipe and duct work on Revit models. HYPipeSpecifications is a sorted set of pipe
 * specifications that answers lookups by DN, by DN range, by load and by velocity, and reads and
 * writes itself as Specification XML elements. HYShapeDescription maps HYShapeProfile values to
 * display text and back. GeUtils holds area and perimeter formulas, angle conversions and
 * tolerance-based vector tests. DbUtils wraps Revit queries: getting connectors, walking through
 * connected elements to a free connector, picking the best-connected system, copying or setting
 * connector sizes, and category and parameter checks.
 */
namespace WelviVio.Temp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Plumbing;
    using Autodesk.Revit.DB.Mechanical;
    using System.Xml.Linq;
    using WelviVio.Temp.Properties;

    /// <summary>
    /// Order and duplicate detection come from the SortedSet comparer for HYPipeSpecification, so
    /// "first" in the methods below means first in that order.
    /// </summary>
    public class HYPipeSpecifications : SortedSet<HYPipeSpecification>, IHYXmlSerial
    {
        public SortedSet<int> GetDNs()
        {
            // The DNs go into a new SortedSet, so repeats collapse and the result is ascending; an
            // empty collection gives an empty set.
            IEnumerable<int> code = from sp in this
                                    select sp.DN;
            return new SortedSet<int>(code);
        }

        /// <summary>
        /// This hides rather than overrides the base Add, so only calls made through an
        /// HYPipeSpecifications reference check IsValid; UnionWith and calls through a SortedSet
        /// reference reach the base Add directly. False means either an invalid item or one the
        /// comparer already finds in the set.
        /// </summary>
        public new bool Add(HYPipeSpecification item)
        {
            if (!item.IsValid) return false;
            return base.Add(item);
        }

        public HYPipeSpecification GetSpecification(int DN)
        {
            // Returns the first specification in sort order whose DN matches, or null when none
            // does.
            var query = from sp in this
                        where sp.DN == DN
                        select sp;
            if (query == null || query.Count() == 0)
            {
                return null;
            }
            return query.First();
        }

        public HYPipeSpecifications GetMatchSpecificationsByDNRange(Range dnRange)
        {
            // The new set holds the same specification objects, not copies, and they enter through
            // UnionWith, so Add's IsValid check is not run on them; this set is left unchanged.
            var query = from sp in this
                        where dnRange.Contains(sp.DN)
                        select sp;
            var collection = query.ToList();

            var hyPipeSpecifications = new HYPipeSpecifications();
            hyPipeSpecifications.UnionWith(collection);
            return hyPipeSpecifications;
        }

        /// <summary>
        /// The scan follows sort order and stops at the first specification whose LoadRange
        /// contains the load, returning true. Otherwise spec ends as the one with the smallest
        /// GetMinDistance value and the result is false, so callers get a nearest fallback even on
        /// false; an empty set leaves spec null.
        /// </summary>
        public bool SelectSpecificationByLoad(double load, out HYPipeSpecification spec)
        {
            spec = null;
            if (this.Count == 0) return false;
            double minDistance = double.MaxValue;
            foreach (var item in this)
            {
                if (item.LoadRange.Contains(load))
                {
                    spec = item;
                    return true;
                }
                var dist = item.LoadRange.GetMinDistance(load);
                // The strict comparison keeps the earlier specification when two are equally
                // distant.
                if (minDistance > dist)
                {
                    minDistance = dist;
                    spec = item;
                }
            }
            return false;
        }

        public bool SelectSpecificationByVelocity(double flow, out HYPipeSpecification spec)
        {
            spec = null;
            if (this.Count == 0) return false;
            
            // With zero flow no velocity is computed; spec is set to the first specification in
            // sort order and false signals it was not chosen by velocity.
            if (WelviVio.MEP.HYMathUtility.IsZero(flow))
            {
                spec = this.First();
                return false;
            }

            double minDistance = double.MaxValue;

            double velocity;
            double distance;
            foreach (var item in this)
            {
                // Velocity is recomputed for each specification through its own GetVelocity and
                // checked against that specification's VelocityRange; the first match returns
                // true, otherwise the nearest by GetMinDistance stays in spec with a false result.
                velocity = item.GetVelocity(flow);
                if (item.VelocityRange.Contains(velocity))
                {
                    spec = item;
                    return true;
                }
                distance = item.VelocityRange.GetMinDistance(velocity);
                if (minDistance > distance)
                {
                    minDistance = distance;
                    spec = item;
                }
            }
            return false;
        }

        #region IXmlSerial Members

        public virtual void WriteXml(XElement xe)
        {
            // One Specification child per item, in sort order, is appended to xe; xe itself gets
            // no attributes.
            foreach (var item in this)
            {
                XElement xe1 = new XElement("Specification");
                item.WriteXml(xe1);
                xe.Add(xe1);
            }
        }

        public virtual void ReadXml(XElement xe)
        {
            // Existing contents are cleared first. Each child then passes through this class's
            // Add, so specifications that fail IsValid after ReadXml are dropped silently, and of
            // those the comparer deems equal only the first is kept.
            this.Clear();
            foreach (var item in xe.Elements("Specification"))
            {
                HYPipeSpecification spec = new HYPipeSpecification();
                spec.ReadXml(item);
                this.Add(spec);
            }
        }

        #endregion
    }

	static class HYShapeProfileExtension
	{
        public static void WriteXml(this HYShapeProfile hyShape, XElement xe)
		{
		}
	}

    /// <summary>
    /// Attribute carrying display text for an enum member, read back by ToString.
    /// </summary>
    public class HYShapeDescription : Attribute
    {
        private string Text;
        public HYShapeDescription(string text)
        {
            Text = text;
        }

        public static string ToString(Enum en)
        {

            // Reflection looks up the member named by the value's text; a value with no member of
            // that name, such as an undefined number, gives an empty array and falls through to
            // the plain name.
            Type type = en.GetType();
            System.Reflection.MemberInfo[] memInfo = type.GetMember(en.ToString());
            if (null != memInfo && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(HYShapeDescription), false);
                if (null != attrs && attrs.Length > 0)
                    return ((HYShapeDescription)attrs[0]).Text;
            }
            return en.ToString();
        }

        public static HYShapeProfile ToShape(string shapeString)
        {
            // Enum.TryParse is tried first and is case-sensitive, so enum names and numeric
            // strings parse directly. The resource texts for Round and Oval are checked next. Any
            // other string, including null, gives Rectangular.
            HYShapeProfile shape = HYShapeProfile.Rectangular;
            if (Enum.TryParse<HYShapeProfile>(shapeString, out shape))
            {
                return shape;
            }
            else if (Resources.Round == shapeString)
	        {
                return HYShapeProfile.Round;
	        }
            else if (Resources.Oval == shapeString)
	        {
                return HYShapeProfile.Oval;
	        }
            else
	        {
                return HYShapeProfile.Rectangular;
	        }
        }
    }

	/// <summary>
	/// 一些HongYe库中常用的方法
	/// </summary>
	/// <remarks>
	/// 一些HongYe库中常用的方法
	/// <para>角度和弧度的换算</para>
	/// <para>矩形和圆形面积周长的计算</para>
	/// <para>矢量关系的判断（平行、垂直）</para>
	/// <para>结构马虎体面积周长的换算</para>
	/// </remarks>
	public static class GeUtils
	{
		/// <summary>
		/// 一个π，没什么好解释的
		/// </summary>
		public const double PI = 3.1415926535897931;
		/// <summary>
		/// 半个π
		/// </summary>
		public const double HalfPI = 1.5707963267948966;
		/// <summary>
		/// 用来将度转化为弧度的常量
		/// </summary>
		public const double	DegToRad = 0.017453292519943295;	
		/// <summary>
		/// 用来将弧度转化为度的常量
		/// </summary>
		public const double	RadToDeg = 57.295779513082323;

		/// <summary>
		/// 计算矩形面积
		/// </summary>
		/// <param name="w">
		/// 矩形宽
		/// <para>类型：double</para>
		/// </param>
		/// <param name="h">
		/// 矩形高
		/// <para>类型：double</para>
		/// </param>
		/// <returns>宽*高</returns>
		public static double Area_Rectangular( double w, double h )
		{
			return w * h;
		}

		/// <summary>
		/// 计算矩形周长
		/// </summary>
		/// <param name="w">
		/// 矩形宽
		/// <para>类型：double</para>
		/// </param>
		/// <param name="h">
		/// 矩形高
		/// <para>类型：double</para>
		/// </param>
		/// <returns>2*（宽+高）</returns>
		public static double Circumference_Rectangular( double w, double h )
		{
			return 2 * ( w + h );
		}

		/// <summary>
		/// 计算圆形面积
		/// </summary>
		/// <param name="diameter">
		/// 圆形直径
		/// <para>类型：double</para>
		/// </param>
		/// <returns>π*直径^2/4</returns>
		public static double Area_Round( double diameter )
		{
			// Example: diameter 2 gives π·4/4 = π.
			return PI * diameter * diameter / 4;
		}

		/// <summary>
		/// 计算圆形周长
		/// </summary>
		/// <param name="diameter">
		/// 圆形直径
		/// <para>类型：double</para>
		/// </param>
		/// <returns>π*直径</returns>
		public static double Circumference_Round( double diameter )
		{
			return PI * diameter;
		}

		/// <summary>
		/// 由面积计算圆形直径
		/// </summary>
		/// <param name="area">
		/// 圆形截面面积
		/// <para>类型：double</para>
		/// </param>
		/// <returns>2*（面积/π）^0.5</returns>
		public static double Diameter( double area )
		{
			// Inverse of Area_Round: area π gives 2·√1 = 2. A negative area gives NaN from
			// Math.Sqrt.
			return 2 * System.Math.Sqrt( area / PI );
		}

		/// <summary>
		/// 计算马蹄形风管周长
		/// </summary>
		/// <remarks>
		/// 将其视为矩形和圆形的组合，其周长为圆周+直线部分
		/// </remarks>
		/// <param name="longAxis">
		/// 椭圆的长轴
		/// <para>类型：double</para>
		/// </param>
		/// <param name="shortAxis">
		/// 椭圆的短轴
		/// <para>类型：double</para>
		/// </param>
		/// <returns>π*短轴+2*（长轴-短轴）</returns>
		public static double Circumference_Oval( double longAxis, double shortAxis )
		{
			// The shape is a rectangle of length longAxis − shortAxis capped by two half circles
			// of diameter shortAxis. Example: 10 by 4 gives π·4 + 2·6 ≈ 24.57.
			return PI * shortAxis + 2 * (longAxis - shortAxis);
		}

		/// <summary>
		/// 计算马蹄形风管面积
		/// </summary>
		/// <remarks>
		/// 将其视为矩形和圆形的组合，其面积为圆形面积+矩形面积
		/// </remarks>
		/// <param name="longAxis">
		/// 椭圆的长轴
		/// <para>类型：double</para>
		/// </param>
		/// <param name="shortAxis">
		/// 椭圆的短轴
		/// <para>类型：double</para>
		/// </param>
		/// <returns>
		/// 矩形部分面积+圆形部分面积
		/// <para>" Area_Round(短轴) + Area_Rectangular( 长轴-短轴, 短轴 )"</para>
		/// </returns>
		public static double Area_Oval( double longAxis, double shortAxis )
		{
			// Same example: π·16/4 + 6·4 ≈ 36.57. If longAxis is below shortAxis the rectangle
			// term turns negative.
			return Area_Round( shortAxis ) + Area_Rectangular( longAxis - shortAxis, shortAxis );
		}

		/// <summary>
		/// 将弧度转化为角度
		/// </summary>
		/// <param name="r">
		/// 弧度值
		/// <para>类型：double</para>
		/// </param>
		/// <returns>
		/// 角度值
		/// <para>弧度*常量RadToDeg</para>
		/// </returns>
		public static double RToD( double r )
		{
			// Example: π radians gives 180.
			return r * RadToDeg;
		}

		/// <summary>
		/// 将角度转化为弧度
		/// </summary>
		/// <param name="d">
		/// 角度值
		/// <para>类型：double</para>
		/// </param>
		/// <returns>
		/// 弧度值
		/// <para>角度*常量DegToRad</para>
		/// </returns>
		public static double DToR( double d )
		{
			// Example: 90 degrees gives HalfPI.
			return d * DegToRad;
		}

		/// <summary>
		/// 判断矢量是否平行
		/// </summary>
		/// <param name="vec1">矢量1</param>
		/// <param name="vec2">矢量2</param>
		/// <returns>
		/// <para>true：平行</para>
		/// <para>false：不平行</para>
		/// </returns>
		public static bool IsParallel( this XYZ vec1, XYZ vec2 )
		{
			// The cross product length is |a|·|b|·sin θ, so the result depends on vector length.
			// For unit vectors it accepts angles under about 0.001 rad, opposite directions count
			// as parallel, and a zero vector is parallel to everything.
			XYZ v = vec1.CrossProduct( vec2 );
			return v.GetLength() < 0.001;
		}

		/// <summary>
		/// 判断矢量是否垂直
		/// </summary>
		/// <param name="vec1">矢量1</param>
		/// <param name="vec2">矢量2</param>
		/// <returns>
		/// <para>true：垂直</para>
		/// <para>false：不垂直</para>
		/// </returns>
		public static bool IsVertical( XYZ vec1, XYZ vec2 )
		{
			// The dot product is |a|·|b|·cos θ; for unit vectors this accepts angles within about
			// 0.001 rad of 90°, and a zero vector counts as perpendicular to any vector.
			return System.Math.Abs( vec1.DotProduct( vec2 ) ) < 0.001;
		}
	}

	/// <summary>
    /// 提供关于Revit DB元素的辅助功能，这些功能在Revit API中都有，只不过用起来麻烦
    /// </summary>
	public static class DbUtils
    {
        /// <summary>
        /// Distance threshold IsLink uses for connectors that are not joined, in the units returned
        /// by XYZ.DistanceTo.
        /// </summary>
        private static double Tol = 0.04;

        /// <summary>
        /// 检测一个连接件是否是圆形
        /// </summary>
        /// <remarks>对于给定的连接件，可以查询出它的截面形状，判断是否是矩形</remarks>
        /// <param name="conn">连接件</param>
        /// <returns>
        /// <para>true：圆形</para>
        /// <para>false：非矩形</para>
        /// </returns>
        public static bool IsRound(Connector conn)
        {

            // Only the Round profile gives true; rectangular and oval both give false.
            if (conn.Shape == ConnectorProfileType.Round)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 连接件链接
        /// </summary>
        /// <remarks>
        /// 管道在绘制的过程中会自动判定连接，但是在实际应用中（例如在场布的过程中）需要我们使用链接方法来手动控制。
        /// </remarks>
        /// <param name="con1">连接件1</param>
        /// <param name="con2">连接件2</param>
        /// <returns>
        /// <para>true：链接</para>
        /// <para>false：不链接</para>
        /// </returns>
        public static bool IsLink(Connector con1, Connector con2)
        {
            if (con1 == null || con2 == null)
                return false;
            // Connectors count as linked if Revit reports them connected or if their origins lie
            // within Tol of each other, so touching but unjoined connectors also pass. Either one
            // null gives false.
            if (con1.IsConnectedTo(con2))
                return true;
            else if (con1.Origin.DistanceTo(con2.Origin) < Tol)
                return true;

            return false;
        }

        /// <summary>
        /// 取得Element类型的连接件
        /// </summary>
        /// <param name="element">元素</param>
        /// <returns>Element的连接管理器</returns>
        public static ConnectorManager GetElementConnectorManager(Element element)
        {
            ConnectorManager cm = null;
            // Family instances reach their connectors through MEPModel, and MEP curves such as
            // pipes and ducts through their own ConnectorManager; any other element gives null.
            if (element is FamilyInstance)
            {
                FamilyInstance fit = element as FamilyInstance;
                cm = fit.MEPModel.ConnectorManager;
            }
            else
            {
                MEPCurve mepCurve = element as MEPCurve;
                if (mepCurve != null)
                    cm = mepCurve.ConnectorManager;
            }
            return cm;
        }

        /// <summary>
        /// 返回terminalAccessory的所有链接
        /// </summary>
        public static ConnectorSet GetElementConnectors(Element element)
        {
            // Returns null when the element has no connector manager, so callers must check before
            // iterating.
            ConnectorManager cm = GetElementConnectorManager(element);
            if (cm == null)
            {
                return null;
            }
            return cm.Connectors;
        }

        /// <summary>
        /// 返回元素connector链接的connector
        /// </summary>
        public static Connector GetConnectedConnector(Connector connector)
        {
            if (connector == null)
            {
                return null;
            }
            Connector connectedConnector = null;
            ConnectorSet allRefs = connector.AllRefs;
            // AllRefs can list connectors of the same owner and non-End types; only an End
            // connector owned by another element is taken. The first one found wins, and null
            // means nothing qualifies.
            foreach ( Connector i in allRefs )
            {
                if (i.ConnectorType == ConnectorType.End)
                {
                    if ( !i.Owner.Id.IntegerValue.Equals(connector.Owner.Id.IntegerValue)  )
                    {
                        connectedConnector = i;
                        break;
                    }
                }
            }
            return connectedConnector;
        }

        /// <summary>
        /// 处理管件的链接问题
        /// </summary>
        /// <remarks>
        /// <para>
        /// 所谓管件的链接问题，是对于有两个以上的链接，比如T型三通，它的链接集合里有3个Connector，
        /// 而在我们链接链路管件的时候，我们仅需要模拟管道的流动，所以每次仅链接它的其一出口,这就需要为选中的管件指定出入口。
        /// </para>
        /// <para>
        /// 本方法的目的仅是为选定的元素指出另一开放的链接，供调用此方法的程序接菅使用。
        /// </para>
        /// </remarks>
        /// <param name="element"></param>
        /// <param name="inputConnector">输入链接</param>
        /// <returns>指定为输出链接</returns>
        public static Connector GetOpenConnector(Element element, Connector inputConnector)
        {
            // The walk starts with an empty visited set, so each public call explores from
            // scratch.
            return GetOpenConnector(element, inputConnector, new HashSet<int>());
        }

        private static Connector GetOpenConnector(Element element, Connector inputConnector, HashSet<int> visited)
        {
            /// <see cref="GetElementConnectors()"/>: 取得连接集合，可能结果是管道的两个链接，也可能是管件的两个以上链接
            /// <see cref="GetConnectedConnector"/>：取得这个链接的另一半，而且，它的所有者 不能是当前遍历的元素
            /// <see cref="GetOpenConnector">：一直取得，直到开放链接为止
            
            Connector againstConnector = null; //返回的结果，一个链接
            // Element ids are recorded on entry, and meeting an element again returns null, which
            // stops looped networks from recursing forever. The set is shared by all recursive
            // calls, so an element first reached along one path is not explored again along
            // another.
            if (!visited.Add(element.Id.IntegerValue)) return null;

            ConnectorSet cs = GetElementConnectors(element);
            //遍历链接集合
            foreach (Connector conn in cs)
            {
                // Skips the connector the walk came in through, so the search moves away from the
                // input.
                if (inputConnector != null && conn.IsConnectedTo(inputConnector) ) continue;


                // A free connector on the current element ends the search and is returned up the
                // whole call chain.
                if ( !conn.IsConnected )  //如果当前链接没有被链接到另一个元素上，那么取得它
                {
                    againstConnector = conn;
                    break;
                }
                else  //否则交换，取得下一个元素上对应链接
                {
                    // For a connected connector, each End partner owned by another element, and
                    // not by the element the walk came from, is followed by recursing into its
                    // owner with conn as that element's input.
                    foreach (Connector refcon in conn.AllRefs)
                    {
                        if ( refcon.ConnectorType == ConnectorType.End )
                        {
                            int refid = refcon.Owner.Id.IntegerValue;
                            if (!refid.Equals(conn.Owner.Id.IntegerValue))
                            {
                                if (inputConnector != null && refcon.Owner.Id.IntegerValue.Equals(inputConnector.Owner.Id.IntegerValue))
                                    continue;
                                // Depth-first: the first path to reach a free connector wins and
                                // breaks out of both loops. Example: pipe A joined to elbow B
                                // joined to pipe C with a free end; from A the walk enters B, then
                                // C, and returns C's free connector.
                                againstConnector = GetOpenConnector( refcon.Owner, conn, visited); //递归
                                if (againstConnector != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (againstConnector != null) break;
                }
            }

            // Null when every reachable path is closed or was already visited.
            return againstConnector;
        }

        /// <summary>
        /// 抽取选定元素的风机专业系统
        /// <para>本方法是对单选对象有效的调用方法，此方法调用第2个重载方法（参数是ConnectSet)，</para>
        /// </summary>
        /// <remarks>对选中的元素抽取机械系统</remarks>
        /// <param name="selectedElement">已选中的元素</param>
        /// <returns>返回抽取的机械系统，如果不存在返回null </returns>
        public static MEPSystem ExtractMechanicalOrPipingSystem(Element selectedElement)
        {
            // A selected system is returned only if it is mechanical or piping; other system types
            // give null.
            MEPSystem MechOrPipSys = null;
            if (selectedElement is MEPSystem)
            {
                if (selectedElement is MechanicalSystem || selectedElement is PipingSystem)
                {
                    MechOrPipSys = selectedElement as MEPSystem;
                    return MechOrPipSys;
                }
            }
            else
            {
                FamilyInstance fit = selectedElement as FamilyInstance;
                if (fit != null)
                {
                    MEPModel m = fit.MEPModel;
                    ConnectorSet connectors = null;
                    // If reading the connectors throws, connectors stays null and
                    // ExtractSystemFromConnectors then returns null.
                    try
                    {
                        connectors = m.ConnectorManager.Connectors;
                    }
                    catch (Exception)
                    {
                        MechOrPipSys = null;
                    }
                    
                    MechOrPipSys = ExtractSystemFromConnectors(connectors);
                }
                else
                {
                    // MEP curves are handled the same way through their own connector manager;
                    // elements of any other kind give null.
                    MEPCurve IEequipment = selectedElement as MEPCurve;
                    if (IEequipment != null)
                    {
                        ConnectorSet connectors = null;

                        connectors = IEequipment.ConnectorManager.Connectors;

                        MechOrPipSys = ExtractSystemFromConnectors(connectors);
                    }
                }
            }
            return MechOrPipSys;
        }

        /// <summary>
        /// 从链接管理集中抽取系统信息，它会抽取连接数最卡的那个系统。
        /// </summary>
        /// <param name="connectors">select</param>
        /// <returns>返回抽取的系统</returns>
        /// <remarks>
        /// 由于破碎系统数量的存在，经常会有这样的情况：一个管件有两个链接，其系统不同，
        /// 而系统数量又不等，此时选择链接数量最多的那个系统作为系统抽出。
        /// 此问题的逻辑判断情仿壤为八类：
        /// <list type="number">
        ///		<item>
        ///			<term>所属系统1为碎片系统，其m_system字段为null</term>
        ///			<description>所属系统1其Name为“&lt;未连接&gt;”</description>
        ///			<description>所属系统1它的Elements总数只有1个，显然就是选中元素本身</description>
        ///		</item>
        ///		<item>
        ///			<term>所属系统1为实体系统，其m_system字段不为null</term>
        ///			<description>其Name不为“&lt;未连接&gt;”</description>
        ///		</item>
        ///		<item>
        ///			<term>所属系统2为碎片系统，其m_system字段为null</term>
        ///			<description>所属系统1其Name为“&lt;未连接&gt;”</description>
        ///			<description>所属系统1它的Elements总数只有1个，显然就是选中元素本身</description>
        ///		</item>
        ///		<item>
        ///			<term>所属系统2为实体系统，其m_system字段不为null</term>
        ///			<description>其Name不为“&lt;未连接&gt;”</description>
        ///		</item>
        ///		<item>
        ///			<term>所述系统1为碎片系统</term>
        ///			<description>所属系统2为碎片系统，</description>
        ///			<description>此时选择连接数量最多的那个碎片系统抽出</description>
        ///		</item>
        ///		<item>
        ///			<term>所述系统1为碎片系统</term>
        ///			<description>所属系统2为实体系统，</description>
        ///			<description>此时抽实体系统（常规路法）</description>
        ///		</item>
        ///		<item>
        ///			<term>所述系统1为实体系统</term>
        ///			<description>所属系统2为碎片系统，</description>
        ///			<description>此时抽实体系统（常规路法）</description>
        ///		</item>
        ///		<item>
        ///			<term>所述系统1为实体系统</term>
        ///			<description>所属系统2为实体系统，</description>
        ///			<description>此时抽系统</description>
        ///		</item>
        /// </list>
        /// </remarks>
        public static MEPSystem ExtractSystemFromConnectors(ConnectorSet connectors)
        {
            MEPSystem res = null;

            // A null or empty set gives null.
            if (connectors == null || connectors.Size == 0)
            {
                return null;
            }

            var systemList = new List<MEPSystem>();
            foreach (Connector i in connectors)
            {
                // Only mechanical or piping systems that report IsWellConnected become candidates.
                // A system shared by several connectors is added once per connector, which does
                // not change which one wins.
                MEPSystem system = i.MEPSystem;
                if (system != null)
                {
                    MechanicalSystem mechanicalSystem = system as MechanicalSystem;
                    if (mechanicalSystem != null)
                    {
                        if (mechanicalSystem.IsWellConnected)
                        {
                            systemList.Add(system);
                        }
                    }
                    else
                    {
                        PipingSystem pipingSystem = system as PipingSystem;
                        if (pipingSystem != null && pipingSystem.IsWellConnected)
                        {
                            systemList.Add(system);
                        }
                    }
                }
            }
            int sysCnt = systemList.Count;

            if (sysCnt != 0)
            {
                // The candidate with the most elements wins, and with equal counts the first found
                // stays. Because the comparison is strictly greater than zero at the start, a
                // candidate with no elements is never chosen. Example: candidates with 5 and 12
                // elements give the 12-element system.
                int maxElementCount = 0;
                foreach (MEPSystem j in systemList)
                {
                    if ( j.Elements.Size > maxElementCount )
                    {
                        res = j;
                        maxElementCount = j.Elements.Size;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 将一个连接管理中的所有连接件的积面和移动方向采用与一个连接件相同的规格
        /// </summary>
        /// <param name="connModify">需修正字段的连接件</param>
        /// <param name="connRef">连接件的参考</param>
        public static void MatchConnector(Connector connModify, Connector connRef)
        {
            // The round test is made on the connector being changed, not on the reference; round
            // connectors copy only the radius.
            if (DbUtils.IsRound(connModify))
            {
                connModify.Radius = connRef.Radius;
            }
            else
            {
                // If the two X axes are parallel in either direction, width and height are copied
                // as they are; otherwise they are swapped. Example: a 400-wide, 200-high reference
                // and a connector turned 90° give connModify width 200 and height 400.
                XYZ dirRef = connRef.CoordinateSystem.BasisX;
                XYZ dirModify = connModify.CoordinateSystem.BasisX;


                /// 奇怪，不知道这个是哪个高手发现的，
                /// 矩形风管只要我们选择了正确的宽高就行了，Revit能够自动判定哪一边是宽，哪一边是高
                /// let it be, 就在这里修正它
                if (GeUtils.IsParallel(dirModify, dirRef))
                {
                    connModify.Width = connRef.Width;
                    connModify.Height = connRef.Height;
                }
                else
                {
                    connModify.Height = connRef.Width;
                    connModify.Width = connRef.Height;
                }
            }
        }

        ///<summary>
        /// 对专业对象的连接件进行统一的设定
        ///</summary>
        ///<remarks>
        /// <para>该方法不能对Rect进行宽、高値设定，因为不知道其宽高走向是什么，具体见函数MatchConnector</para>
        ///</remarks>
        ///<param name="connector">连接对象</param>
        ///<param name="WidthOrDia">宽度或直径</param>
        /// <param name="Height">高度,给定其初値为－1</param>
        public static void SetConnectorSize(Connector connector, double WidthOrDia, double Height)
        {
            if (DbUtils.IsRound(connector))
            {
                // The diameter is halved into a radius, and Height is ignored for round
                // connectors.
                connector.Radius = WidthOrDia / 2;
            }
            else
            {
                // The connector's current shape picks the assignment: if it is taller than wide,
                // the arguments are swapped. Example: a 200 by 400 connector called with (500,
                // 250) becomes width 250, height 500 and stays taller than wide.
                if (connector.Width < connector.Height)
                {
                    connector.Width = Height;
                    connector.Height = WidthOrDia;
                }
                else
                {
                    connector.Width = WidthOrDia;
                    connector.Height = Height;
                }
            }
        }

        /// <summary>
        /// 测试elem属于某专业类别
        /// </summary>
        /// <remarks>
        /// <para>对于风管，一个有效的类别是风管(Ducts)</para>
        /// <para>对于风管管件，一个有效的类别是风管管件(DuctFittings)</para>
        /// <para>对于风管附件，一个有效的类别是风管配件(DuctAccessory)</para>
        /// <para>对于风口，一个有效的类别是风管终端(DuctTerminal)</para>
        /// <para>对于水管，一个有效的类别是管道(PipeSegments)</para>
        /// <para>对于水管管件，一个有效的类别是管道管件(PipeFittings)</para>
        /// <para>对于水管附件，一个有效的类别是风管配件(PipeAccessory)</para>
        /// <para>对于风机，一个有效的类别是机械设备(MechanicalEquipment)</para>
        /// </remarks>
        /// <param name="elem">要进行类别判别的元素</param>
        /// <param name="buildInCat">将提供一个枚举类型，Document.BuildInCategories</param>
        public static bool TestCategory(Element elem, BuiltInCategory buildInCat)
        {
            if (elem == null)
            {
                return false;
            }

            // The category is looked up in the element's own document settings, so both ids come
            // from the same document; a null element has already returned false.
            Categories cgs = elem.Document.Settings.Categories;
            Category c = cgs[buildInCat];

            if (elem.Category.Id == c.Id)
                return true;
            else
                return false;
		}

		/// <summary>
		/// Each of these wrappers passes one built-in category to TestCategory and inherits its
		/// null handling.
		/// </summary>
		public static bool IsDuct( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_DuctCurves );
		}

		public static bool IsDuctFitting( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_DuctFitting );
		}

		public static bool IsDuctAccessory( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_DuctAccessory );
		}

		public static bool IsDuctTerminal( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_DuctTerminal );
		}

		public static bool IsPipe( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_PipeCurves );
		}

		public static bool IsPipeFitting( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_PipeFitting );
		}

		public static bool IsPipeAccessory( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_PipeAccessory );
		}

		public static bool IsMechanicalEquipment( Element element )
		{
			return TestCategory( element, BuiltInCategory.OST_MechanicalEquipment );
		}

        /// <summary>
        /// 检测元素是否中包含某一参数
        /// </summary>
        /// <remarks>
        /// 检测元素属性字段中是否有所选的属性参数系附属名称
        /// </remarks>
        /// <param name="elem">
        /// 被检测的元素
        /// <para>Autodesk.Revit.DB.Element类型</para>
        /// </param>
        /// <param name="parameterId">
        /// 属性参数ID的枚举类型
        /// <para>Autodesk.Revit.DB.BuiltInParameter类型</para>
        /// </param>
        /// <returns>
        /// 是否存在这一内置参数
        /// <list type="bullet">
        /// <item>
        /// <description>true：此参数存在</description>
        /// </item>
        /// <item>
        /// <description>false：此参数不存在</description>
        /// </item>
        /// </list>
        /// </returns>
        public static bool HasParameter(Element elem, BuiltInParameter parameterId)
        {
            // True whenever get_Parameter returns any parameter, whether or not it holds a value.
            Parameter parameter = elem.get_Parameter(parameterId);
            return (null != parameter);
        }

        /// <summary>
        /// 检测元素是否中包含某一参数
        /// </summary>
        /// <remarks>
        /// 检测元素属性字段中是否有所选的属性参数系附属名称
        /// </remarks>
        /// <param name="elem">
        /// 被检测的元素
        /// <para>Autodesk.Revit.DB.Element类型</para>
        /// </param>
        /// <param name="paramName">属性参数名称</param>
        /// <returns>
        /// 是否存在这一参数
        /// <list type="bullet">
        ///     <item>
        ///         <description>true：此参数存在</description>
        ///     </item>
        ///     <item>
        ///         <description>false：此参数不存在</description>
        ///     </item>
        /// </list>
        /// </returns>
        public static bool HasParameter(Element elem, string paramName)
        {
            // The same check, matching the parameter by name.
            Parameter parameter = elem.get_Parameter(paramName);
            return (null != parameter);
        }

        /// <summary>
        /// 取得元素参数的值，如果这个参数不是字符串类型
        /// </summary>
        /// <remarks>
        /// 若没有该项参数，会返回一个长度为0的研空字符串
        /// </remarks>
        /// <param name="elem">选定的元素</param>
        /// <param name="parameterId">参数ID</param>
        /// <returns>返回选定的属性值，是研个string</returns>
        public static string GetElementParameterValue(Element elem, BuiltInParameter parameterId)
        {
            // A missing parameter gives an empty string; otherwise the value comes from
            // Parameter.AsString.
            Parameter para = elem.get_Parameter(parameterId);
            if (para == null)
                return "";
            else
                return para.AsString();
        }
	}
}
