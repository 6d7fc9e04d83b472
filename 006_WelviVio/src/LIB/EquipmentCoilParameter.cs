using System.ComponentModel;
namespace WelviVio.LIB
{
    public class EquipmentCoilParameter
    {
        private string id;
        private string name;
        private string flow;
        private string coolPower;
        private string hotPower;
        private string structType;
        private string installType;

        private object dbFamily;
        /// <summary>
        /// 创建族记录
        /// </summary>
        public EquipmentCoilParameter() { id = "1"; name = ""; flow = ""; coolPower = ""; hotPower = ""; structType = ""; installType = ""; dbFamily=null; }
        /// <summary>
        /// Defaults Id to "1" like the parameterless constructor and clears every other string, so
        /// only the name differs; DbFamily stays null.
        /// </summary>
        public EquipmentCoilParameter(string name) { id = "1"; this.name = name; flow = ""; coolPower = ""; hotPower = ""; structType = ""; installType = ""; dbFamily = null; }
        /// <summary>
        /// Takes every field as given, including null strings, with no parsing, so Flow, CoolPower
        /// and HotPower are not checked to be numbers here.
        /// </summary>
        public EquipmentCoilParameter(string id, string name, string flow, string coolPower, string hotPower, string structType,string installType,object dbFamily) {
            this.id=id; this.name=name; this.flow=flow; this.coolPower=coolPower; this.hotPower=hotPower; this.structType=structType; this.installType=installType; this.dbFamily=dbFamily;
        }
        [DisplayName("序号")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        [DisplayName("规格名")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [DisplayName("风量")]
        public string Flow
        {
            get { return flow; }
            set { flow = value; }
        }
        [DisplayName("制冷量")]
        public string CoolPower
        {
            get { return coolPower; }
            set { coolPower = value; }
        }
        [DisplayName("制热量")]
        public string HotPower
        {
            get { return hotPower; }
            set { hotPower = value; }
        }
        [DisplayName("结构形式")]
        public string StructType
        {
            get { return structType; }
            set { structType = value; }
        }
        [DisplayName("安装形式")]
        public string InstallType
        {
            get { return installType; }
            set { installType = value; }
        }
        /// <summary>
        /// Has no DisplayName, so bound views that generate columns show it under its property
        /// name.
        /// </summary>
        public object DbFamily
        {
            get { return dbFamily; }
            set { dbFamily = value; }
        }
    }
}
