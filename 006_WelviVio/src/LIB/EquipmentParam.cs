/*
 * Holds an offset and a flag as a plain mutable object; a new instance starts at 0 and false.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 设备参数
    /// </summary>
    public class EquipmentParam
    {
        private double offSet;
        private bool tag;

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
    }
}
