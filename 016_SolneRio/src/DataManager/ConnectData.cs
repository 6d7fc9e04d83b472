namespace SolneRio.DataManager
{
    /// <summary>
    /// 数据库链接参数数据结构
    /// </summary>
    public class ConnectData
    {
        #region Public Field
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName;

        /// <summary>
        /// 密码
        /// </summary>
        public string Password;

        /// <summary>
        /// 主机地址
        /// </summary>
        public string IP;
        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="server">服务器地址</param>
        /// <param name="user">用户名</param>
        /// <param name="sn">密码</param>
        public ConnectData(string server, string user, string sn)
        {
            // The constructor parameters are not in field order: server becomes IP, user becomes
            // UserName, and sn becomes Password.
            this.UserName = user;
            this.Password = sn;
            this.IP = server;
        }
        #endregion
    }
}
