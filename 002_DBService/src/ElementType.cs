namespace DBService
{
    /// <summary>
    /// tbElementForRemove.ElementType: whether the row names an element of the old (architectural) model.
    /// </summary>
    public enum ElementType
    {
        OLD_ELEMENT = 0
    }
}
