/*
 * Models a pipe fitting in a chain of MEP objects ordered by flow, and reports its local
 * resistance coefficient to the nearest downstream pipeline. SetNext caches that pipeline when the
 * next object is one; otherwise GetHostPipeline walks the Next links and caches the first pipeline
 * it finds. Cal runs CalCoefficient, which is empty here, and then attaches the effective
 * coefficient to the pipeline. A value set through SetCoeffient takes precedence over the computed
 * one. ReadXml and WriteXml persist both coefficients and any port specifications that are already
 * assigned.
 */
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 管道配件类，暂时用于风道及水路系统。
    /// </summary>
    public class HYFitting : HYMEPObject, IHYXmlSerial
    {
        protected const string LeftBraket = "【";
        protected const string RightBraket = "】";

        protected IHYSpecification m_InPort;
        protected IHYSpecification m_OutPort;
        protected double m_Coefficient;
        protected double m_UserCoefficient;
        protected HYPipeline m_HostPipeline;

        public double Coefficient
        {
            get
            {
                // A user value that IsZero treats as zero, within 0.00001, counts as unset. For
                // example, a user value of 0.5 returns 0.5, while a user value of 0 falls back to
                // the computed value.
                if (!WelviVio.MEP.HYMathUtility.IsZero(m_UserCoefficient, 0.00001))
                {
                    return m_UserCoefficient;
                }
                return this.m_Coefficient;
            }
            set
            {
                // Only the computed value changes here, so the getter may still return an earlier
                // user value.
                this.m_Coefficient = value;
            }
        }

        public IHYSpecification InPort
        {
            get { return m_InPort; }
            set { m_InPort = value; }
        }

        public IHYSpecification OutPort
        {
            get { return m_OutPort; }
            set { m_OutPort = value; }
        }

        public string CoefficientShowString { get; set; }

        public HYFitting() 
        {
            Name = "管件";
            m_HostPipeline = null;
            m_Coefficient = 0.0;
            m_UserCoefficient = 0.0;
            CoefficientShowString = "管件";
        }

        /// <summary>
        /// 重载设定当前管件物件的下一个物件的方法，可以在设定了下一个物件之后做一些处理。
        /// 例如获取当前管件的母管物件，便于后面的计算。
        /// </summary>
        /// <param name="nextObj">下一个物件，既后面一级的物件。指向流量流动方向的下一个物件，不是管网拓扑结构中的物件。</param>
        public override void SetNext(HYMEPObject nextObj)
        {
            base.SetNext(nextObj);
            // The pipeline is cached at once, so GetHostPipeline can skip the walk later.
            if (nextObj is HYPipeline)
            {
                m_HostPipeline = nextObj as HYPipeline;
            }
        }

        /// <summary>
        /// 获取当前管件所在的管路。
        /// </summary>
        /// <returns>返回当前管路。</returns>
        public virtual HYPipeline GetHostPipeline()
        {
            if (m_HostPipeline != null)
            {
                return m_HostPipeline;
            }
            HYMEPObject next = Next;
            // Non-pipeline objects are skipped until a pipeline is found; if the chain ends first,
            // the result is null and nothing is cached.
            while ((next != null) && (!(next is HYPipeline)))
            {
                next = next.Next;
            }
            if (next == null)
            {
                return null;
            }

            m_HostPipeline = next as HYPipeline;
            return m_HostPipeline;
        }

        /// <summary>
        /// 计算管件的局部阻力系数。
        /// </summary>
        public virtual void CalCoefficient()
        {
        }

        /// <summary>
        /// 重载重新赋下一级节点的方法。考虑到管路树的管理，没有父子关系的管件，需要额外管理节点的方法。
        /// </summary>
        /// <param name="index">参考下一级的节点编号。</param>
        public override void RebuildIndex(ref int index)
        {
            // The fitting takes no index of its own and only forwards numbering to its next
            // object.
            if (m_NextObject != null)
            {
                m_NextObject.RebuildIndex(ref index);
            }
        }

        public override void Cal(HYSystemOption option)
        {
            CalCoefficient();
            HYPipeline pipeline = GetHostPipeline();
            if (pipeline != null)
            {
                // The effective Coefficient is passed, so a user override reaches the pipeline.
                pipeline.AddAttachedObject(this, CoefficientShowString, Coefficient, false, 0);
            }
        }

        public virtual void SetCoeffient(double coef, int PartIndex = 0)
        {
            // Passing 0 clears the override.
            this.m_UserCoefficient = coef;
        }

        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            m_Coefficient = xe.GetDoubleAttribute("Coefficient", 0.0);
            m_UserCoefficient = xe.GetDoubleAttribute("UserCoefficient", 0.0);
            // The "In" and "Out" children are read only when the ports exist beforehand; otherwise
            // they are ignored.
            if (m_InPort != null)
            {
                XElement xInPort = xe.ChildElement("In");
                m_InPort.ReadXml(xInPort);
            }
            if (m_OutPort != null)
            {
                XElement xOutPort = xe.ChildElement("Out");
                m_OutPort.ReadXml(xOutPort);
            } 
        }

        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            // The effective value is written here. With a computed value of 0.3 and a user value
            // of 0.5, both attributes become 0.5, so reading back sets m_Coefficient to 0.5.
            xe.SetAttributeValue("Coefficient", Coefficient);
            xe.SetAttributeValue("UserCoefficient", m_UserCoefficient);

            if (m_InPort != null)
            {
                XElement xInPort = xe.ChildElement("In");
                m_InPort.WriteXml(xInPort);
            }
            if (m_OutPort != null)
            {
                XElement xOutPort = xe.ChildElement("Out");
                m_OutPort.WriteXml(xOutPort);
            }
        }
    }
}
