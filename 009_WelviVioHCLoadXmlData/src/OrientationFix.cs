/*
 * Pairs a direction string with one double value, FwjXz, under the OrientationFixs owner passed to
 * the constructor. Both values are plain fields that read null and 0 until set.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 方位矫正
    /// </summary>
    public class OrientationFix
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="orientationFixs">父对象</param>
        public OrientationFix(OrientationFixs orientationFixs)
        {
            this.parent = orientationFixs;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public OrientationFixs Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        private OrientationFixs parent;

        /// <summary>
        /// 方向
        /// </summary>
        public string Direction
        {
            // Direction is free text with no check against a set of directions, so matching
            // entries is left to whoever reads it.
            get { return sDirection; }
            set { sDirection = value; }
        }
        private string sDirection;

        /// <summary>
        /// FWJXZ
        /// </summary>
        public double FwjXz
        {
            get { return dFwjXz; }
            set { dFwjXz = value; }
        }
        private double dFwjXz;
    }
}
