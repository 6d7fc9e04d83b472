/*
 * Describes an air duct cross-section by shape, width and height, and derives flow values from
 * them: Area and Circumference each pick a formula by shape and scale the result to metres, Rs
 * divides the two, D is four times Rs, and the velocity methods pass Area on. Equality and
 * ordering compare shape first by its enum value, then width, then height, with widths and heights
 * matched within a tolerance of 0.001, and CompareTo and Equals are built on those operators.
 */
using System;
using System.Xml.Serialization;

namespace WelviVio.MEP
{
    /// <summary>
    /// 风管尺寸类
    /// </summary>
    public struct HYTubeSize : IComparable
    {
        /// <summary>
        /// 风管形状
        /// </summary>
        private HYTubeShape m_Shape;

        /// <summary>
        /// 风管形状
        /// </summary>
        public HYTubeShape Shape
        {
            get { return m_Shape; }
            set { m_Shape = value; }
        }

        /// <summary>
        /// 风管形状字符串
        /// </summary>
        public String ShapeString
        {
            get { return HYTubeShapeDescription.ToString(this.Shape); }
        }
        /// <summary>
        /// 风管宽度
        /// </summary>
        #region 风管宽度属性
        private double width;
        public double Width
        {
            get { return width; }
            set { width = value; }
        }
        #endregion

        /// <summary>
        /// 风管高度
        /// </summary>
        #region 风管高度属性
        private double height;
        public double Height
        {
            get {
                // For a round duct, Height returns width, so the stored height field is ignored.
                // ShortAxis does not do this and always returns the raw height field.
                if (m_Shape== HYTubeShape.Round)
                    return width;
                else
                    return height; }
            set { height = value; }
        }
        #endregion
        /// <summary>
        /// 风管直径
        /// </summary>
        public double Diameter
        {
            // Diameter, LongAxis and Width all read and write the same width field, so setting any
            // one of them changes the other two.
            get { return width; }
            set { width = value; }
        }
        /// <summary>
        /// 风管长轴
        /// </summary>
        public double LongAxis
        {
            get { return width; }
            set { width = value; }
        }
        /// <summary>
        /// 风管短轴
        /// </summary>
        public double ShortAxis
        {
            get { return height; }
            set { height = value; }
        }
        /// <summary>
        /// 风管长宽比
        /// </summary>
        public double Factor
        {
            get {
                // Non-round shapes return width / height as a double, which gives infinity or NaN
                // instead of throwing when height is 0.
                if (this.m_Shape == HYTubeShape.Round)
                    return 1;
                else
                    return this.width / this.height;
            }
        }



        /// <summary>
        /// 风管过流面积，平方米
        /// </summary>
        public double Area
        {
            get {
                #region 返回变量area
                // The round formula is the starting value, so any shape other than Rectangular or
                // Oval uses it. Dividing by 1,000,000 converts square millimetres to square
                // metres, which matches the square-metre unit in the summary.
                double area = HYMathUtility.Area_Round(width);
                switch (this.Shape)
                {
                    case HYTubeShape.Rectangular:   //矩形
                        area = HYMathUtility.Area_Rectangular(width, height);
                        break;
                    case HYTubeShape.Oval:          //椭圆形
                        area = HYMathUtility.Area_Oval(width, height);
                        break;
                    default:
                        break;
                }
                return area / 1000000;
                #endregion
            }
        }

        /// <summary>
        /// 风管湿润周长单位米
        /// </summary>
        public double Circumference
        {
            get
            {
                #region 返回变量circumference
                // As in Area, any shape that is not Rectangular or Oval falls back to the round
                // formula. Dividing by 1000 converts millimetres to metres.
                double circumference= HYMathUtility.Circumference_Round(width);
                switch (this.Shape)
                {
                    case HYTubeShape.Rectangular:   //矩形
                        circumference = HYMathUtility.Circumference_Rectangular(width, height);
                        break;
                    case HYTubeShape.Oval:          //椭圆形
                        circumference = HYMathUtility.Circumference_Oval(width, height);
                        break;
                    default:
                        break;
                }
                #endregion
                return circumference / 1000;
            }
        }
        /// <summary>
        /// 水力直径单位米
        /// </summary>
        public double D
        {
            get {
                // Since Rs is Area / Circumference, D is 4A/P. For example, an area of 0.256 m²
                // with a perimeter of 2.24 m gives Rs ≈ 0.1143 and D ≈ 0.457 m.
                return 4 * Rs;
            }
        }
        /// <summary>
        /// 水力半径
        /// </summary>
        public double Rs
        {
            // This is double division, so a zero Circumference gives NaN or infinity instead of an
            // exception.
            get { return this.Area / this.Circumference; }
        }

        /// <summary>
        /// 尺寸是否有效
        /// </summary>
        public bool IsValid
        {
            // A size is valid only when Area, already divided by 1,000,000, is strictly greater
            // than the value Area_Round returns for 0.005.
            get { return (this.Area > HYMathUtility.Area_Round(0.005));}
        }

        /// <summary>
        /// 风速
        /// </summary>
        /// <param name="flow">风量m^3/h</param>
        /// <returns>风速m/s</returns>
        public double GetVelocity( double flow)
        {
            // Any exception from Hydrokinetics.Velocity propagates to the caller. CalVelocity
            // makes the same call but catches the exception and returns 0.
            return Hydrokinetics.Velocity(flow, this.Area);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HYTubeSize(HYTubeShape sp = HYTubeShape.Round, double w = 800, double h = 320)
        {
            // The defaults are a round shape, width 800 and height 320. However, `new
            // HYTubeSize()` with no arguments uses the struct's zeroed default value, not this
            // constructor.
            this.m_Shape = sp;
            this.width = w;
            this.height = h;
        }

        /// <summary>
        /// 风速，公式法
        /// </summary>
        /// <param name="flow">风量m^3/h</param>
        /// <returns>风速m/s</returns>
        public double CalVelocity(double flow)
        {
            try
            {
                return Hydrokinetics.Velocity(flow, this.Area);
            }
            catch
            {
                return 0;
            }
        }
       
        #region IComparable接口

        /// <summary>
        /// IComparable接口
        /// </summary>
        public int CompareTo(object obj)
        {
            // Equals goes through ==, so sizes that match within tolerance compare as 0. A null
            // argument, or one whose unboxing cast fails, returns 1. Otherwise only > is checked,
            // and every other case returns -1.
            if (this.Equals(obj))
            {
                return 0;
            }
            if (obj == null)
            {
                return 1;
            }
            else
            {
                try
                {
                    HYTubeSize b = (HYTubeSize)obj;
                    if (this > b)
                        return 1;
                    else
                        return -1;
                }
                catch
                {
                    return 1;
                }
            }
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            try
            {
                // Unboxing an object that is not a HYTubeSize throws, so such objects are reported
                // as not equal.
                return (this == (HYTubeSize)obj);
            }
            catch
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // ValueType.ToString returns the type name, not the dimensions.
            return base.ToString();
        }

        public static bool operator >(HYTubeSize a, HYTubeSize b)
        {

            // Shapes are ranked by their underlying integer first, so every size of a lower-valued
            // shape orders before any size of a higher-valued shape.
            if (a.Shape != b.Shape)
            {
                return (((Int32)a.Shape)>(Int32)b.Shape);
            }


            if (a.Shape == HYTubeShape.Round)
                return (a.Diameter > b.Diameter);
            // Round ducts compare by diameter only. For other shapes, when IsEqual treats the
            // widths as equal within 0.001, height decides the order. Otherwise the raw widths are
            // compared.
            if (HYMathUtility.IsEqual(a.Width, b.Width, 0.001))
                return (a.Height > b.Height);
            return (a.Width > b.Width);

        }
        public static bool operator <(HYTubeSize a, HYTubeSize b)
        {
            if (a.Shape != b.Shape)
            {
                // This mirrors operator > with every comparison reversed, so the two operators
                // give consistent orderings.
                return (((Int32)a.Shape)<(Int32)b.Shape);
            }
            if (a.Shape == HYTubeShape.Round)
                return (a.Diameter < b.Diameter);
            if (HYMathUtility.IsEqual(a.Width, b.Width, 0.001))
                return (a.Height < b.Height);
            return (a.Width < b.Width);
        }
        public static bool operator ==(HYTubeSize a, HYTubeSize b)
        {
            if (a.Shape != b.Shape)
            {
                return false;
            }
            // Diameter reads width, so this line compares widths for every shape. Round sizes stop
            // after it because their height is ignored.
            if (!HYMathUtility.IsEqual(a.Diameter, b.Diameter, 0.001))
            {
                return false;
            }
            if (a.Shape == HYTubeShape.Round)
                return true;
            return HYMathUtility.IsEqual(a.Height, b.Height, 0.001);
        }

        public static bool operator !=(HYTubeSize a, HYTubeSize b)
        {
            // This is defined as the exact negation of ==, so it uses the same shape check and the
            // same 0.001 tolerances.
            return !(a == b);
        }

        #endregion
    }
}
