/*
 * Describes a round water pipe by its nominal size DN and its inner diameter in millimetres. It
 * derives area, perimeter, hydraulic radius and equivalent diameter in metres for velocity and
 * friction calculations, and orders sizes by DN. It also holds three value ranges, for velocity,
 * load and friction per metre. In XML these ranges are child elements, while the size values are
 * attributes.
 */
using System;
using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 水系统的管道规格类
    /// </summary>
    public class HYPipeSpecification : IHYSpecification, IComparable, IHYXmlSerial
    {
        /// <summary>
        /// 规格Tag属性
        /// </summary>
        public object Tag { get; set; }
        /// <summary>
        /// 管径 dn
        /// </summary>
        public int DN { get; set; }
        /// <summary>
        /// 管径 物理
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// 材料id
        /// </summary>
        public int MaterialId
        {
            get;
            set;
        }

        public double OutDiameter { get; set; }
        public double Thickness { get; set; }

        /// <summary>
        /// 高宽比
        /// </summary>
        public double Factor
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// 面积
        /// </summary>
        public double Area
        {
            get
            {
                // Diameter is a double, so dividing by 1000 keeps fractions and passes metres; for
                // example, 100 becomes 0.1.
                return GeUtils.Area_Round(Diameter / 1000);
            }
        }
        /// <summary>
        /// 周长
        /// </summary>
        public double Circumference
        {
            get
            {
                return GeUtils.Circumference_Round(Diameter / 1000);
            }
        }
        /// <summary>
        /// 水力半径
        /// </summary>
        public double Rs
        {
            get
            {
                // A full round pipe's hydraulic radius is a quarter of its diameter, and dividing
                // millimetres by 4000 does both steps; for example, 100 gives 0.025.
                return Diameter / 4000.0;
            }
        }
        /// <summary>
        /// 当量直径
        /// </summary>
        public double D
        {
            get
            {
                return Diameter / 1000;
            }
        }
        /// <summary>
        /// 是否是合法规格
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Both the nominal size and the physical diameter must be positive.
                return DN > 0 && Diameter > 0;
            }
        }

        /// <summary>
        /// These defaults stay in place when ReadXml finds no matching child element.
        /// </summary>
        private Range m_VelocityRange = new Range(0, 0);
        private Range m_LoadRange = new Range(0, 5000);
        private Range m_RmRange = new Range(100, 300);
        /// <summary>
        /// 管段流速合理范围
        /// </summary>
        public Range VelocityRange { get { return m_VelocityRange; } }
        /// <summary>
        /// 管段负荷合理范围
        /// </summary>
        public Range LoadRange { get { return m_LoadRange; } }
        /// <summary>
        /// 管段比摩阻合理范围
        /// </summary>
        public Range RmRange { get { return m_RmRange; } }
        #region IHYSpecification
        /// <summary>
        /// 排序规格，以DN为排序标准
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>DN之差</returns>
        public int CompareTo(object obj)
        {
            if (obj is HYPipeSpecification)
            {
                // Returns the DN difference; for example, DN 50 against DN 32 gives 18. Non-pipe
                // arguments, including null, give 1.
                HYPipeSpecification spec = obj as HYPipeSpecification;
                //考虑DN 作为值规范即使用DN为排序标准
                return this.DN - spec.DN;
            }
            return 1;
        }
        /// <summary>
        /// 小于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator <(HYPipeSpecification left, HYPipeSpecification right)
        {
            // The operators read DN from both sides directly, so both operands must be non-null.
            return left.DN < right.DN;
        }
        /// <summary>
        /// 大于判断
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator >(HYPipeSpecification left, HYPipeSpecification right)
        {
            return left.DN > right.DN;
        }
        #endregion

        #region 表示数据的变更
        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="xe"></param>
        public void WriteXml(XElement xe)
        {
            xe.SetAttributeValue("DN", DN);
            xe.SetAttributeValue("MaterialId", MaterialId);
            xe.SetAttributeValue("Diameter", Diameter);
            xe.SetAttributeValue("OutDiameter", OutDiameter);
            xe.SetAttributeValue("Thickness", Thickness);

            // An existing child element is reused rather than duplicated, so writing twice into
            // the same element keeps one of each range.
            XElement xeVRange = xe.Element("VelocityRange");
            if (xeVRange == null)
            {
                xeVRange = new XElement("VelocityRange");
                xe.Add(xeVRange);
            }
            m_VelocityRange.WriteXml(xeVRange);

            XElement xeLRange = xe.Element("LoadRange");
            if (xeLRange == null)
            {
                xeLRange = new XElement("LoadRange");
                xe.Add(xeLRange);
            }
            m_LoadRange.WriteXml(xeLRange);

            XElement xeRmRange = xe.Element("RmRange");
            if (xeRmRange == null)
            {
                xeRmRange = new XElement("RmRange");
                xe.Add(xeRmRange);
            }
            m_RmRange.WriteXml(xeRmRange);
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="xe"></param>
        public void ReadXml(XElement xe)
        {
            // The explicit casts throw if DN, MaterialId, Diameter, OutDiameter or Thickness is
            // absent. A missing range element, by contrast, just keeps its current range.
            DN = (int)xe.Attribute("DN");
            MaterialId = (int)xe.Attribute("MaterialId");
            Diameter = (double)xe.Attribute("Diameter");
            OutDiameter = (double)xe.Attribute("OutDiameter");
            Thickness = (double)xe.Attribute("Thickness");

            XElement xeVRange = xe.Element("VelocityRange");
            if (xeVRange != null)
            {
                m_VelocityRange.ReadXml(xeVRange);
            }

            XElement xeLRange = xe.Element("LoadRange");
            if (xeLRange != null)
            {
                m_LoadRange.ReadXml(xeLRange);
            }

            XElement xeRmRange = xe.Element("RmRange");
            if (xeRmRange != null)
            {
                m_RmRange.ReadXml(xeRmRange);
            }
        }

        #endregion

        /// <summary>
        /// 获取流速
        /// </summary>
        /// <param name="flow"></param>
        /// <returns></returns>
        public double GetVelocity(double flow)
        {
            // Velocity comes from the flow and the area in square metres. Every size therefore
            // uses the same conversion, whatever its DN.
            return Hydrokinetics.Velocity(flow, this.Area);
        }

    }
}
