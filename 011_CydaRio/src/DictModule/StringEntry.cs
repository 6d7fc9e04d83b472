namespace CydaRio.DictModule
{
    /// <summary>
    /// 词条: an entry of the dictionary, its name and its text.
    /// </summary>
    public class StringEntry
    {
        public string Name { get; set; }

        public string Text { get; set; }
    }
}
