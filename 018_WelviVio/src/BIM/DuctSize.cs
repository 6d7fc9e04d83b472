/*
 * Holds one duct cross-section as either a round size, marked by Section 0 with only Diameter set,
 * or a rectangular size, marked by Section 1 with Height and Width set. Fields that a constructor
 * does not set stay 0. Every property can be reassigned afterwards, and nothing checks that
 * Section still matches the filled fields.
 */
namespace WelviVio.BIM
{
    public class DuctSize
    {
        private int section;
        private double height;
        private double width;
        private double diameter;

        /// <summary>
        /// 圆管
        /// </summary>
        /// <param name="diameter">管径</param>
        public DuctSize(double diameter)
        {
            // Height and width stay 0 for a round section.
            this.section = 0;
            this.diameter = diameter;
        }

        /// <summary>
        /// 矩形管
        /// </summary>
        /// <param name="height">管高度</param>
        /// <param name="width">管宽度</param>
        public DuctSize(double height, double width)
        {
            this.section = 1;
            this.height = height;
            this.width = width;
        }
        /// <summary>
        /// Stores whatever Section value is passed and leaves Diameter at 0, even when Section is
        /// 0.
        /// </summary>
        public DuctSize(int section, double height, double width)
        {
            this.section = section;
            this.height = height;
            this.width = width;
        }

        /// <summary>
        /// 断面类型。
        /// 0:圆形，1:矩形
        /// </summary>
        public int Section
        {
            get { return this.section; }
            set { this.section = value; }
        }
        /// <summary>
        /// 管道高度
        /// </summary>
        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        /// <summary>
        /// 管道宽度
        /// </summary>
        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        /// <summary>
        /// 管道直径
        /// </summary>
        public double Diameter
        {
            get { return this.diameter; }
            set { this.diameter = value; }
        }

    }
}
