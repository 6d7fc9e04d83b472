namespace WelviVio.LIB
{
    /// <summary>
    /// 列表项: a list entry with a display name and a value.
    /// </summary>
    public class ListItem
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
