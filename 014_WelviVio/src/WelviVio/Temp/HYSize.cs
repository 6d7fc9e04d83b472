using System;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// A tee fitting that adds a side branch beside the fitting's direct path. The branch has its
    /// own port, attached object and cached host pipeline, plus a calculated side loss coefficient
    /// that a user value can override.
    /// </summary>
    public class HYDuctTee : HYDuctFitting
    {
        /// <summary>
        /// Section of the side port. The setter replaces it as a whole, while ReadXml fills the
        /// existing instance in place.
        /// </summary>
        protected HYDuctSpecification m_SidePort;//端口

        /// <summary>
        /// The object attached on the side branch. It is set only through SetSideObject, which also
        /// links that object back to this tee.
        /// </summary>
        protected HYMEPObject m_SideObject;

        /// <summary>
        /// Cache of the pipeline that hosts the side branch. SetSideObject fills it when the side
        /// object is itself a pipeline; otherwise GetSideHostPipeline fills it on first success.
        /// Nothing in this class clears it.
        /// </summary>
        protected HYPipeline m_SideHostPipeline;

        /// <summary>
        /// Holds the id read from XML until a side object is linked. After that, SideObjectId
        /// refreshes it from the live object.
        /// </summary>
        protected int m_SideObjectId;

        /// <summary>
        /// Calculated side coefficient, zeroed and recomputed by CalCoefficient.
        /// </summary>
        protected Double m_SideCoefficient;

        /// <summary>
        /// User-entered side coefficient, set through SetCoeffient with PartIndex 1. A value that
        /// IsZero accepts counts as unset, so the calculated value is used instead.
        /// </summary>
        protected Double m_UserSideCoefficient;

        //旁通管端口
        public HYDuctSpecification SidePort
        {
            get
            {
                return m_SidePort;
            }
            set
            {
                m_SidePort = value;
            }
        }

        //三通直通管计算流量
        public double OutFlow
        {
            get;
            set;
        }

        //三通旁通管计算流量
        public double SideFlow
        {
            get;
            set;
        }

        //旁通管
        public HYMEPObject Side
        {
            get
            {
                return m_SideObject;
            }
        }

        //旁通管ID
        public int SideObjectId
        {
            get
            {
                // A linked object's id takes precedence and is written back into the field, so
                // WriteXml saves the current id rather than the one loaded from XML.
                if (m_SideObject != null)
                    m_SideObjectId = m_SideObject.Id;
                return m_SideObjectId;
            }
        }

        //旁通管阻力系数
        public double SideCofficient
        {
            get
            {
                // Any nonzero user value wins. For example, user 0.3 and calculated 0.8 return
                // 0.3, while user 0 and calculated 0.8 return 0.8.
                if (!WelviVio.MEP.HYMathUtility.IsZero(m_UserSideCoefficient))
                    return m_UserSideCoefficient;
                return m_SideCoefficient;
            }
            set
            {
                // The setter writes only the calculated value. With a user override of 0.3 in
                // place, setting 0.5 still reads back as 0.3.
                m_SideCoefficient = value;
            }
        }

        //直通管组装角度
        public double Angle
        {
            get;
            set;
        }

        //旁通管组装角度
        public double SideAngle
        {
            get;
            set;
        }

        //是否合流三通
        public bool IsConfluence
        {
            get;
            set;
        }

        //旁通管阻力系数显示文字
        public string SideCoefficientShowString
        {
            get;
            set;
        }

        public HYDuctTee()
        {
            Name = "风管三通";
            m_SidePort = new HYDuctSpecification(HYShapeProfile.Rectangular, 800, 320);
            m_SideCoefficient = 0.0;
            m_UserSideCoefficient = 0.0;
            Angle = 0.0;
            // Default geometry puts the side branch at π/2 against a direct Angle of 0. These
            // values differ, so the equal-angle shortcuts in the coefficient methods are skipped
            // unless the angles are changed.
            SideAngle = Math.PI / 2;
            IsConfluence = false;
            // Placeholder labels. Cal replaces them with versions prefixed by the fitting's Name.
            CoefficientShowString = "三通直通管";
            SideCoefficientShowString = "三通旁通管";
        }

        /// <summary>
        /// 设置旁通管
        /// </summary>
        public virtual void SetSideObject(HYMEPObject sideObj)
        {
            // A null argument is ignored and leaves any existing side link in place.
            if (sideObj is null)
                return;

            m_SideObject = sideObj;
            m_SideObjectId = sideObj.Id;
            // The side object's Previous points back to this tee, and its Place is derived from
            // this tee's Place through HYMEPObject.Down.
            m_SideObject.Previous = this;
            m_SideObject.Place = HYMEPObject.Down(Place);

            // A pipeline side object becomes the host directly, so GetSideHostPipeline does not
            // need to search.
            if (m_SideObject is HYPipeline)
                m_SideHostPipeline = m_SideObject as HYPipeline;
        }

        /// <summary>
        /// 获取旁通管宿主段
        /// </summary>
        public virtual HYPipeline GetSideHostPipeline()
        {
            // A cached host is returned without re-walking the chain.
            if (m_SideHostPipeline != null)
                return m_SideHostPipeline;

            HYMEPObject subObj = Side;
            // Follows Next links from the side object until the first pipeline. For example, side
            // object A followed by B followed by pipeline P yields P.
            while (subObj != null && !(subObj is HYPipeline))
                subObj = subObj.Next;

            // When no pipeline is found, null is returned and nothing is cached, so the next call
            // searches again.
            if (subObj is null)
                return null;

            m_SideHostPipeline = subObj as HYPipeline;

            return m_SideHostPipeline;
        }

        /// <summary>
        /// 给阻力系数赋值
        /// </summary>
        /// <param name="coef">阻力系数</param>
        /// <param name="PartIndex">当前部件索引，0直通管，1旁通管</param>
        public override void SetCoeffient(double coef, int PartIndex = 0)
        {
            // Index 1 stores the side override here. Index 0 and every other index are handled by
            // the base fitting.
            switch (PartIndex)
            {
                case 0:
                    base.SetCoeffient(coef, PartIndex);
                    break;
                case 1:
                    m_UserSideCoefficient = coef;
                    break;

                default:
                    base.SetCoeffient(coef, PartIndex);
                    break;
            }
        }

        /// <summary>
        /// 计算直通管阻力系数
        /// </summary>
        protected virtual double CalDirectCoefficient()
        {
            //当前直通管
            HYDuctStraight plDirect = GetHostPipeline() as HYDuctStraight;

            //旁通管
            HYDuctStraight plSide = GetSideHostPipeline() as HYDuctStraight;

            //上游风管段
            HYDuctStraight duct = GetPreviousPipeline() as HYDuctStraight;
            // The sections are cast to duct specifications so their Area can feed the diverging
            // formulas below.
            HYDuctSpecification curSpec = plDirect.Section as HYDuctSpecification;
            HYDuctSpecification preSpec = duct.Section as HYDuctSpecification;
            // Converging case: upstream, direct and side velocities and flows, plus both angles,
            // go to the same function that CalSideCoefficient uses. There the direct and side
            // arguments are swapped and the last flag is false instead of true.
            if (IsConfluence)
            {
                return Hydrokinetics.HeLiuSanTongDragLocalIndex(duct.Velocity, duct.Flow,
                    plDirect.Velocity, plDirect.Flow,
                    plSide.Velocity, plSide.Flow,
                    Angle, SideAngle, true);
            }
            else
            {
                // Equal angles, checked with the default tolerance, return a fixed value: 1.0 for
                // round and 0.5 otherwise.
                if (WelviVio.MEP.HYMathUtility.IsEqual(Angle, SideAngle))
                {
                    if (IsRound)
                        return 1.0;
                    else
                        return 0.5;
                }

                // Otherwise the formulas named for 90 take upstream flow and area with direct flow
                // and area, and IsRound selects the circular or rectangular variant.
                if (IsRound)
                {
                    return Hydrokinetics.DistributaryCLR_90Circle_S(duct.Flow, preSpec.Area,
                          plDirect.Flow, curSpec.Area);
                }
                else
                {
                    return Hydrokinetics.DistributaryCLR_90Rectangle_S(duct.Flow, preSpec.Area,
                            plDirect.Flow, curSpec.Area);
                }
            }
        }

        /// <summary>
        /// 计算旁通管阻力系数
        /// </summary>
        protected virtual double CalSideCoefficient(HYDuctStraight plSide)
        {
            //当前直通管
            HYDuctStraight plDirect = GetHostPipeline() as HYDuctStraight;

            //上游风管段
            HYDuctStraight duct = GetPreviousPipeline() as HYDuctStraight;

            // Same function as the direct case, with the side and direct arguments swapped and the
            // final flag false.
            if (IsConfluence)
            {
                return Hydrokinetics.HeLiuSanTongDragLocalIndex(duct.Velocity, duct.Flow,
                    plSide.Velocity, plSide.Flow,
                    plDirect.Velocity, plDirect.Flow,
                    Angle, SideAngle, false);
            }
            else
            {
                // This check uses an explicit tolerance of 0.01. Equal angles return 1.0 for round
                // and 0.25 otherwise.
                if (WelviVio.MEP.HYMathUtility.IsEqual(Angle, SideAngle, 0.01))
                {
                    if (IsRound)
                        return 1.0;
                    else
                        return 0.25;
                }

                if (IsRound)
                {
                    // Only round fittings branch on Angle: greater than π/2 selects the function
                    // named for 45, anything else the one named for 90. For example, the default
                    // Angle of 0 selects the 90 variant. Rectangular fittings always use the 90
                    // variant.
                    if (Angle > Math.PI / 2)
                        return Hydrokinetics.DistributaryCLR_45Circle_B(duct.Flow, duct.Section.Area,
                        plSide.Flow, plSide.Section.Area);
                    return Hydrokinetics.DistributaryCLR_90Circle_B(duct.Flow, duct.Section.Area,
                         plSide.Flow, plSide.Section.Area);
                }
                else
                {
                    return Hydrokinetics.DistributaryCLR_90Rectangle_B(duct.Flow, duct.Section.Area,
                             plSide.Flow, plSide.Section.Area);
                }
            }
        }

        public override void CalCoefficient()
        {
            // Both calculated values are zeroed first, so a part with a user override keeps 0 as
            // its calculated value while its getter returns the override.
            m_Coefficient = 0.0;
            m_SideCoefficient = 0.0;
            // The side host is fetched once and passed in. This lets CalSideCoefficient work on
            // any given segment, which HYDuctCross relies on for its second branch.
            HYDuctStraight plSide = GetSideHostPipeline() as HYDuctStraight;
            // Each coefficient is calculated only when no user value is set for that part.
            if (WelviVio.MEP.HYMathUtility.IsZero(m_UserCoefficient))
                m_Coefficient = CalDirectCoefficient();
            if (WelviVio.MEP.HYMathUtility.IsZero(m_UserSideCoefficient))
                m_SideCoefficient = CalSideCoefficient(plSide);
        }

        public override void Cal(HYSystemOption option)
        {
            HYPipeline plDirect = GetHostPipeline();
            HYDuctStraight plSide = GetSideHostPipeline() as HYDuctStraight;
            // Both hosts are required. If either is missing, nothing is calculated or attached,
            // and the show strings keep their previous text.
            if (plDirect is null || plSide is null)
                return;
            CalCoefficient();
            // The Name is prefixed in brackets so each attached entry shows which fitting it comes
            // from.
            CoefficientShowString = "【" + Name + "】直通管";
            SideCoefficientShowString = "【" + Name + "】旁通管";
            //对宿主段给自身赋值
            plDirect.AddAttachedObject(this, CoefficientShowString, Coefficient);
            // The side entry uses PartIndex 1, the same index SetCoeffient uses for the side part.
            // The getter supplies the user override when one is set.
            plSide.AddAttachedObject(this, SideCoefficientShowString, SideCofficient, PartIndex: 1);
        }

        public override void RebuildIndex(ref int index)
        {
            // The side chain is numbered after whatever the base call numbers, continuing from the
            // index that call advanced.
            base.RebuildIndex(ref index);
            if (m_SideObject != null)
                m_SideObject.RebuildIndex(ref index);
        }

        public override void ReAllocateFlow()
        {
            // After the base call, the side object's recalculated Flow is added to this fitting's
            // Flow. For example, 1200 after the base plus a side flow of 300 gives 1500. With no
            // side object, Flow is unchanged.
            base.ReAllocateFlow();

            double sideFlow = 0.0;

            if (m_SideObject != null)
            {
                m_SideObject.ReAllocateFlow();
                sideFlow = m_SideObject.Flow;
            }
            Flow += sideFlow;
        }

        public override void ReadXml(System.Xml.Linq.XElement xe)
        {
            base.ReadXml(xe);

            // Goes through the setter, which writes only the calculated value; the user override
            // is restored from its own attribute, so a recalculation keeps it.
            SideCofficient = XElementExterns.GetDoubleAttribute(xe, "SideCofficient");
            m_UserSideCoefficient = XElementExterns.GetDoubleAttribute(xe, "UserSideCoefficient");
            // The stored id stands until SetSideObject links an object.
            m_SideObjectId = XElementExterns.GetIntAttribute(xe, "SideObjectId");
            var xe1 = XElementExterns.ChildElement(xe, "Side");
            // The side port is read into the existing specification from the child element named
            // "Side".
            m_SidePort.ReadXml(xe1);
        }

        public override void WriteXml(System.Xml.Linq.XElement xe)
        {
            base.WriteXml(xe);

            // SideCofficient is written through its getter, so it saves the effective value (the
            // override when one is set), while the user value is saved separately. SideObjectId
            // likewise refreshes from the linked object before saving.
            xe.SetAttributeValue(XName.Get("SideCofficient"), SideCofficient);
            xe.SetAttributeValue(XName.Get("UserSideCoefficient"), m_UserSideCoefficient);
            xe.SetAttributeValue(XName.Get("SideObjectId"), SideObjectId);
            var xe1 = XElementExterns.ChildElement(xe, "Side");
            m_SidePort.WriteXml(xe1);
        }
    }

    /// <summary>
    /// 风管四通
    /// </summary>
    public class HYDuctCross : HYDuctTee
    {
        /// <summary>
        /// The second side branch mirrors the tee's side fields: port, id, attached object, cached
        /// host, and calculated and user coefficients.
        /// </summary>
        protected HYDuctSpecification m_Side2Port;//端口

        protected int m_Side2ObjectId;

        protected HYMEPObject m_Side2Object;

        protected HYPipeline m_Side2HostPipeline;

        protected Double m_Side2Coefficient;

        protected Double m_UserSide2Coefficient;

        //旁通管2计算流量
        public double Side2Flow
        {
            get;
            set;
        }

        //旁通管2
        public HYMEPObject Side2
        {
            get
            {
                return m_Side2Object;
            }
        }

        /// <summary>
        /// 旁通管2标识
        /// </summary>
        public int Side2ObjectId
        {
            get
            {
                // Same rule as SideObjectId: a linked object's id is written back before
                // returning.
                if (m_Side2Object != null)
                    m_Side2ObjectId = m_Side2Object.Id;
                return m_Side2ObjectId;
            }
        }

        /// <summary>
        /// 旁通管2阻力系数
        /// </summary>
        public double Side2Cofficient
        {
            get
            {
                // Same override rule as the first side: any nonzero user value replaces the
                // calculated one.
                if (!WelviVio.MEP.HYMathUtility.IsZero(m_UserSide2Coefficient))
                    return m_UserSide2Coefficient;
                return m_Side2Coefficient;
            }
            set
            {
                m_Side2Coefficient = value;
            }
        }

        //旁通管端口2
        public HYDuctSpecification Side2Port
        {
            get
            {
                return m_Side2Port;
            }
            set
            {
                m_Side2Port = value;
            }
        }

        //旁通管2组装角度RAD
        public double Side2Angle { get; set; }

        //旁通管2阻力系数显示文字
        public string Side2CoefficientShowString { get; set; }

        public HYDuctCross() : base()
        {
            // The base constructor has already set the tee defaults. Here the name is replaced and
            // only the second port and its angle are added.
            Name = "四通";
            m_Side2Port = new HYDuctSpecification(HYShapeProfile.Rectangular, 800, 320);
            Side2Angle = Math.PI / 2;
        }

        /// <summary>
        /// 设置旁通管2
        /// </summary>
        public void SetSide2Object(HYMEPObject mepObj)
        {
            if (mepObj is null)
                return;

            // Mirrors SetSideObject for the second branch, including the back link and the direct
            // host when the object is itself a pipeline.
            m_Side2Object = mepObj;
            m_Side2ObjectId = m_Side2Object.Id;
            m_Side2Object.Previous = this;
            m_Side2Object.Place = HYMEPObject.Down(Place);

            if (m_Side2Object is HYPipeline)
                m_Side2HostPipeline = m_Side2Object as HYPipeline;
        }

        /// <summary>
        /// 获取旁通管2宿主段
        /// </summary>
        public virtual HYPipeline GetSide2HostPipeline()
        {
            if (m_Side2HostPipeline != null)
                return m_Side2HostPipeline;

            HYMEPObject subObj = Side2;
            // Same forward search as GetSideHostPipeline, starting from the second side object.
            while (subObj != null && !(subObj is HYPipeline))
                subObj = subObj.Next;

            if (subObj is null)
                return null;

            m_Side2HostPipeline = subObj as HYPipeline;

            return m_Side2HostPipeline;
        }

        /// <summary>
        /// 设置阻力系数
        /// </summary>
        /// <param name="coef">阻力系数</param>
        /// <param name="PartIndex">当前部件的索引，0直通管，1旁通管，2旁通管2</param>
        public override void SetCoeffient(double coef, int PartIndex = 0)
        {
            // Index 2 is stored here. Indexes 0 and 1 go to the tee, which keeps 1 itself and
            // passes any other index on to its base.
            switch (PartIndex)
            {
                case 0:
                    base.SetCoeffient(coef, PartIndex);
                    break;
                case 1:
                    base.SetCoeffient(coef, PartIndex);
                    break;
                case 2:
                    m_UserSide2Coefficient = coef;
                    break;

                default:
                    base.SetCoeffient(coef, PartIndex);
                    break;
            }
        }

        /// <summary>
        /// 计算直通管阻力系数
        /// </summary>
        protected override double CalDirectCoefficient()
        {
            //当前直通管
            HYDuctStraight plDirect = GetHostPipeline() as HYDuctStraight;

            //旁通管
            HYDuctStraight plSide = GetSideHostPipeline() as HYDuctStraight;

            //旁通管2
            HYDuctStraight plSide2 = GetSide2HostPipeline() as HYDuctStraight;

            //上游风管段
            HYDuctStraight duct = GetPreviousPipeline() as HYDuctStraight;
            // Converging case: the side branch with the larger flow is used, with its own angle
            // passed first and the flag false. For example, side 300 and side2 500 selects side2;
            // a tie also selects side2.
            if (IsConfluence)
            {
                if (plSide.Flow > plSide2.Flow)
                {
                    return Hydrokinetics.HeLiuSanTongDragLocalIndex(duct.Velocity, duct.Flow,
                    plDirect.Velocity, plDirect.Flow,
                    plSide.Velocity, plSide.Flow,
                    SideAngle, Side2Angle, false);
                }
                else
                {
                    return Hydrokinetics.HeLiuSanTongDragLocalIndex(duct.Velocity, duct.Flow,
                    plDirect.Velocity, plDirect.Flow,
                    plSide2.Velocity, plSide2.Flow,
                    Side2Angle, SideAngle, false);
                }
            }
            else
            {
                // Diverging has no equal-angle shortcut here and always uses the formulas named
                // for 90, with sections taken straight from the segments.
                if (IsRound)
                {
                    return Hydrokinetics.DistributaryCLR_90Circle_S(duct.Flow, duct.Section.Area,
                      plDirect.Flow, plDirect.Section.Area);
                }
                else
                {
                    return Hydrokinetics.DistributaryCLR_90Rectangle_S(duct.Flow, duct.Section.Area,
                              plDirect.Flow, plDirect.Section.Area);
                }
            }
        }

        /// <summary>
        /// 计算阻力系数
        /// </summary>
        public override void CalCoefficient()
        {
            // The base call computes the direct coefficient through this class's override and the
            // first side through the tee formula. The second side follows below.
            base.CalCoefficient();

            HYDuctStraight plSide2 = GetSide2HostPipeline() as HYDuctStraight;
            // The second branch reuses the tee's side-branch formula with its own segment.
            if (WelviVio.MEP.HYMathUtility.IsZero(m_UserSide2Coefficient))
                m_Side2Coefficient = CalSideCoefficient(plSide2);
        }

        public override void Cal(HYSystemOption option)
        {
            // The second host is checked first. If it is missing, nothing is done at all,
            // including the direct and first-side work in the base.
            HYPipeline plSide2 = GetSide2HostPipeline();
            if (plSide2 is null)
                return;
            // The base attaches the direct and first-side entries, and the second side is then
            // attached with PartIndex 2 to match SetCoeffient.
            base.Cal(option);
            Side2CoefficientShowString = "【" + Name + "】旁通管2";
            plSide2.AddAttachedObject(this, Side2CoefficientShowString, Side2Cofficient, PartIndex: 2);
        }

        /// <summary>
        /// 重设编号索引
        /// </summary>
        public override void RebuildIndex(ref int index)
        {
            // Numbering order is the base, then the first side chain, then the second side chain.
            base.RebuildIndex(ref index);
            if (m_Side2Object != null)
                m_Side2Object.RebuildIndex(ref index);
        }

        /// <summary>
        /// 重新分配流量
        /// </summary>
        public override void ReAllocateFlow()
        {
            // The base adds the first side's flow, and the second side's flow is added after it.
            // For example, 1500 after the base plus 200 gives 1700.
            base.ReAllocateFlow();

            double side2Flow = 0.0;

            if (m_Side2Object != null)
            {
                m_Side2Object.ReAllocateFlow();
                side2Flow = m_Side2Object.Flow;
            }
            Flow += side2Flow;
        }

        public override void ReadXml(System.Xml.Linq.XElement xe)
        {
            base.ReadXml(xe);

            // Same restore order as the tee: the calculated value through the setter, then the
            // user override from its own attribute.
            Side2Cofficient = XElementExterns.GetDoubleAttribute(xe, "Side2Cofficient");
            m_UserSide2Coefficient = XElementExterns.GetDoubleAttribute(xe, "UserSide2Coefficient");
            m_Side2ObjectId = XElementExterns.GetIntAttribute(xe, "Side2ObjectId");
            var xe1 = XElementExterns.ChildElement(xe, "Side2");
            m_Side2Port.ReadXml(xe1);
        }

        public override void WriteXml(System.Xml.Linq.XElement xe)
        {
            base.WriteXml(xe);

            // As in the tee, the getters save the effective coefficient and the refreshed id.
            xe.SetAttributeValue(XName.Get("Side2Cofficient"), Side2Cofficient);
            xe.SetAttributeValue(XName.Get("UserSide2Coefficient"), m_UserSide2Coefficient);
            xe.SetAttributeValue(XName.Get("Side2ObjectId"), Side2ObjectId);
            var xe1 = XElementExterns.ChildElement(xe, "Side2");
            m_Side2Port.WriteXml(xe1);
        }
    }
}
