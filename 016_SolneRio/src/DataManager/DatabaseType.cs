/*
 * Chooses where a family library, or the utilization-factor database, is read from.
 */
namespace LampUseFactorManager
{
    /// <summary>
    /// 数据库类型：族库的存放方式（本地、用户、服务器），以及利用系数表所在库的连接方式。
    /// </summary>
    public enum DatabaseType
    {
        Local,
        User,
        Server,
        SqliteDB
    }
}
