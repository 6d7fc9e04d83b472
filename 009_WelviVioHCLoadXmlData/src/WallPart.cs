/*
 * Records one part of a wall template, owned by the WhTempl given to the constructor: a part ID
 * and its share as an integer percentage.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 墙部件
    /// </summary>
    public class WallPart
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="whTempl">父对象</param>
        public WallPart(WhTempl whTempl)
        {
            this.parent = whTempl;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public WhTempl Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        private WhTempl parent;

        /// <summary>
        /// 部件ID
        /// </summary>
        public int PartID
        {
            get { return nPartID; }
            set { nPartID = value; }
        }
        private int nPartID;

        /// <summary>
        /// 百分比(0-100)
        /// </summary>
        public int PartPer
        {
            // The setter does not clamp, so values such as 150 or -5 are stored as given. Because
            // the share is an int, 33.3 % has to be held as 33.
            get { return nPartPer; }
            set { nPartPer = value; }
        }
        private int nPartPer;
    }
}
