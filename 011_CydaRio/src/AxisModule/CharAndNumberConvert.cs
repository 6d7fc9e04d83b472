namespace CydaRio.AxisModule
{
    /// <summary>
    /// 字符与数字转换
    /// </summary>
    public class CharAndNumberConvert
    {
        /// <summary>
        /// The character code of the first character.
        /// </summary>
        public static int Chr2AscII(string character)
        {
            return character[0];
        }
    }
}
