/*
 * A two-member join setting in which UnJoin is 0 and ReJoin is 1.
 */
namespace CydaRio.WallModule
{
    public enum JoinType
    {
        UnJoin = 0,     // 不连接
        ReJoin = 1     // 连接
    }
}
