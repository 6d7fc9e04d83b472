/*
 * Holds a radiator's offset, distance to the wall and a flag as a plain mutable object; both
 * doubles start at 0 and the flag at false, with no checks.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 散热器参数
    /// </summary>
    public class RadiatorParam
    {
        private double offSet;
        private double distanceToWall;
        private bool tag;

        public double OffSet
        {
            get { return offSet; }
            set { offSet = value; }
        }
        public double DistanceToWall
        {
            get { return distanceToWall; }
            set { distanceToWall = value; }
        }
        public bool Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }
}
