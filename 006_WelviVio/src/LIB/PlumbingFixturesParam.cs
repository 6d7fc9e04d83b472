namespace WelviVio.LIB
{
    /// <summary>
    /// 卫浴装置参数: the height offset (m), the tag switch and the rotation angle (degrees) that the
    /// plumbing fixtures window hands to the placing command.
    /// </summary>
    public class PlumbingFixturesParam
    {
        private double offSet;
        private bool tag;
        private double angle;

        public double OffSet
        {
            get { return offSet; }
            set { offSet = value; }
        }
        public bool Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }
    }
}
