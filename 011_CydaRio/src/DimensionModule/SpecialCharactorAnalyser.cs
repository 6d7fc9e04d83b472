/*
 * Splits a string into an ordered list of runs: each character whose Latin-1 byte is 192 to 195
 * becomes its own special entry, and the characters between them are grouped into general entries.
 * The special positions are found first, then the text is cut piece by piece, so joining all
 * m_Text values rebuilds the input.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CydaRio.DimensionModule
{
    public class SpecialCharactorAnalyser
    {
        public enum CharactorType
        {
            GeneralCharactor = 0,
            SpecialCharactor = 1
        };
        public struct CharactorInfo
        {
            public CharactorType m_Type;
            public string m_Text;
        };

        public static List<CharactorInfo> SplitString(string text)
        {
            // Each byte position found here is later used as a character position in text.
            Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
            List<int> specialCharIndex = new List<int>();
            byte[] bytes = latin1.GetBytes(text);
            for (int i = 0; i < bytes.Length; i++)
            {
                int num = bytes[i];
                if (num == 192 || num == 193 || num == 194 || num == 195)
                {
                    specialCharIndex.Add(i);
                }
            }

            List<CharactorInfo> charactorArray = new List<CharactorInfo>();

            int originStringLength = 0;
            for (int i = 0; i < specialCharIndex.Count; i++)
            {
                // Positions refer to the full input, but text shrinks on each pass, so subtracting
                // the consumed count gives the offset in the remainder. For input abXcY with X and
                // Y special, the positions are 2 and 4, and the offsets become 2-0=2 and 4-3=1.
                int index = specialCharIndex[i] - originStringLength;
                string originText = "";
                string specialText = "";

                originText = text.Substring(0, index);

                //Add origin text.
                if (originText.CompareTo("") != 0)
                {
                    CharactorInfo ci = new CharactorInfo();
                    ci.m_Type = CharactorType.GeneralCharactor;
                    ci.m_Text = originText;
                    charactorArray.Add(ci);
                    originStringLength += originText.Length;
                }

                specialText = text.Substring(index, 1);
                CharactorInfo ci2 = new CharactorInfo();
                ci2.m_Type = CharactorType.SpecialCharactor;
                ci2.m_Text = specialText;
                charactorArray.Add(ci2);

                originStringLength++;
                text = text.Substring(index + 1, text.Length - index - 1);
            }

            // This is the text after the last special character, or the whole input when none were
            // found.
            if (text.CompareTo("") != 0)
            {
                CharactorInfo ci3 = new CharactorInfo();
                ci3.m_Type = CharactorType.GeneralCharactor;
                ci3.m_Text = text;
                charactorArray.Add(ci3);
            }
            return charactorArray;
        }
    }
}
