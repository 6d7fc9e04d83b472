/*
 * Base node of a duct or pipe network laid out as a tree. Each component points upstream through
 * Previous and downstream through Next plus two side branches. SetNext and SetSide fill both ends
 * of a link and give a branch a Place one level lower. Flow, numbering and system membership come
 * from recursive walks over these links: the flow methods visit children first and sum upward,
 * while AddToSystem and RebuildIndex go from this node toward the ends.
 */
using WelviVio.Temp;
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace WelviVio.MEP
{
    public abstract class HYComponent : IXmlSerializable
    {
        #region Protected Filed
        protected string m_Name;
        /// <summary>
        /// Set by the upstream component's SetNext or SetSide, or by the Previous setter.
        /// </summary>
        protected HYComponent m_Previous;
        protected HYComponent m_Next;
        protected HYComponent m_Side1;
        protected HYComponent m_Side2;
        protected HYTubeSize m_Size = new HYTubeSize();
        #endregion
        #region Property

        /// <summary>
        /// 构件标识
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 构件名称
        /// </summary>
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// 处在系统中的相对位置
        /// </summary>
        public HYBranchPlace Place { get; set; }

        /// <summary>
        /// 索引，在系统中的编号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 断面尺寸
        /// </summary>
        public HYTubeSize Size
        {
            get { return m_Size; }
            set
            {
                m_Size = value;
            }
        }
        /// <summary>
        /// 流量
        /// </summary>
        public double Flow { get; set; }

        public virtual string GetShowString()
        {
            // Joins the name and index with nothing between, e.g. Name "管段" and Index 3 give
            // "管段3".
            return this.Name + this.Index.ToString();
        }
        #endregion
        #region Relations
        /// <summary>
		/// 上游出点
		/// </summary>
		public HYComponent Previous { get { return m_Previous; }
            // Only this side of the link is written; the upstream component's Next or Side fields
            // are left as they were.
            set { m_Previous = value; } }
        /// <summary>
        /// 下游入点
        /// </summary>
        public HYComponent Next { get { return m_Next; } }
        /// <summary>
        /// 支管一
        /// </summary>
        public HYComponent Side1 { get { return m_Side1; } }
        /// <summary>
        /// 支管二
        /// </summary>
        public HYComponent Side2 { get { return m_Side2; } }

        /// <summary>
        /// 是否末端。设定的下游流量入点个数是0
        /// </summary>
        public bool IsTerminal
        {
            // Only Next is checked, so a component whose sole children are side branches still
            // counts as terminal.
            get { return null == m_Next; }
        }
        #endregion

        /// <summary>
        /// 控制情况，向上相对位置上升
        /// </summary>
        /// <param name="p">原本相对位置</param>
        /// <returns></returns>
        public static HYBranchPlace Up(HYBranchPlace p)
        {

            // SideSide moves up to Side, and every other place, Side included, moves up to Main.
            if (HYBranchPlace.SideSide == p)
                return HYBranchPlace.Side;
            return HYBranchPlace.Main;
        }

        /// <summary>
        /// 控制情况，相对位置下降
        /// </summary>
        /// <param name="p">原本相对位置</param>
        /// <returns></returns>
        public static HYBranchPlace Down(HYBranchPlace p)
        {
            // Main moves down to Side, and every other place, Side included, moves down to
            // SideSide.
            if (HYBranchPlace.Main == p)
                return HYBranchPlace.Side;
            return HYBranchPlace.SideSide;
        }

        /// <summary>
        /// 设置下游，同时更改下游构件的相对位置
        /// </summary>
        /// <param name="next">下游构件</param>
        public void SetNext(HYComponent next)
        {
            m_Next = next;
            if (next != null)
            {
                next.m_Previous = this;
                next.Place = this.Place;
            }
        }
        /// <summary>
        /// 设置支管构件，同时更改支管构建的相对位置
        /// </summary>
        /// <param name="side">支管构建</param>
        /// <param name="index">支管构件编号0:Side,1:SideSide</param>
        public void SetSide(HYComponent side, int index = 0)
        {
            // An index other than 0 or 1 stores no link, yet the side still gets its Previous and
            // Place set below.
            switch (index)
            {
                case 0:
                    m_Side1 = side;
                    break;
                case 1:
                    m_Side2 = side;
                    break;
            }

            if (side != null)
            {
                side.m_Previous = this;
                // Branches sit one level lower, e.g. a branch off a Main component becomes Side,
                // and one off a Side or SideSide component becomes SideSide.
                side.Place = HYComponent.Down(this.Place);
            }
        }

        /// <summary>
        /// 使用递归将管段增加到系统之中.
        /// </summary>
        /// <param name="hySystem">待添加的系统</param>
        public virtual void AddToSystem(HYSystem hySystem)
        {
            // Adds this component first, then walks Next, Side1 and Side2 in that order. Nothing
            // checks for a component already added, so the links must form a tree.
            hySystem.Add(this);
            if (m_Next != null)
                m_Next.AddToSystem(hySystem); //递归到末端
            if (m_Side1 != null)
                m_Side1.AddToSystem(hySystem);
            if (m_Side2 != null)
                m_Side2.AddToSystem(hySystem);

        }

        /// <summary>
        /// 重建索引
        /// </summary>
        /// <param name="index">索引数</param>
        public virtual void RebuildIndex(ref int index)
        {

            // The base walk numbers nothing itself. HYTube assigns an index and then calls this,
            // so only tubes consume numbers.
            if (m_Next != null)
                m_Next.RebuildIndex(ref index);
            if (m_Side1 != null)
                m_Side1.RebuildIndex(ref index);
            if (m_Side2 != null)
                m_Side2.RebuildIndex(ref index);
        }

        /// <summary>
        /// Like AllocateFlow, but Flow is only raised. With Flow 500 and children 300 + 100 it
        /// stays 500; with 400 + 200 it becomes 600. A component with no children keeps its Flow.
        /// </summary>
        public virtual void ReAllocateFlow()
        {
            double nextFlows = 0, side1Flows = 0, side2Flows = 0;
            if (m_Next != null)
            {
                m_Next.ReAllocateFlow();
                nextFlows = m_Next.Flow;
            }
            if (m_Side1 != null)
            {
                m_Side1.ReAllocateFlow();
                side1Flows = m_Side1.Flow;
            }
            if (m_Side2 != null)
            {
                m_Side2.ReAllocateFlow();
                side2Flows = m_Side2.Flow;
            }

            var sum = nextFlows + side1Flows + side2Flows;
            if (sum > this.Flow)
                this.Flow = sum;
        }

        /// <summary>
        /// 分配流量。该方法通过递归自动实现自末端向始端计算所需的通风量
        /// </summary>
        public virtual void AllocateFlow()
        {
            // Children are computed first so their Flow is final before summing, e.g. Next 300 and
            // Side1 200 give 500. A component with no children is set to 0 unless a subclass
            // overrides this.
            double next = 0, side1 = 0, side2 = 0;
            if (m_Next != null)
            {
                m_Next.AllocateFlow();
                next = m_Next.Flow;
            }
            if (m_Side1 != null)
            {
                m_Side1.AllocateFlow();
                side1 = m_Side1.Flow;
            }
            if (m_Side2 != null)
            {
                m_Side2.AllocateFlow();
                side2 = m_Side2.Flow;
            }

            this.Flow = next + side1 + side2;
        }

        /// <summary>
        /// Does nothing here; subclass overrides call it first and then add their own steps.
        /// </summary>
        public virtual void Cal(HYSystemOption op)
        {

        }

        #region IXmlSerializable 成员
        /// <summary>
        /// 返回当前对象 XML 架构。
        /// </summary>
        /// <returns>返回一个 XML 架构，用于描述由 System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter) 接口生成和由 System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader) 接口使用的 XML 表示形式。</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// 从对象的 XML 表示形式生成对象。
        /// </summary>
        /// <param name="reader">System.Xml.Serialization.XmlSerializer 流，由该方法从该流构造对象。</param>
        public virtual void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// 将对象转换为其 XML 表示形式。
        /// </summary>
        /// <param name="writer">System.Xml.Serialization.XmlSerializer 流，该方法用于将对象序列化。</param>
        public void WriteXml(XmlWriter writer)
        {
        }
        #endregion
    }
}
