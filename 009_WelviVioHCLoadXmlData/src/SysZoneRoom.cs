/*
 * Pairs an integer ID with a reference to the SysZoneCollect given at construction, which Parent
 * can later replace.
 */
namespace WelviVio.HCLoad.XmlData
{
    public class SysZoneRoom
    {
        private SysZoneCollect parent = null;

        /// <summary>
        /// Stays zero until ID is assigned.
        /// </summary>
        private int nID;

        public SysZoneRoom(SysZoneCollect sysZoneCollect)
        {
            parent = sysZoneCollect;
        }

        public SysZoneCollect Parent
        {
            set { parent = value; }
            get { return parent; }
        }

        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }
    }
}
