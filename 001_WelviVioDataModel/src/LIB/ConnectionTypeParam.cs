namespace WelviVio.LIB
{
    /// <summary>
    /// 连接方式: how a terminal is connected (an integer code) and at what distance.
    /// </summary>
    public class ConnectionTypeParam
    {
        public int Type { get; set; }

        public double Distance { get; set; }
    }
}
