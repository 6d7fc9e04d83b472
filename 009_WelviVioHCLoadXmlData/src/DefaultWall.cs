/*
 * Plain data holder for one wall: an integer id, a type string and a link back to the
 * DefaultWallCollect that owns it.
 */
namespace WelviVio.HCLoad.XmlData
{
    public class DefaultWall
    {
        private DefaultWallCollect parent;
        private int nWallId;
        private string sWallType;

        /// <summary>
        /// Stores the given owner without a null check, and Parent can repoint it later; WallId
        /// starts at 0 and WallType at null until set.
        /// </summary>
        public DefaultWall(DefaultWallCollect defaultWallCollect)
        {
            parent = defaultWallCollect;
        }

        public DefaultWallCollect Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public int WallId
        {
            get { return nWallId; }
            set { nWallId = value; }
        }


        public string WallType
        {
            get { return sWallType; }
            set { sWallType = value; }
        }
    }
}
