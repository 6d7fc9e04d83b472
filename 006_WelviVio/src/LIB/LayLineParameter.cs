/*
 * Holds settings for laying sprinklers along a line: a count, the spacing between them, the
 * spacing at each side, a side ratio and a limit flag. Properties store whatever they are given,
 * with no check that the count and spacings agree.
 */
namespace WelviVio.LIB
{
    public class LayLineParameter
    {
        /// <summary>
        /// Starts at 1 rather than 0, unlike the other fields here.
        /// </summary>
        private int limitFlag =1;
        private int count;
        private double ratio;
        private double distance;
        private double distanceSide;

        /// <summary>
        /// 线布置限位
        /// </summary>
        public int LimitFlag
        {
            get { return limitFlag; }
            set { limitFlag = value; }
        }

        /// <summary>
        /// 线布置喷淋数量
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        /// <summary>
        /// 线布置两侧间距比例
        /// </summary>
        public double Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }

        /// <summary>
        /// 线布置喷淋间距
        /// </summary>
        public double Distance
        {
            get { return distance; }
            set { distance = value; }
        }

        /// <summary>
        /// 线布置侧边间距
        /// </summary>
        public double DistanceSide
        {
            get { return distanceSide; }
            set { distanceSide = value; }
        }
    }
}
