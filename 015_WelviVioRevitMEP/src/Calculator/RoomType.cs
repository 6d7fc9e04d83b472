/*
 * Plain mutable record of four string properties describing a room type. It has no logic,
 * defaults, or checks, so any property may be null until it is set.
 */
namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 房间类型
    /// </summary>
    public class RoomType
    {
        private string kID;
        private string typeID;
        private string typeName;
        private string keyName;

        public string KID
        {
            get { return kID; }
            set { kID = value; }
        }

        public string TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }

        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }

        public string KeyName
        {
            get { return keyName; }
            set { keyName = value; }
        }
    }
}
