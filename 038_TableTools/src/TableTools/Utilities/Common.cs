/*
 * Small conversions: millimetres to feet (304.8 mm in a foot) and a character code to a
 * one-character string.
 */
using System;

namespace TableTools.Utilities
{
    public class Common
    {
        /// <summary>
        /// 毫米转为内部单位英尺
        /// </summary>
        public static double MMtoIntch(double val)
        {
            return val / 304.8;
        }

        /// <summary>
        /// ASCII码转为字符（65 为 "A"）
        /// </summary>
        public static string AscII2Chr(int asciiCode)
        {
            return Convert.ToChar(asciiCode).ToString();
        }
    }
}
