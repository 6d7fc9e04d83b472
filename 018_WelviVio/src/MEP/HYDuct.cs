/*
 * Rectangular duct segment that also owns a sorted set of taper pieces, each linked as a branch
 * with this duct as Previous and a Place one level down. Adding to a system and numbering walk the
 * base links and then the tapers. Both flow methods replace the base ones and sum only Next and
 * the tapers, leaving Side1 and Side2 out of the total.
 */
using System.Collections.Generic;
namespace WelviVio.MEP
{
    public class HYDuct : HYTube
    {
        public HYDuct()
        {
            this.Name = "管段";
            // Width 800 and height 320, in the shape, width, height order that HYDuctSpecification
            // also uses.
            this.Size = new HYTubeSize(HYTubeShape.Rectangular, 800, 320);
        }

        /// <summary>
        /// 添加变径段
        /// </summary>
        /// <param name="taper"></param>
        /// <returns></returns>
        public bool AddTaper(HYDuctTaper taper)
        {
            if (null == m_tapers)
            {
                m_tapers = new SortedSet<HYDuctTaper>();                
            }
            // A taper that compares equal to one already held is not added, but it is still linked
            // to this duct below and true is returned.
            m_tapers.Add(taper);
            taper.Previous = this;
            taper.Place = HYComponent.Down(Place);
            return true;
        }
        /// <summary>
        /// 变径段
        /// </summary>
        SortedSet<HYDuctTaper> m_tapers;

        /// <summary>
        /// 是否有变径
        /// </summary>
        public bool HasTaper { get { return null != m_tapers && m_tapers.Count > 0; } }

        /// <summary>
        /// 变径段集合。
        /// </summary>
        public ICollection<HYDuctTaper> Tapers
        {
            get
            {
                // Null until the first AddTaper call.
                return m_tapers;
            }
        }

        /// <summary>
        /// 添加变径段到系统之中
        /// </summary>
        /// <param name="hySystem"></param>
        public override void AddToSystem(HYSystem hySystem)
        {
            base.AddToSystem(hySystem);
            if (this.HasTaper)//配置变径段
            {
                foreach (var spec in m_tapers)
                {
                    spec.AddToSystem(hySystem);
                }
            }
        }

        public override void RebuildIndex(ref int index)
        {
            // Numbering order is this duct, its Next subtree, its sides, then each taper in sorted
            // order.
            base.RebuildIndex(ref index);
            if (this.HasTaper)//配置变径段
            {
                foreach (var spec in m_tapers)
                {
                    spec.RebuildIndex(ref index);
                }
            }
        }
        public override void ReAllocateFlow()
        {
            double next = 0;
            if (m_Next != null)
            {
                m_Next.ReAllocateFlow();
                next = m_Next.Flow;
            }

            double ts = 0;
            if (this.HasTaper)
            {
                foreach (var t in m_tapers)
                {
                    t.ReAllocateFlow();
                    ts += t.Flow;
                }
            }
            {
                var sum= next + ts;
                // Raised only, as in the base ReAllocateFlow.
                if(Flow< sum)
                {
                    Flow = sum;
                }
            }
        }
        /// <summary>
        /// 自末端向始端分配流量.
        /// </summary>
        public override void AllocateFlow()
        {
            double next = 0;
            if (m_Next != null)
            {
                m_Next.AllocateFlow();
                next = m_Next.Flow;
            }

            double ts = 0;
            if (this.HasTaper)
            {
                foreach (var t in m_tapers)
                {
                    t.AllocateFlow();
                    ts += t.Flow;
                }
            }
            // Overwrites Flow, e.g. Next 1200 plus tapers 300 and 200 give 1700.
            this.Flow = next + ts;
        }
        /// <summary>
        /// 计算阻力系数
        /// </summary>
        protected override void CalCoefficient()
        {
            //阻力系数
            m_Coefficient = 0;

        }
    }
}
