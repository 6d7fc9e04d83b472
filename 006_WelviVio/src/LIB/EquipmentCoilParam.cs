/*
 * Holds an offset, a flag and three strings as a plain mutable object with no validation.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 风机风口参数
    /// </summary>
    public class EquipmentCoilParam
    {
        private string structType = "";
        private string installType = "";
        /// <summary>
        /// Name starts as "1" rather than empty, while both type strings start empty, so no string
        /// property is null unless a setter assigns null.
        /// </summary>
        private string name = "1";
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
        public string StructType
        {
            get { return structType; }
            set { structType = value; }
        }
        public string InstallType
        {
            get { return installType; }
            set { installType = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
