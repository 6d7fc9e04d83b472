using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WelviVio.LIB
{
    /// <summary>
    /// Orders type names by the numbers they hold, in turn, so "DN20" comes before "DN100" and
    /// "400x200" before "1000x200"; names alike in their numbers are ordered by their text.
    /// </summary>
    public class ListSortByNumber : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            MatchCollection xNumbers = Regex.Matches(x ?? "", @"\d+(\.\d+)?");
            MatchCollection yNumbers = Regex.Matches(y ?? "", @"\d+(\.\d+)?");
            for (int i = 0; i < xNumbers.Count && i < yNumbers.Count; i++)
            {
                int result = double.Parse(xNumbers[i].Value, System.Globalization.CultureInfo.InvariantCulture)
                    .CompareTo(double.Parse(yNumbers[i].Value, System.Globalization.CultureInfo.InvariantCulture));
                if (result != 0)
                {
                    return result;
                }
            }
            int countResult = xNumbers.Count.CompareTo(yNumbers.Count);
            return countResult != 0 ? countResult : string.Compare(x, y, StringComparison.Ordinal);
        }
    }
}
