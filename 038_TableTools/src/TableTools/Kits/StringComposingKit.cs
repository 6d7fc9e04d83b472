/*
 * Lays out a text inside a rectangle by splitting it into rows and choosing a font height and
 * width ratio. Each character gets a width weight of 1, and CalculateMText cuts the text into a
 * given number of rows of near-equal length. ComosingHorizontalAndVertical tries row counts and
 * font ratios, scoring each layout with CalculateUsageAreaRate against the rectangle's
 * width-to-height ratio, and then derives a font height from the best layout. ComosingVertical
 * instead takes a fixed font and computes the row count from the usable width.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TableTools.Kits
{
    class StringComposingKit
    {
        public StringComposingKit( string text, double rectangleWidth, double rectangleHeight)
        {
            m_Text = text;
            m_CharWidthList = GetCharWidthList(text);

            m_RectangleWidth = rectangleWidth;
            m_RectangleHeight = rectangleHeight;
        }

        /// <summary>
        /// Tries row counts from 1 up to the character count and, for each, font ratios from 0.5 to
        /// 0.9 in steps of 0.1, keeping the layout whose usage rate is nearest to width/height. The
        /// search stops once width/height exceeds ten times the current usage rate. Results are
        /// returned through the ref parameters.
        /// </summary>
        public void ComosingHorizontalAndVertical(ref double fontHeight, ref double fontRate, ref List<string> mText)
        {
            double  optimalRate = m_RectangleWidth / m_RectangleHeight;                                 //最佳使用率
            double optimalDifference = 100;                                                             //优化的进行填充的差异度来源于字数的统计
            double optimalFontRate = 0;                              
            List<string> optimalMText = null;

            bool tooLong = false;
            int rowsCount = 1;                                                                          //行数
            for (int i = 0; i < this.m_CharWidthList.Count && !tooLong; ++i)
            {
                double curFontRate = 0.5;
                for (int m = 0; m < 5; ++m)
                {
                    List<string> curMText = new List<string>();
                    CalculateMText(rowsCount, ref curMText);
                    double curUsageAreaRate = CalculateUsageAreaRate(curFontRate, curMText);
                    double curDifference = Math.Abs(optimalRate - curUsageAreaRate);
                    if (curDifference < optimalDifference)
                    {
                        optimalDifference = curDifference;
                        optimalFontRate = curFontRate;
                        optimalMText = curMText;
                    }
                    curFontRate += 0.1;

                    if ((optimalRate / curUsageAreaRate) > 10)     //待添加字符串太长
                    {
                        tooLong = true;
                        break;
                    }
                }

                rowsCount = rowsCount + 1;
            }

            fontRate = optimalFontRate;
            mText = optimalMText;
            fontHeight = CalculateFontHeight( optimalRate, fontRate, mText );
        }

        //垂直方向填充
        public void ComosingVertical(double fontHeight, double fontRate, double HFrameRate, ref List<string> mText)
        {
            int charCounts = this.m_Text.Length;                             //字符串字符数
            double fontRealHeight = fontHeight * fontRate;                   //文字实际高度
            // Width left after a frame allowance of HFrameRate character heights. Example: 10
            // characters with fontHeight 5 and fontRate 0.8 give 4 per character; a width of 20
            // with HFrameRate 1 leaves 16, so rows = ceil(10 * 4 / 16) = 3.
            double rectangleRealWidth = this.m_RectangleWidth - HFrameRate * fontRealHeight;
            int rowsCount = (int)Math.Ceiling(charCounts * fontRealHeight / (rectangleRealWidth));  //行数
            //重新计算对应的字符串
            CalculateMText(rowsCount, ref mText);
        }

        #region private方法
        /// <summary>
        /// Gives one weight of 1 per byte that ASCIIEncoding produces; CalculateMText sums these
        /// weights to decide where rows break.
        /// </summary>
        private List<int> GetCharWidthList(string str)                  //获取字符宽度的权值，统一为1
        {
            List<int> asciiList = new List<int>();
            if (str.Length == 0)
            {
                return asciiList;
            }

            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            byte[] byteArray = asciiEncoding.GetBytes(str);
            for (int i = 0; i < byteArray.Length; i++)    //权值计算标准统一化
            {
                asciiList.Add(1);
            }
            return asciiList;
        }
        /// <summary>
        /// Appends rows to mText without clearing it first.
        /// </summary>
        private void CalculateMText(int rowsCount, ref List<string> mText)             //算法优化(根据字符串权值进行分派)
        {
            int stringLength = m_Text.Length;
            //进行字符串处理，按照用户输入的文字结果得到文字的行数以及每行中对标签的位置
            int curRowSizeMax = (int)Math.Ceiling((stringLength * 1.0 / rowsCount));             //每行的最大容量

            int curRowCurSize = 0;   //字符计数

            int subStringStart = 0;
            for (int i = 0; i < m_CharWidthList.Count; ++i)
            {
                curRowCurSize += m_CharWidthList[i];
                if (curRowCurSize >= curRowSizeMax || i == m_CharWidthList.Count - 1)    //当行中的字符数量到达限制添加到mText中
                {
                    curRowCurSize = 0;
                    string curString = "";
                    for (int j = subStringStart; j <= i; ++j)
                    {
                        curString += this.m_Text[j];
                    }
                    mText.Add(curString);
                    subStringStart = i + 1;
                }
            }
        }
        /// <summary>
        /// Uses a fixed unit height of 10, so the result reduces to longest row length * fontRate /
        /// row count. Example: rows of 3, 3 and 1 at a ratio of 0.5 give 3 * 5 / 30 = 0.5.
        /// </summary>
        private double CalculateUsageAreaRate( double curFontRate, List<string> curMText )       //累计计算的使用率按照最大的行进行计算
        {
            double fontHeight = 10.0;                                               //字体宽度为10
            double curHeight = fontHeight * curFontRate; 
            double maxRowWidth = 0;
            for (int i = 0; i < curMText.Count; ++i)
            {
                double curRowWidth = curMText[i].Length * curHeight;                //行的宽度为字符数 与 宽度的集合
                if ( curRowWidth > maxRowWidth )
                {
                    maxRowWidth = curRowWidth;
                }
            }

            return maxRowWidth / (curMText.Count * fontHeight);       //填充率 = 矩形宽度 / 总的宽度( 按照文字格数进行宽度评算 )
        }
        /// <summary>
        /// When the layout is wider than the rectangle's ratio, width limits the font: rectangle
        /// width divided by the longest row gives a character width, which is divided by fontRate
        /// to get the height. Otherwise height limits the font, and each row gets rectangle height
        /// / row count.
        /// </summary>
        private double CalculateFontHeight( double optimalRate, double fontRate, List<string> mText )   //计算字体高度，达到上限！
        {
            double usageAreaRate = CalculateUsageAreaRate(fontRate, mText);

            //字体过大，调整为最大值，超出表格边!!!
            if(usageAreaRate > optimalRate)                         
            {
                int maxSize = 0;
                for (int i = 0; i < mText.Count; ++i)
                {
                    int curRowNum = mText[i].Length;
                    if (maxSize < curRowNum)
                    {
                        maxSize = curRowNum;
                    }
                }
            
                double fontWidth = this.m_RectangleWidth / maxSize;
                return fontWidth / fontRate;
            }
            else
            {
                return this.m_RectangleHeight / mText.Count;
            }
        }
        #endregion

        #region 成员变量

        private double m_RectangleWidth;
        private double m_RectangleHeight;
        private string m_Text = "";
        private List<int> m_CharWidthList = new List<int>();                       //字符串的宽度权值，统一为1

        #endregion
    }
}
