namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 边线的位置: a side line still outside its pole's axis (drawn), or trimmed inside it (dropped).
    /// </summary>
    public enum BoxSide2Enum
    {
        Side2_Inside,
        Side2_Outside
    }
}
