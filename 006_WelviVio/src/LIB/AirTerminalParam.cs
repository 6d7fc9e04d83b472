/*
 * Holds five numeric settings and one flag for an air terminal as a plain mutable object. Each
 * property reads and writes its backing field directly with no range checks, so negative, zero or
 * NaN values are kept as given. A new instance starts with every number at 0 and Tag false.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 风口参数
    /// </summary>
    public class AirTerminalParam
    {
        private double offSet;
        private double flow;
        private double speed;
        private double drop;
        private double angle;
        private bool tag;

        public double OffSet
        {
            get { return offSet; }
            set { offSet = value; }
        }
        public double Flow
        {
            get { return flow; }
            set { flow = value; }
        }
        public double Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public double Drop
        {
            get { return drop; }
            set { drop = value; }
        }
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        public bool Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }
}
