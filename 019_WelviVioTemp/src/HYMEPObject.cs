/*
 * Models the components of a flow system as a doubly linked chain. SetNext links each object to
 * its successor, passes on its branch place and sets the back link. Recursive walks along Next
 * then renumber pipelines and carry flow back from the far end. Accessories find the pipeline they
 * belong to and register their local coefficient on it. A pipeline then sums its attached values
 * and computes velocity, dynamic pressure, friction per metre, then frictional, local and total
 * resistance. Attached objects must therefore be calculated before their pipeline. In XML, each
 * object's only link is its successor's id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// MEP构件（专业的，位置的）对象，是所有专业构件的基类，主要两点：1.主要是用来组成一个完整的环路；2.给出自身的显示名称
    /// </summary>
    public class HYMEPObject : HYObject, IHYXmlSerial
    {
        public const string XMLNode = "HYMEPObject";

        /// <summary>
        /// 分支位置
        /// </summary>
        public enum BranchPlace
        {
            /// <summary>
            /// 主分支
            /// </summary>
            Main = 0,
            /// <summary>
            /// 二分支
            /// </summary>
            Side = 1,
            /// <summary>
            /// 三分支
            /// </summary>
            SideSide = 2,
        }

        /// <summary>
        /// 无效值
        /// </summary>
        const int InvalidId = -1;
        /// <summary>
        /// 后续对象的ID
        /// </summary>
        protected int m_NextObjectId = InvalidId;

        /// <summary>
        /// 获取和设置分支位置
        /// </summary>
        public BranchPlace Place { get; set; }

        /// <summary>
        /// 顺序ID
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 流量
        /// </summary>
        public double Flow { get; set; }

        /// <summary>
        /// 获取显示字符串,会在图纸上显示
        /// </summary>
        public virtual String ShowString
        {
            get 
            { 
                // Name followed by Index; for example, Name "P" and Index 3 give "P3". A freshly
                // constructed object ends in 0.
                return Name+Index.ToString(); 
            }
        }
        #region 对象链表操作
        /// <summary>
        /// 前一个对象
        /// </summary>
        public HYMEPObject Previous { get; set; }
        /// <summary>
        /// 后置对象
        /// </summary>
        protected HYMEPObject m_NextObject = null;
        /// <summary>
        /// 下一个对象
        /// </summary>
        public HYMEPObject Next
        {
            get { return m_NextObject; }
        }

        /// <summary>
        /// 输出对象的id
        /// </summary>
        public int NextId
        {
            get
            {
                // A linked successor's current id replaces the cached one, so the value stays
                // right if that object's Id changes after SetNext. Without a successor, the cached
                // id, which ReadXml may have set, is returned.
                if (m_NextObject != null)
                {
                    m_NextObjectId = m_NextObject.Id;
                }
                return m_NextObjectId;
            }
        }

        /// <summary>
        /// 分支结束标记
        /// </summary>
        public bool IsBranchEnd
        {
            // True only when no successor is linked and the cached id is still -1.
            get { return InvalidId == NextId; }
        }
        #endregion

        /// <summary>
        /// 获取下一个较小的分支位置
        /// </summary>
        /// <param name="place"></param>
        /// <returns></returns>
        public static BranchPlace Down(BranchPlace place)
        {
            // Moves one level away from the main branch and stops at SideSide; for example, Main
            // gives Side, and SideSide stays SideSide.
            switch (place)
            {
                case BranchPlace.Main:
                    return BranchPlace.Side;
                case BranchPlace.Side:
                    return BranchPlace.SideSide;
                default:
                    return BranchPlace.SideSide;
            }
        }

        /// <summary>
        /// 获取下一个较大的分支位置
        /// </summary>
        /// <param name="place"></param>
        /// <returns></returns>
        public static BranchPlace Up(BranchPlace place)
        {
            // The reverse of Down, clamped at Main.
            switch (place)
            {
                case BranchPlace.SideSide:
                    return BranchPlace.Side;
                case BranchPlace.Side:
                    return BranchPlace.Main;
                default:
                    return BranchPlace.Main;
            }
        }

        public HYMEPObject() 
        {
            Index = 0;
            Place = BranchPlace.Main;
            Name = "实体";
            Previous = null;
            m_NextObject = null;
            m_NextObjectId = InvalidId;
        }

        /// <summary>
        /// 设定下一个后续构件
        /// </summary>
        /// <param name="nextObj"></param>
        public virtual void SetNext(HYMEPObject nextObj)
        {
            // A null argument is ignored, so SetNext cannot unlink an existing successor.
            if (nextObj == null)
            {
                return;
            }
            m_NextObject = nextObj;
            // The successor inherits this object's branch place, so linking from upstream to
            // downstream spreads one place along the chain. The Previous link set here is what
            // BuildBranch and GetPreviousPipeline walk back along.
            m_NextObject.Place = Place;// 分支传递给后续对象
            m_NextObjectId = m_NextObject.Id;
            m_NextObject.Previous = this;
        }

        /// <summary>
        /// 获取前置管道
        /// </summary>
        /// <returns></returns>
        public virtual HYPipeline GetPreviousPipeline()
        {
            HYMEPObject o = Previous;
            // Skips every object that is not a pipeline. Returns null when the start of the chain
            // is reached without finding a pipeline.
            while (o != null && !(o is HYPipeline))
            {
                o = o.Previous;
            }
            if (o == null)
            {
                return null;
            }
            return o as HYPipeline;
        }

        /// <summary>
        /// 重建索引
        /// </summary>
        /// <param name="index"></param>
        public virtual void RebuildIndex(ref int index)
        {
            // The base object takes no number and only passes the counter on. HYPipeline overrides
            // this to number itself, so only pipelines consume indexes along a chain.
            if (m_NextObject != null)
            {
                m_NextObject.RebuildIndex(ref index);
            }
        }

        /// <summary>
        /// 分配流量
        /// </summary>
        public virtual void ReAllocateFlow()
        {
            // Recurses to the end of the chain first, then copies the successor's flow, so the
            // last object's flow propagates back unchanged. For example, chain A, B, C with C at
            // 0.5 leaves B and A at 0.5. An object with no successor keeps its own Flow, and
            // recursion depth equals the chain length.
            if (m_NextObject != null)
            {
                m_NextObject.ReAllocateFlow();
                Flow = m_NextObject.Flow;
            }
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="option"></param>
        public virtual void Cal(HYSystemOption option) { }

        #region IHYXmlSerial
        /// <summary>
        /// 写入構件数據
        /// </summary>
        /// <param name="xe"></param>
        public override  void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            xe.SetAttributeValue("Index", Index);
            xe.SetAttributeValue("Name", Name);
            // NextId is used rather than the field, so the current id of the linked object is
            // written even if it changed after SetNext. The successor is not written here; this
            // id is the only link to it.
            xe.SetAttributeValue("NextObjectId", NextId);
        }

        /// <summary>
        /// 读入構件数據
        /// </summary>
        /// <param name="xe"></param>
        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            Name = xe.GetStringAttribute("Name","");
            Index = xe.GetIntAttribute("Index", 0);
            // Only the successor id is restored, and it defaults to 0 when absent. Previous and
            // Next are not set here, so NextId returns this value until SetNext links an object.
            m_NextObjectId = xe.GetIntAttribute("NextObjectId", 0);
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="xeObject"></param>
        /// <returns></returns>
        public static HYMEPObject CreateObject(XElement xeObject)
        {
            // The element is not read. Callers receive a base object with constructor defaults and
            // must call ReadXml on it themselves.
            return new HYMEPObject();
        }
        #endregion

    }

    /// <summary>
    /// 附件对象（如弯头止回阀等）
    /// </summary>
    public class HYAccessory : HYMEPObject, IHYXmlSerial
    {
        /// <summary>
        /// 所属管线
        /// </summary>
        protected HYPipeline m_HostPipeline;
        /// <summary>
        /// 前接口规格
        /// </summary>
        protected IHYSpecification m_InPort;

        /// <summary>
        /// 获取和设置局部系数
        /// </summary>
        public double Coefficient { get; set; }

        /// <summary>
        /// 前接口规格
        /// </summary>
        public IHYSpecification InPort
        {
            get { return m_InPort; }
            set { m_InPort = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HYAccessory()
        {
            Name = "附件";
            // The host is found later, either by SetNext or on first use in GetHostPipeline.
            m_HostPipeline = null;
            Coefficient = 0;
        }

        /// <summary>
        /// 读取xml
        /// </summary>
        /// <param name="xe"></param>
        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            // The attribute name must match the one used in WriteXml; when it is absent, the
            // coefficient reads as 0.
            Coefficient = xe.GetDoubleAttribute("Cofficient", 0);
        }

        /// <summary>
        /// 写入xml
        /// </summary>
        /// <param name="xe"></param>
        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            xe.SetAttributeValue("Cofficient", Coefficient);
        }

        /// <summary>
        /// 设置下一个后续构件
        /// </summary>
        /// <param name="nextObj"></param>
        public override void SetNext(HYMEPObject nextObj)
        {
            base.SetNext(nextObj);
            // An accessory directly followed by a pipeline is hosted by that pipeline. This takes
            // priority over the upstream search in GetHostPipeline.
            if (nextObj is HYPipeline)
            {
                m_HostPipeline = nextObj as HYPipeline;
            }
        }

        /// <summary>
        /// 获取所在的管道
        /// </summary>
        /// <returns></returns>
        public virtual HYPipeline GetHostPipeline()
        {
            // Once found, the host is cached, so relinking the chain afterwards does not change
            // it.
            if (m_HostPipeline != null)
            {
                return m_HostPipeline;
            }

            // 先得到前置的管道
            HYMEPObject o = Previous;
            // Otherwise walks back through Previous to the nearest upstream pipeline, skipping
            // other non-pipelines. When none exists, null is returned and nothing is cached, so
            // the search repeats on the next call.
            while (o != null && !(o is HYPipeline))
            {
                o = o.Previous;
            }
            if (o == null)
            {
                return null;
            }
            m_HostPipeline = o as HYPipeline;
            return m_HostPipeline;
        }

        /// <summary>
        /// 计算局部系数
        /// </summary>
        public virtual void CalCoefficient() { }

        /// <summary>
        /// 计算自身的局部系数,并通知管道
        /// </summary>
        /// <param name="option"></param>
        public override void Cal(HYSystemOption option)
        {
            // The coefficient is computed first so the host receives the fresh value.
            // AddAttachedObject matches entries by Id, so repeated Cal calls update one entry
            // instead of adding more. Without a host pipeline, the coefficient reaches no
            // resistance.
            this.CalCoefficient();
            HYPipeline line = GetHostPipeline();
            if (line != null)
            {
                line.AddAttachedObject(this, Name, Coefficient);
            }
        }
    }

    /// <summary>
    /// 管道附件集合类，使用List模板
    /// </summary>
    public class HYAccessories : List<HYAccessory>, IHYXmlSerial
    {
        /// <summary>
        /// 获取局部系数和
        /// </summary>
        /// <returns></returns>
        public double GetCoefficient()
        {
            // A plain sum of the members' coefficients; for example, 0.3, 0.5 and 1.2 give 2.0. An
            // empty list gives 0.
            double d = 0;
            foreach (HYAccessory a in this)
            {
                d += a.Coefficient;
            }
            return d;
        }

        #region IHYXmlSerial 成员

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="xe"></param>
        public void WriteXml(XElement xe)
        {
            // Removes the element's existing children first so that rewriting does not duplicate
            // Accessory elements. Attributes on xe are kept.
            xe.RemoveNodes();
            foreach (HYAccessory ha in this)
            {
                XElement xeo = new XElement("Accessory");
                ha.WriteXml(xeo);
                xe.Add(xeo);
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="xe"></param>
        public void ReadXml(XElement xe)
        {
            this.Clear();
            foreach (XElement child in xe.Elements("Accessory"))
            {
                // Every entry is read back as a plain HYAccessory, whatever subclass wrote it,
                // holding only the base members and Coefficient.
                HYAccessory hya = new HYAccessory();
                hya.ReadXml(child);
                this.Add(hya);
            }
        }

        #endregion
    }

    /// <summary>
    /// 管道计算类
    /// </summary>
    public class HYPipeline : HYMEPObject, IHYXmlSerial
    {
        /// <summary>
        /// 动压
        /// </summary>
        protected double m_DynamicPressure;
        /// <summary>
        /// 阻力系数
        /// </summary>
        protected double m_Coefficient;
        /// <summary>
        /// 比摩阻
        /// </summary>
        protected double m_Rm;
        /// <summary>
        /// 沿程摩擦系数
        /// </summary>
        protected double m_Lambda;
        /// <summary>
        /// 局部损失
        /// </summary>
        protected double m_ShockResistance;
        /// <summary>
        /// 沿程损失
        /// </summary>
        protected double m_FrictionalResistance;
        /// <summary>
        /// 总阻力
        /// </summary>
        protected double m_Resistance;
        /// <summary>
        /// 流速
        /// </summary>
        protected double m_Velocity;
        /// <summary>
        /// 管段规格
        /// </summary>
        protected IHYSpecification m_Section;
        
        //属性的划分如下
        //1）长度，口径
        public double Length { get; set; }
        public IHYSpecification Section
        {
            get { return m_Section; }
            set { m_Section = value; }
        }

        //2）流速
        /// <summary>
        /// 流速
        /// </summary>
        public double Velocity 
        {
            get { return m_Velocity; } 
            set { m_Velocity = value; } 
        }
        /// <summary>
        /// 雷诺数
        /// </summary>
        public double Re { get; set; }

        //3）计算结果
        /// <summary>
        /// 动压
        /// </summary>
        public double DynamicPressure { get { return m_DynamicPressure; } }
        /// <summary>
        /// 阻力系数
        /// </summary>
        public double Coefficient { get { return m_Coefficient; } }
        /// <summary>
        /// 沿程摩擦系数
        /// </summary>
        public double Lambda { get { return m_Lambda; } }
        /// <summary>
        /// 比摩阻
        /// </summary>
        public double Rm
        {
            get { return m_Rm; }
            set { m_Rm = value; }
        }
        /// <summary>
        /// 局部损失
        /// </summary>
        public double ShockResistance
        {
            get { return m_ShockResistance; }
            set { m_ShockResistance = value; }
        }
        /// <summary>
        /// 沿程损失
        /// </summary>
        public double FrictionalResistance
        {
            get { return m_FrictionalResistance; }
            set { m_FrictionalResistance = value; }
        }
        /// <summary>
        /// 总阻力
        /// </summary>
        public double Resistance
        {
            get { return m_Resistance; }
            set { m_Resistance = value; }
        }

        #region 管道附属对象
        /// <summary>
        /// 附属对象
        /// </summary>
        protected List<AttachObject> m_AttachedObjects;

        /// <summary>
        /// 获取附属构件
        /// </summary>
        public List<AttachObject> AttachObjects
        {
            get { return m_AttachedObjects; }
        }

        /// <summary>
        /// 附属对象
        /// </summary>
        /// 
        /// 原来想分开3个附属对象集合：附属构件，部件，附属管段
        /// 可是在具体计算过程中（管段类中实现），发现没必要分开，仅在计算上就存储在一块
        public class AttachObject
        {
            /// <summary>
            /// 附属附件，部件，管段等，均为构件类（合理的抽象）
            /// </summary>
            public HYMEPObject Object { get; set; }
            /// <summary>
            /// 文字显示用的名称
            /// </summary>
            public string ShowName { get; set; }
            /// <summary>
            /// 附属对象的计算值,已经获取到了的修正系数
            /// </summary>
            public double Value { get; set; }
            /// <summary>
            /// 该附属对象是否是终端，有些统计计算需要区分对待
            /// </summary>
            public bool IsTerminal { get; set; }
            /// <summary>
            /// 用于部件局部的值
            /// </summary>
            public int PartIndex { get; set; }

            /// <summary>
            /// 构件的值自己处理
            /// </summary>
            public void Save()
            {
                // Writes the attachment's Value back to its owner by type: resistance for a
                // terminal, coefficient for an accessory, and for a fitting the coefficient of the
                // part chosen by PartIndex. Any other object is left unchanged.
                if (this.Object is HYTerminal)
                {
                    (this.Object as HYTerminal).Resistance = this.Value;
                }
                else if (this.Object is HYAccessory)
                {
                    (this.Object as HYAccessory).Coefficient = this.Value;                   
                }
                else if (this.Object is HYFitting)
                {
                    (this.Object as HYFitting).SetCoeffient(this.Value,this.PartIndex);
                }

            }

        }
        #endregion

        #region 重载函数

        /// <summary>
        /// 设置后续
        /// </summary>
        /// <param name="nextObj"></param>
        public override void SetNext(HYMEPObject nextObj)
        {
            base.SetNext(nextObj);
        }

        /// <summary>
        /// 重建索引
        /// </summary>
        /// <param name="index"></param>
        public override void RebuildIndex(ref int index)
        {
            // Numbers this pipeline and advances the counter before recursing, so indexes increase
            // downstream. For example, starting at 1, a chain of pipeline, fitting, pipeline
            // yields 1 and 2 and leaves the counter at 3.
            Index = index;
            index++;
            if (this.Next != null)//NextObject
            {
                this.Next.RebuildIndex(ref index);
            }
        }
        #endregion

        /// <summary>
        /// 新增附件对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="showName"></param>
        /// <param name="val"></param>
        /// <param name="isTerminal"></param>
        public virtual void AddAttachedObject(HYMEPObject obj, string showName, double val, bool isTerminal = false,int PartIndex=0)
        {
            // The list is created on first use; GetAttachObjectInfo treats a null list as empty.
            if (m_AttachedObjects == null)
            {
                m_AttachedObjects = new List<AttachObject>();
            }
            // 检查是否已经存在
            AttachObject ao = m_AttachedObjects.Find(delegate(AttachObject ao_)
            {
                // Entries are keyed by Id, so an object attached twice keeps one entry whose
                // values come from the latest call.
                return ao_.Object.Id == obj.Id;
            });
            if (ao == null)
            {
                ao = new AttachObject
                {
                    Object = obj,
                    ShowName = showName,
                    Value = val,
                    IsTerminal = isTerminal,
                    PartIndex = PartIndex
                };
                m_AttachedObjects.Add(ao);
            }
            else
            {
                ao.ShowName = showName;
                ao.Value = val;
                ao.IsTerminal = isTerminal;
                ao.PartIndex = PartIndex;
            }
        }

        /// <summary>
        /// 获取管段附属局部系数和
        /// </summary>
        /// <param name="coefficient"></param>
        /// <param name="equipmentResistance"></param>
        public void GetAttachObjectInfo(out double coefficient, out double equipmentResistance)
        {
            coefficient = 0;
            equipmentResistance = 0;
            // With no attachments, both outputs are 0 and m_Coefficient is not changed.
            if (m_AttachedObjects == null || m_AttachedObjects.Count == 0)
            {
                return;
            }
            // Terminal entries carry a resistance that is added directly. Other entries carry
            // local coefficients that Cal later multiplies by dynamic pressure. For example,
            // coefficients 0.5 and 1.0 plus a terminal at 40 give 1.5 and 40.
            foreach (AttachObject ao in m_AttachedObjects)
            {
                if (ao.IsTerminal)
                {
                    equipmentResistance += ao.Value;
                }
                else 
                {
                    coefficient += ao.Value;
                }
            }

            // 保存修正
            m_Coefficient = coefficient;
            

        }

        /// <summary>
        /// 计算管内流速
        /// </summary>
        public void CalVelocity()
        {
            // The section type chooses the velocity formula. Cal calls this first because every
            // later step reads m_Velocity.
            m_Velocity = m_Section.GetVelocity(Flow);
        }

        /// <summary>
        /// 计算沿程摩擦系数
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public virtual double CalLambda(HYSystemOption option)
        {
            // The Reynolds number comes from equivalent diameter, velocity and system viscosity.
            // Relative roughness is absolute roughness over the same diameter; for example,
            // 0.00015 over 0.1 gives 0.0015. Both feed the friction factor, which is stored in
            // m_Lambda and Re.
            double D = m_Section.D;
            Re = Hydrokinetics.Re(D,m_Velocity,option.Viscosity);
            double tempRelative = option.Roughness / D;
            m_Lambda = Hydrokinetics.x_TF_CW(Re, tempRelative);
            return m_Lambda;
        }

        /// <summary>
        /// 计算比摩阻，使用此函数前确保流速已经计算
        /// </summary>
        /// <param name="option">系统全局信息</param>
        /// <returns></returns>
        public virtual double CalRm(HYSystemOption option)
        {
            m_Lambda = CalLambda(option);
            // Combines the friction factor, hydraulic radius, velocity and density. The value
            // stored here is uncorrected, because Cal applies its correction factors afterwards.
            m_Rm = Hydrokinetics.Rm(m_Lambda, m_Section.Rs, m_Velocity, option.Density);
            return m_Rm;
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="option"></param>
        public override void Cal(HYSystemOption option)
        {
            //0）检查管段管径
            if (m_Section == null)
            {
                // Without a section no velocity can be computed, so Cal throws before any result
                // field changes.
                throw new Exception("Section not set!");
            }
            //1) 流速
            CalVelocity();
            //2) 动压
            m_DynamicPressure = Hydrokinetics.DynamicPressure(m_Velocity, option.Density);
            //3) 比摩阻
            m_Rm = CalRm(option);
            //3)1修正
            this.m_Rm *= option.RoughnessFix;
            // Both correction factors multiply the friction per metre; for example, 2.0 with
            // factors 1.1 and 1.0 becomes 2.2.
            this.m_Rm *= option.FrictionFix;
            //4) 沿程阻力
            m_FrictionalResistance = m_Rm * Length;
            //5）附件局部系数
            double coefficient;
            double equipmentResistance;
            // Attached objects must already have registered through their own Cal, or their values
            // are left out of this sum. Worked through: Rm 2.2 with Length 10 gives 22 frictional
            // resistance. Coefficient 1.5 with dynamic pressure 30, plus equipment resistance 40,
            // gives 85 local resistance. The total is 107.
            GetAttachObjectInfo(out coefficient, out equipmentResistance);
            //6）局部阻力
            m_ShockResistance = m_Coefficient*m_DynamicPressure + equipmentResistance;
            //7）总阻力
            m_Resistance = m_FrictionalResistance + m_ShockResistance;
        }

        /// <summary>
        /// 写入xml
        /// </summary>
        /// <param name="xe"></param>
        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);

            // Results are stored alongside the inputs, so a reloaded pipeline shows its last
            // results without recalculating.
            xe.SetAttributeValue("Flow", Flow);
            xe.SetAttributeValue("Length", Length);
            xe.SetAttributeValue("Velocity", m_Velocity);
            xe.SetAttributeValue("DynamicPressure", m_DynamicPressure);
            xe.SetAttributeValue("Rm", m_Rm);
            xe.SetAttributeValue("Coefficient", m_Coefficient);
            xe.SetAttributeValue("ShockResistance", m_ShockResistance);
            xe.SetAttributeValue("FrictionalResistance", m_FrictionalResistance);
            xe.SetAttributeValue("Resistance", m_Resistance);

            // Section
            XElement xeSection = xe.ChildElement("Section");
            // m_Section must be set, because the section writes itself into the Section child
            // element.
            m_Section.WriteXml(xeSection);
        }

        /// <summary>
        /// 读取xml
        /// </summary>
        /// <param name="xe"></param>
        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            Flow = xe.GetDoubleAttribute("Flow");
            Length = xe.GetDoubleAttribute("Length");
            m_Velocity = xe.GetDoubleAttribute("Velocity");
            m_DynamicPressure = xe.GetDoubleAttribute("DynamicPressure");
            m_Rm = xe.GetDoubleAttribute("Rm");
            m_ShockResistance = xe.GetDoubleAttribute("ShockResistance");
            m_FrictionalResistance = xe.GetDoubleAttribute("FrictionalResistance");
            m_Resistance = xe.GetDoubleAttribute("Resistance");

            // Section
            XElement xeSection = xe.ChildElement("Section");
            // The section's type is not stored, so Section must be assigned an object of the right
            // kind before ReadXml, which only fills in its values.
            m_Section.ReadXml(xeSection);
        }

    }
}
