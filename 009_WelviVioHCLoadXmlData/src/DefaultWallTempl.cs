/*
 * Plain data holder for one wall template: an integer id, a name and a link back to the
 * WallDataTemplDict that owns it.
 */
namespace WelviVio.HCLoad.XmlData
{
    public class DefaultWallTempl
    {
        private WallDataTemplDict parent;
        private int nID;
        private string sName;

        /// <summary>
        /// Keeps the passed dictionary as parent without a null check; ID and Name start at 0 and
        /// null until set.
        /// </summary>
        public DefaultWallTempl( WallDataTemplDict wallDataTemplDict)
        {
            parent = wallDataTemplDict;
        }

        public WallDataTemplDict Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }

        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

 

    }
}
