using System.Text;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 轴号字母与序号(genetic code)的转换. Letter labels count A..Y without I, O and Z (the axis
    /// letters), then AA, AB, ...: A is 1, Y is 23, AA is 24. Number labels use the number itself.
    /// </summary>
    public class CharStringAndGenericCodeConvert
    {
        private const string AxisLetters = "ABCDEFGHJKLMNPQRSTUVWXY";

        public static int EnglishToGenericCode(string english)
        {
            int code = 0;
            foreach (char ch in english)
            {
                code = code * AxisLetters.Length + AxisLetters.IndexOf(ch) + 1;
            }
            return code;
        }

        public static string GenericCodeToEnglish(int code)
        {
            StringBuilder english = new StringBuilder();
            while (code > 0)
            {
                code--;
                english.Insert(0, AxisLetters[code % AxisLetters.Length]);
                code /= AxisLetters.Length;
            }
            return english.ToString();
        }

        public static int GeneticCodeAddition(int code, int count)
        {
            return code + count;
        }

        public static int GeneticCodeSubtraction(int code, int count)
        {
            return code - count;
        }
    }
}
