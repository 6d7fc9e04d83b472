/*
 * Holds settings for laying out sprinklers over an area: row and column counts, spacing between
 * rows and columns and at the sides, a side ratio, LessDistance, a radius, a limit flag and a
 * Danger string. Every property reads and writes its field with no checks. Nothing here ties the
 * counts to the distances, so any consistency between them is up to the code that fills the
 * object.
 */
namespace WelviVio.LIB
{
    public class LayAreaParameter
    {
        private int rowCount;
        private int colCount;
        private double ratio;
        private double rowDistance;
        private double colDistance;
        private double rowDistanceSide;
        private double colDistanceSide;
        private double lessDistance;
        /// <summary>
        /// Starts at 1 rather than 0, the same default as LimitFlag in LayLineParameter.
        /// </summary>
        private int limitFlag = 1;
        /// <summary>
        /// Starts at 2, whereas SprinklersParam.Radius starts at 0.
        /// </summary>
        private double radius = 2;
        /// <summary>
        /// Starts empty rather than null, so it can be read without a null check.
        /// </summary>
        private string danger = "";

        public double LessDistance
        {
            get { return lessDistance; }
            set { lessDistance=value; }
        }

        public double Radius
        {
            get { return radius; }
            set { radius=value; }
        }
        public string Danger
        {
            get { return danger; }
            set { danger=value; }
        }
        public int LimitFlag
        {
            get { return limitFlag; }
            set { limitFlag=value; }
        }
        /// <summary>
        /// 消防喷淋面布置行数量
        /// </summary>
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; }
        }

        /// <summary>
        /// 消防喷淋面布置列数量
        /// </summary>
        public int ColCount
        {
            get { return colCount; }
            set { colCount = value; }
        }
        /// <summary>
        /// 消防喷淋面布置侧边比例
        /// </summary>
        public double Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }
        /// <summary>
        /// 消防喷淋面布置行间距
        /// </summary>
        public double RowDistance
        {
            get { return rowDistance; }
            set { rowDistance = value; }
        }
        /// <summary>
        /// 消防喷淋面布置列间距
        /// </summary>
        public double ColDistance
        {
            get { return colDistance; }
            set { colDistance = value; }
        }

        /// <summary>
        /// 消防喷淋面布置侧面行间距
        /// </summary>
        public double RowDistanceSide
        {
            get { return rowDistanceSide; }
            set { rowDistanceSide = value; }
        }

        /// <summary>
        /// 消防喷淋面布置侧面列间距
        /// </summary>
        public double ColDistanceSide
        {
            get { return colDistanceSide; }
            set { colDistanceSide = value; }
        }
    }
}
