namespace WelviVio.Public.Encrypt
{
    /// <summary>
    /// Product identity shared by the licensing code. ProductId also fixes the license code file
    /// name.
    /// </summary>
    static class Helper
    {
        /// <summary>
        /// 产品名称
        /// </summary>
        public const string ProductName = "HYMEP for Revit 2.0";

        /// <summary>
        /// 产品Id
        /// </summary>
        public const int ProductId = 7064;
    }
}
