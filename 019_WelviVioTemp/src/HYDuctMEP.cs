/*
 * Describes duct cross-sections and the branches of a duct system. HYDuctSpecification turns a
 * shape plus a width and height in millimetres (its velocity code divides them by 1000 to reach
 * metres) into area, perimeter, hydraulic radius, equivalent diameter and velocity, and orders
 * sizes by width, then height. HYBranch is an ordered list of pipelines found by walking Previous
 * links back from a terminal. It keeps running sums of length and resistance and computes an
 * unbalance rate against a reference resistance. Its XML holds only ids, so ReadXml must be
 * followed by BuildBranchByIndex. The comparers sort sizes either way and sort branches longest or
 * most resistant first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace WelviVio.Temp
{
    /// <summary>
    /// 风道参数类：包括矩形风道、圆形风道
    /// </summary>
    public class HYDuctSpecification : IHYSpecification, IHYXmlSerial, IComparable
    {
        /// <summary>
        /// 类型 规格描述
        /// </summary>
        private HYShapeProfile m_Profile;

        /// <summary>
        /// 宽（圆形时为直径）
        /// </summary>
        private int m_Width;

        /// <summary>
        /// 高
        /// </summary>
        private int m_Height;

        /// <summary>
        /// 规格Tag属性
        /// </summary>
        public object Tag { get; set; }
        /// <summary>
        /// shape 接口
        /// </summary>
        public HYShapeProfile Shape
        {
            get
            {
                return m_Profile;
            }
            set
            {
                m_Profile = value;
            }
        }
        /// <summary>
        /// shape 描述
        /// </summary>
        public string ShapeString
        {
            get { return HYShapeDescription.ToString(m_Profile); }
        }
        /// <summary>
        /// 直径
        /// </summary>
        public int Diameter
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        /// <summary>
        /// 宽
        /// </summary>
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        /// <summary>
        /// 高
        /// 2015/4/23 高由两个变量确定
        /// </summary>
        public int Height
        {
            get
            {
                // A round duct keeps its diameter in m_Width, so Height mirrors it and any stored
                // m_Height is ignored. Factor is then 1, and IsValid depends only on the diameter.
                if (this.Shape == HYShapeProfile.Round)
                {
                    return m_Width;
                }
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }
        /// <summary>
        /// 高宽比 
        /// </summary>
        public double Factor
        {
            get
            {
                // Width divided by height as a double; for example, 800 by 320 gives 2.5. A zero
                // height gives infinity instead of throwing.
                return 1.0 * Width / Height;
            }
        }
        /// <summary>
        /// 算面积 单位：平方米
        /// </summary>
        public double Area
        {
            get
            {
                double area = 0;
                // A shape outside the three cases leaves area at 0.
                switch (m_Profile)
                {
                    case HYShapeProfile.Rectangular: area = GeUtils.Area_Rectangular(m_Width, m_Height); break;
                    case HYShapeProfile.Round: area = GeUtils.Area_Round(m_Width); break;
                    case HYShapeProfile.Oval: area = GeUtils.Area_Oval(m_Width, m_Height); break;
                }
                // Dividing by 1000 twice converts square millimetres to square metres; for
                // example, a GeUtils result of 256000 becomes 0.256.
                area = area / 1000 / 1000;
                return area;
            }
        }

        /// <summary>
        /// 算周长,单位：米
        /// </summary>
        public double Circumference
        {
            get
            {
                double circumference = 10;
                switch (m_Profile)
                {
                    case HYShapeProfile.Rectangular:
                        circumference = GeUtils.Circumference_Rectangular(m_Width, m_Height);
                        break;
                    case HYShapeProfile.Round:
                        circumference = GeUtils.Circumference_Round(m_Width);
                        break;
                    case HYShapeProfile.Oval:
                        circumference = GeUtils.Circumference_Oval(m_Width, m_Height);
                        break;
                }
                // One division by 1000 turns the perimeter into metres, which matches Area so Rs
                // gets consistent units.
                circumference = circumference / 1000;
                return circumference;
            }
        }

        /// <summary>
        /// 算水力半径
        /// </summary>
        public double Rs
        {
            get
            {
                // Rs and D are recomputed on every read from Area and Circumference, so they
                // follow any later change to the shape or size.
                return Hydrokinetics.Rs(Area, Circumference);
            }
        }
        /// <summary>
        /// 当量直径--通用
        /// </summary>
        public double D
        {
            get
            {
                return Hydrokinetics.D(Rs);
            }
        }

        //构造函数
        public HYDuctSpecification(HYShapeProfile shapeProfile = HYShapeProfile.Rectangular, int DiaOrWidth = 800, int h = 320)
        {
            // The defaults give an 800 by 320 rectangle. For a round duct the first size argument
            // is the diameter, and h is stored but Height returns the diameter instead.
            Shape = shapeProfile;
            m_Width = DiaOrWidth;
            m_Height = h;
        }

        public bool IsValid
        {
            get
            {
                // Reads through Height, so a round duct is valid whenever its diameter is
                // positive.
                return Width > 0 && Height > 0;
            }
        }

        /// <summary>
        /// 计算一个用于比较大小用参数值
        /// </summary>
        /// <returns></returns>
        private int GetValue()
        {
            // Packs width and height into one key that orders by width first, then height. For
            // example, 800 by 320 gives 8000320 and 630 by 1000 gives 6301000. This ordering holds
            // only while height stays below 10000.
            return 10000 * Width + Height;
        }
        #region IComparable<HYDuctSpecification> 成员

        public int CompareTo(object obj)
        {
            if (obj is HYDuctSpecification)
            {
                HYDuctSpecification spec = obj as HYDuctSpecification;
                if (this.GetValue() == spec.GetValue())
                {
                    return 0;
                }
                if (this.GetValue() >= spec.GetValue())
                {
                    return 1;
                }
                return -1;
            }
            // Any argument that is not a duct size, including null, makes this instance compare as
            // larger.
            return 1;
        }
        /// <summary>
        /// 小于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator <(HYDuctSpecification left, HYDuctSpecification right)
        {
            return left.GetValue() < right.GetValue();
        }
        /// <summary>
        /// 大于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator >(HYDuctSpecification left, HYDuctSpecification right)
        {
            return left.GetValue() > right.GetValue();
        }

        #endregion


        /// <summary>
        /// 获取流速
        /// </summary>
        /// <param name="flow"></param>
        /// <returns></returns>
        public double GetVelocity(double flow)
        {
            switch (this.Shape)
            {
                case HYShapeProfile.Rectangular:
                    // Sizes are converted from millimetres to metres before the velocity call. An
                    // oval or any other shape falls through and returns 0.
                    return Hydrokinetics.Velocity_Rectangular(flow, this.Width / 1000.0, this.Height/1000.0);
                case HYShapeProfile.Round:
                    return Hydrokinetics.Velocity_Round(flow, this.Diameter / 1000.0);
            }
            return 0;
        }

        #region IHYXmlSerial 成员

        public void WriteXml(XElement xe)
        {
            // Height is written through the property, so a round duct also stores its diameter in
            // the Height attribute.
            xe.SetAttributeValue("Shape", (int)Shape);
            xe.SetAttributeValue("Width", m_Width);
            xe.SetAttributeValue("Height", Height);
        }

        public void ReadXml(XElement xe)
        {
            // The explicit casts throw when Shape, Width or Height is absent. The integer is cast
            // to the enum without a range check.
            int iCoe = (int)xe.Attribute("Shape");
            m_Profile = (HYShapeProfile)iCoe;
            m_Width = (int)xe.Attribute("Width");
            m_Height = (int)xe.Attribute("Height");
        }

        #endregion
    }
    /// <summary>
    /// 风道尺寸类排序类
    /// </summary>
    public class HYDuctSpecificationComparer : IComparer<HYDuctSpecification>
    {
        /// <summary>
        /// 是否升序排序
        /// </summary>
        public bool Ascending { get; set; }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="ascending"></param>
        public HYDuctSpecificationComparer(bool ascending = true)
        {
            this.Ascending = ascending;
        }
        public int Compare(HYDuctSpecification s1, HYDuctSpecification s2)
        {
            // Equal keys from GetValue give 0. The remaining branches only flip the sign for
            // descending order. Both arguments must be non-null, because the operators read their
            // members.
            if (!(s1 > s2) && !(s1 < s2))
            {
                return 0;
            }
            if (Ascending)
            {
                if (s1 > s2)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else// 降序
            {
                if (s1 < s2)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
    }

    /// <summary>
    /// 当前类使用List 通用集合，模板参数为HYPipeline
    /// </summary>
    public class HYBranch : List<HYPipeline>, IHYXmlSerial
    {
        #region 属性 和赋值接口
        /// <summary>
        /// 分支计算结果和系统有关，最终还是有求和组合得到的
        /// </summary>
        protected double m_Resistance;
        /// <summary>
        /// 不平衡率
        /// </summary>
        protected double m_UnbalanceRate;
        /// <summary>
        /// 管段长度和
        /// </summary>
        protected double m_Length;
        /// <summary>
        /// 分支末端
        /// </summary>
        protected HYMEPObject m_Terminal;

        /// <summary>
        /// 管道ID集合
        /// </summary>
        protected List<int> m_PipelineIds;
        /// <summary>
        /// 末端ID集合
        /// </summary>
        protected int m_TerminalId;

        /// <summary>
        /// 分支顺序ID，写盘用到
        /// </summary>
        public int Index { get; set; }

        #region WriteInfo使用的属性
        /// <summary>
        /// 显示名称
        /// </summary>
        public string ShowName
        {
            get
            {
                // The name includes Index, so renumbering a branch changes the name it shows.
                return "分支" + Index.ToString();
            }
        }
        #endregion  
        //----------------------------------非键值对属性

        /// <summary>
        /// 末端
        /// </summary>
        public HYMEPObject Terminal
        {
            get
            {
                return m_Terminal;
            }
            set
            {
                m_Terminal = value;
                // Caches the terminal's id so that WriteXml and BuildBranchByIndex round-trip it.
                // Reading Id means a null value throws here.
                m_TerminalId = value.Id;
            }
        }

        /// <summary>
        /// 获取分支长度
        /// </summary>
        public double Length
        {
            get { return m_Length; }
        }

        /// <summary>
        /// 获取分支的阻力
        /// </summary>
        public double Resistance
        {
            get
            {
                return m_Resistance;
            }
        }

        /// <summary>
        /// 获取分支的不平衡率
        /// </summary>
        public double UnbalanceRate
        {
            get { return m_UnbalanceRate; }
        }
        #endregion


        #region 功能函数
        private string Connect = "-";

        
        /// <summary>
        /// 获取显示路径
        /// </summary>
        /// <returns></returns>
        public string GetShowPathString()
        {
            string s = String.Empty;
            if (this.Count == 0)
            {
                return s;
            }
            foreach (HYPipeline line in this)
            {
                s += line.ShowString;
                s += this.Connect;
            }
            // Trims the trailing connector; for example, segments A, B and C produce "A-B-C-" and
            // then "A-B-C". The empty check above keeps Substring from receiving a negative
            // length.
            s = s.Substring(0, s.Length - 1);
            return s;
        }

        /// <summary>
        /// 获取显示顺序ID
        /// </summary>
        /// <returns></returns>
        public string GetShowIndexString()
        {
            string s = "";
            if (this.Count == 0)
            {
                return s;
            }
            foreach (HYPipeline line in this)
            {
                s += line.Index.ToString();
                s += this.Connect;
            }
            // Same trimming as GetShowPathString, but by Connect.Length; for example, indexes 1, 2
            // and 3 give "1-2-3".
            s = s.Substring(0, s.Length - Connect.Length);
            return s;
        }
        #endregion

        /// <summary>
        /// 在分支开头添加管段
        /// </summary>
        /// <param name="pipeLine"></param>
        public virtual void AddFirstObject(HYPipeline pipeLine)
        {
            // BuildBranch walks upstream while inserting at position 0, which keeps the list
            // ordered from the upstream end to the terminal. The sums use each pipeline's current
            // Length and Resistance, so later recalculation of a pipeline needs Cal.
            this.Insert(0, pipeLine);//将第一个HY管段插入进来
            m_Length += pipeLine.Length;
            m_Resistance += pipeLine.Resistance;
        }


        /// <summary>
        /// 重构顺序ID
        /// </summary>
        /// <param name="index"></param>
        public virtual void ResetPipelineIndex(ref int index)
        {
            // Only pipelines still at index 0 get numbered, and the ref counter continues across
            // branches, so a pipeline numbered by an earlier branch keeps its number. For example,
            // counter 5 with pipelines at 0, 3 and 0 gives 5, 3 and 6, and leaves the counter at
            // 7.
            foreach (HYPipeline p in this)
            {
                if (p.Index == 0)
                {
                    p.Index = index;
                    index++;
                }
            }
        }

        /// <summary>
        /// 计算不平衡率
        /// </summary>
        /// <param name="referenceResistance"></param>
        /// <returns></returns>
        public double CalUnbalanceRate(double referenceResistance)
        {
            // One minus the ratio of this branch's resistance to the reference; for example, 80
            // against 100 gives 0.2. A zero reference gives infinity or NaN.
            m_UnbalanceRate = 1 - (this.Resistance / referenceResistance);
            return m_UnbalanceRate;
        }

        #region IHYXmlSerial 成员

        /// <summary>
        /// 计算变化的属性
        /// </summary>
        public virtual void Cal()
        {
            // Rebuilds both sums from scratch, unlike the increments in AddFirstObject. This
            // reflects the pipelines' current results after recalculation, or after
            // BuildBranchByIndex refills the list.
            m_Length = 0;
            m_Resistance = 0;
            foreach (HYPipeline line in this)
            {
                m_Length += line.Length;
                m_Resistance += line.Resistance;
            }
        }

        /// <summary>
        /// 写入键值对属性目组名和属性值
        /// </summary>
        /// <param name="xe"></param>
        public void WriteXml(XElement xe)
        {
            // Only pipeline ids are written, one Node element each in list order. They resolve
            // only against a system that holds objects with those ids.
            foreach (HYPipeline hl in this)
            {
                XElement xeI = new XElement("Node");
                xeI.SetValue(hl.Id);
                xe.Add(xeI);
            }

            if (this.Terminal != null)
            {
                XElement xeT = new XElement("Terminal");
                xeT.SetValue(this.Terminal.Id);
                xe.Add(xeT);
            }
        }
        /// <summary>
        /// 读取键值对属性目录
        /// </summary>
        /// <param name="xe"></param>
        public virtual void ReadXml(XElement xe)
        {
            // The id list is created on first use and then cleared, so reading twice does not
            // duplicate ids. The branch's own list is left untouched until BuildBranchByIndex
            // runs.
            if (m_PipelineIds == null)
            {
                m_PipelineIds = new List<int>();
            }
            m_PipelineIds.Clear();
            foreach (XElement xeI in xe.Elements("Node"))
            {
                int i = (int)xeI;
                m_PipelineIds.Add(i);
            }

            XElement xeT = xe.Element("Terminal");
            // Without a Terminal element, the previous m_TerminalId stays.
            if (xeT != null)
            {
                m_TerminalId = (int)xeT;
            }
        }

        /// <summary>
        /// 根据索引生成分支
        /// </summary>
        /// <param name="system"></param>
        public void BuildBranchByIndex(HYSystem system)
        {
            // Requires ReadXml to have filled m_PipelineIds first. An id that does not resolve to
            // a pipeline adds null to the list. Length and Resistance keep their old values until
            // Cal runs.
            this.Clear();
            foreach (int i in m_PipelineIds)
            {
                HYPipeline pl = system.FindObjectById(i) as HYPipeline;
                this.Add(pl);
            }
            // Assigns the field rather than going through the Terminal setter, so m_TerminalId is
            // not rewritten from the lookup result.
            m_Terminal = system.FindObjectById(m_TerminalId);

        }

        #endregion

        /// <summary>
        /// 几何关系建立模型：给定终端构件，沿前置对象逐个收集管段，求出分支的管段集合
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="pipelines">完全系统所有管段的集合</param>
        /// <returns></returns>
        public static HYBranch BuildBranch(HYMEPObject terminal, ICollection<HYMEPObject> pipelines)
        {
            HYBranch newBranch = new HYBranch();
            newBranch.Terminal = terminal;
            // Walks upstream until an object has no Previous. Non-pipeline objects are skipped,
            // and each pipeline is prepended, so the list ends with the pipeline nearest the
            // terminal.
            for (HYMEPObject line = terminal.Previous; line != null; line = line.Previous)//找当前构件的前置（管道类），逐个加入准备放入的集合中
            {
                //分支末端不属于风道
                if (line is HYPipeline)
                {
                    newBranch.AddFirstObject(line as HYPipeline);
                }
            }
            return newBranch;
        }
    }
    /// <summary>
    /// 分支排序规则-按长度排序
    /// </summary>
    public class HYBranchLengthComparer : IComparer<HYBranch>
    {
        public int Compare(HYBranch b1, HYBranch b2)
        {
            if (b1 == null)
            {
                if (b2 == null)
                {
                    return 0;
                }
                return 1;
            }
            if (b2 == null)
            {
                return -1;
            }
            // The arguments are swapped so longer branches sort first; for example, lengths 12 and
            // 30 order as 30, then 12. Null branches go to the end.
            return b2.Length.CompareTo(b1.Length);
        }
    }
    /// <summary>
    /// 分支排序类-按阻力排序
    /// </summary>
    public class HYBranchResistanceComparer : IComparer<HYBranch>
    {
        public int Compare(HYBranch b1, HYBranch b2)
        {
            if (b1 == null)
            {
                if (b2 == null)
                {
                    return 0;
                }
                return 1;
            }
            if (b2 == null)
            {
                return -1;
            }
            // Same descending pattern as the length comparer but on resistance, so the most
            // resistant branch comes first and nulls come last.
            return b2.Resistance.CompareTo(b1.Resistance);
        }
    }
}
