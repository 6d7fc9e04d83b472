/*
 * Subject kinds, which mix disciplines with database and tool entries; the last member has a
 * Chinese name.
 */
namespace SolneRio.DataManager
{
    public enum SubjectType
    {
        Architecture,
        HVAC,
        Electric,
        Plumbing,
        System,
        RootDB,
        FamilyDB,
        BasicModel,
        WallDB,
        DoorAndWindow,
        TableTools,
        SPrinklerSys,
        结构
    }
}
