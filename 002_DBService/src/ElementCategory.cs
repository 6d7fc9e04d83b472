namespace DBService
{
    /// <summary>
    /// tbElementForRemove.Category: which kind of element of the architectural model the row names.
    /// </summary>
    public enum ElementCategory
    {
        ElementCategory_Beam = 0,
        ElementCategory_Column = 1,
        ElementCategory_Wall = 2,
        ElementCategory_Slab = 3
    }
}
