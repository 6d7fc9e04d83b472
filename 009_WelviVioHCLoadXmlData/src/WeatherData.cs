namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 对应TB_WeatherData表中的一条记录
    /// </summary>
    public class WeatherData
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public WeatherData(Project project)
        {
            // Only the parent link is set here, and it is stored as given with no null check.
            // Every other field keeps its language default, 0 for int, 0.0 for double and null for
            // string, until a caller assigns it.
            parent = project;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 父级对象
        /// </summary>
        private Project parent;
        /// <summary>
        /// 父级对象
        /// </summary>
        public Project Parent
        {
            get { return parent; }
            // Reassigning only swaps the reference. This setter does not add the record to or
            // remove it from any collection of either project.
            set { parent = value; }
        }
        /// <summary>
        /// ID
        /// </summary>
        private int nID;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return nID; }
            // An ID that was never assigned reads as 0, so this class alone cannot tell it apart
            // from an ID that really is 0.
            set { nID = value; }
        }
        /// <summary>
        /// 气象参数版本
        /// </summary>
        private int nDataVersion;
        /// <summary>
        /// 气象参数版本
        /// </summary>
        public int DataVersion
        {
            get { return nDataVersion; }
            // Any int is accepted, and no version range is checked here.
            set { nDataVersion = value; }
        }
        /// <summary>
        /// 城市代码
        /// </summary>
        private int nCityId;
        /// <summary>
        /// 城市代码
        /// </summary>
        public int CityId
        {
            get { return nCityId; }
            // CityId and the City, Province and Country names are stored independently, and
            // nothing here keeps them consistent with each other.
            set { nCityId = value; }
        }
        /// <summary>
        /// 夏季空调干球温度点位
        /// </summary>
        private int nXjKtDqTmdDj;
        /// <summary>
        /// 夏季空调干球温度点位
        /// </summary>
        public int XjKtDqTmdDj
        {
            get { return nXjKtDqTmdDj; }
            set { nXjKtDqTmdDj = value; }
        }
        /// <summary>
        /// 行政区
        /// </summary>
        private int nDistrict;
        /// <summary>
        /// 行政区
        /// </summary>
        public int District
        {
            get { return nDistrict; }
            set { nDistrict = value; }
        }
        /// <summary>
        /// 城市名称
        /// </summary>
        private string sCity;
        /// <summary>
        /// 城市名称
        /// </summary>
        public string City
        {
            get { return sCity; }
            // City, Province and Country stay null until set, so readers must handle null as well
            // as empty text.
            set { sCity = value; }
        }
        /// <summary>
        /// 省份名称
        /// </summary>
        private string sProvince;
        /// <summary>
        /// 省份名称
        /// </summary>
        public string Province
        {
            get { return sProvince; }
            set { sProvince = value; }
        }
        /// <summary>
        /// 国家名称
        /// </summary>
        private string sCountry;
        /// <summary>
        /// 国家名称
        /// </summary>
        public string Country
        {
            get { return sCountry; }
            set { sCountry = value; }
        }
        /// <summary>
        /// WeatherData_1字段
        /// </summary>
        private double dJd;
        /// <summary>
        /// WeatherData_1字段
        /// </summary>
        public double Jd
        {
            get { return dJd; }
            // Jd and Wd accept any double, including negative values, NaN and infinities, and no
            // bounds are enforced.
            set { dJd = value; }
        }
        /// <summary>
        /// WeatherData_2字段
        /// </summary>
        private double dWd;
        /// <summary>
        /// WeatherData_2字段
        /// </summary>
        public double Wd
        {
            get { return dWd; }
            set { dWd = value; }
        }
        /// <summary>
        /// WeatherData_4字段
        /// </summary>
        private double dXjDqy;
        /// <summary>
        /// WeatherData_4字段
        /// </summary>
        public double XjDqy
        {
            get { return dXjDqy; }
            // Each double below defaults to 0.0, so an unassigned value reads exactly like a
            // stored 0.0. For example, a fresh record has XjDqy == 0.0 and DjDqy == 0.0.
            set { dXjDqy = value; }
        }
        /// <summary>
        /// WeatherData_7字段
        /// </summary>
        private double dXjKtSwGqWd;
        /// <summary>
        /// WeatherData_7字段
        /// </summary>
        public double XjKtSwGqWd
        {
            get { return dXjKtSwGqWd; }
            set { dXjKtSwGqWd = value; }
        }
        /// <summary>
        /// WeatherData_9字段
        /// </summary>
        private double dXjKtSwSqWd;
        /// <summary>
        /// WeatherData_9字段
        /// </summary>
        public double XjKtSwSqWd
        {
            get { return dXjKtSwSqWd; }
            set { dXjKtSwSqWd = value; }
        }
        /// <summary>
        /// WeatherData_11字段
        /// </summary>
        private double dXjKtRpjQw;
        /// <summary>
        /// WeatherData_11字段
        /// </summary>
        public double XjKtRpjQw
        {
            get { return dXjKtRpjQw; }
            set { dXjKtRpjQw = value; }
        }
        /// <summary>
        /// WeatherData_13字段
        /// </summary>
        private double dXjJsRjc;
        /// <summary>
        /// WeatherData_13字段
        /// </summary>
        public double XjJsRjc
        {
            get { return dXjJsRjc; }
            set { dXjJsRjc = value; }
        }
        /// <summary>
        /// WeatherData_22字段
        /// </summary>
        private double dXjSwPjFs;
        /// <summary>
        /// WeatherData_22字段
        /// </summary>
        public double XjSwPjFs
        {
            get { return dXjSwPjFs; }
            set { dXjSwPjFs = value; }
        }
        /// <summary>
        /// WeatherData_24字段
        /// </summary>
        private double dZryPjXdSd;
        /// <summary>
        /// WeatherData_24字段
        /// </summary>
        public double ZryPjXdSd
        {
            get { return dZryPjXdSd; }
            set { dZryPjXdSd = value; }
        }
        /// <summary>
        /// WeatherData_27字段
        /// </summary>
        private double dDjDqy;
        /// <summary>
        /// WeatherData_27字段
        /// </summary>
        public double DjDqy
        {
            get { return dDjDqy; }
            // DjDqy is kept apart from XjDqy, and setting one never changes the other.
            set { dDjDqy = value; }
        }
        /// <summary>
        /// WeatherData_31字段
        /// </summary>
        private double dDjKtSwGqWd;
        /// <summary>
        /// WeatherData_31字段
        /// </summary>
        public double DjKtSwGqWd
        {
            get { return dDjKtSwGqWd; }
            set { dDjKtSwGqWd = value; }
        }
        /// <summary>
        /// WeatherData_33字段
        /// </summary>
        private double dDjCnSwGqWd;
        /// <summary>
        /// WeatherData_33字段
        /// </summary>
        public double DjCnSwGqWd
        {
            get { return dDjCnSwGqWd; }
            set { dDjCnSwGqWd = value; }
        }
        /// <summary>
        /// WeatherData_41字段
        /// </summary>
        private double dDjSwPjFs;
        /// <summary>
        /// WeatherData_41字段
        /// </summary>
        public double DjSwPjFs
        {
            get { return dDjSwPjFs; }
            set { dDjSwPjFs = value; }
        }
        /// <summary>
        /// WeatherData_43字段
        /// </summary>
        private double dZlyPjXdSd;
        /// <summary>
        /// WeatherData_43字段
        /// </summary>
        public double ZlyPjXdSd
        {
            get { return dZlyPjXdSd; }
            set { dZlyPjXdSd = value; }
        }
        /// <summary>
        /// WeatherData_46字段
        /// </summary>
        private double dN;
        /// <summary>
        /// WeatherData_46字段
        /// </summary>
        public double N
        {
            // N, NE, E, SE, S, SW, W and NW are eight independent values. No total or relation
            // between them is enforced, and each defaults to 0.0.
            get { return dN; }
            set { dN = value; }
        }
        /// <summary>
        /// WeatherData_47字段
        /// </summary>
        private double dNE;
        /// <summary>
        /// WeatherData_47字段
        /// </summary>
        public double NE
        {
            get { return dNE; }
            set { dNE = value; }
        }
        /// <summary>
        /// WeatherData_48字段
        /// </summary>
        private double dE;
        /// <summary>
        /// WeatherData_48字段
        /// </summary>
        public double E
        {
            get { return dE; }
            set { dE = value; }
        }
        /// <summary>
        /// WeatherData_49字段
        /// </summary>
        private double dSE;
        /// <summary>
        /// WeatherData_49字段
        /// </summary>
        public double SE
        {
            get { return dSE; }
            set { dSE = value; }
        }
        /// <summary>
        /// WeatherData_50字段
        /// </summary>
        private double dS;
        /// <summary>
        /// WeatherData_50字段
        /// </summary>
        public double S
        {
            get { return dS; }
            set { dS = value; }
        }
        /// <summary>
        /// WeatherData_51字段
        /// </summary>
        private double dSW;
        /// <summary>
        /// WeatherData_51字段
        /// </summary>
        public double SW
        {
            get { return dSW; }
            set { dSW = value; }
        }
        /// <summary>
        /// WeatherData_52字段
        /// </summary>
        private double dW;
        /// <summary>
        /// WeatherData_52字段
        /// </summary>
        public double W
        {
            get { return dW; }
            set { dW = value; }
        }
        /// <summary>
        /// WeatherData_53字段
        /// </summary>
        private double dNW;
        /// <summary>
        /// WeatherData_53字段
        /// </summary>
        public double NW
        {
            get { return dNW; }
            set { dNW = value; }
        }
        /// <summary>
        /// WeatherData_60字段
        /// </summary>
        private double dDbmPjWd;
        /// <summary>
        /// WeatherData_60字段
        /// </summary>
        public double DbmPjWd
        {
            // DbmPjWd, DbmZryPjWd and DbmZlyPjWd are stored separately, and none is computed from
            // the others here, so each has to be assigned on its own.
            get { return dDbmPjWd; }
            set { dDbmPjWd = value; }
        }
        /// <summary>
        /// WeatherData_61字段
        /// </summary>
        private double dDbmZryPjWd;
        /// <summary>
        /// WeatherData_61字段
        /// </summary>
        public double DbmZryPjWd
        {
            get { return dDbmZryPjWd; }
            set { dDbmZryPjWd = value; }
        }
        /// <summary>
        /// WeatherData_62字段
        /// </summary>
        private double dDbmZlyPjWd;
        /// <summary>
        /// WeatherData_62字段
        /// </summary>
        public double DbmZlyPjWd
        {
            get { return dDbmZlyPjWd; }
            set { dDbmZlyPjWd = value; }
        }
        #endregion
    }
}
