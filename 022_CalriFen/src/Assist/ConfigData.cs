namespace Assist
{
    /// <summary>
    /// 临时数据种类：what a section of the temp data file holds.
    /// </summary>
    public enum ConfigData
    {
        WireTagData,
        DoorWinData,
        DoorWinTagData
    }
}
