/*
 * Holds three doubles and one valve name, each exposed through a property that reads and writes
 * its field with no checks.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 风机盘管参数
    /// </summary>
    public class EquipmentCoilSetParam
    {
        private double supplyWater;
        private double returnWater;
        private double coolWater;
        /// <summary>
        /// Starts empty rather than null, so callers can read it without a null check until a
        /// setter assigns null.
        /// </summary>
        private string defaultValve = "";
        public double SupplyWater
        {
            get { return supplyWater; }
            set { supplyWater = value; }
        }
        public double ReturnWater
        {
            get { return returnWater; }
            set { returnWater = value; }
        }
        public double CoolWater
        {
            get { return coolWater; }
            set { coolWater = value; }
        }
        public string DefaultValve
        {
            get { return defaultValve; }
            set { defaultValve = value; }
        }
    }
}
