namespace Assist
{
    /// <summary>
    /// 内置类别补充：the program's categories that its API enum of these versions does not name, by
    /// their ids.
    /// </summary>
    public enum BuiltInCategorySet
    {
        OST_MEPSpaceTags = -2008044
    }
}
