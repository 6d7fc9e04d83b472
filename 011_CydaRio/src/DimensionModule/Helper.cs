/*
 * Static helpers for text and form input. They split strings into lines by estimated width, size
 * TextNote boxes, rotate vectors about an axis, find element types by name, limit key presses to
 * numbers and fill combo boxes. Text width is estimated from the byte count in Encoding.Default
 * rather than from the character count. A character that takes two bytes there counts as two
 * half-width characters.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;

namespace CydaRio.DimensionModule
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class Helper
    {
        public const string ENDALIGN = "末端对齐";
        public const string MIDDLEALIGN = "居中对齐";
        public const string STARTALIGN = "始端对齐";
        public const string INLINEEND = "在线端";
        public const string INLINEMIDDLEALIGN = "齐线中";
        public const string INLINESTART = "齐线端";

        /// <summary>
        /// sprit the string by textboxwidth
        /// </summary>
        /// <param name="arrayStr"></param>
        /// <returns></returns>
        public static List<List<string>> SpilitStr(string[] arrayStr, double lineWidth, double fontSize)
        {
            List<List<string>> arrayStrSpilitAll = new List<List<string>>();//将整个字符串分割成若干行的集合
            byte[] byteStr = null;//存储一行字符串用的数组

            for (int j = 0; j < arrayStr.Length; j++)
            {
                List<string> arrayStrSpilit = new List<string>();//将一行字符串分割成若干行的集合
                string s = arrayStr[j];
                byteStr = System.Text.Encoding.Default.GetBytes(s);
                //考尔地计算传入的字符串长度
                double strWidth = byteStr.Length * fontSize / 2;
                // Truncation means a string just under two line widths still gets one line. Zero
                // is raised to one, so an empty string yields a single empty slice.
                int lineCount = (int)(strWidth / lineWidth);//文字行数
                if (lineCount == 0)
                {
                    lineCount = 1;
                }
                //分行后每行文字个数
                int count = 0;
                if (count == 0)
                {
                    // Characters per slice come from splitting the character count evenly over the
                    // byte-based line count; any remainder goes into the last slice.
                    count = s.Length / lineCount;
                }
                int startIndex = 0;//用于Substring分割 

                for (int i = 0; i < lineCount; i++)
                {
                    try
                    {
                        // The last slice, or one that would reach or pass the end, takes all that
                        // is left, so Substring never runs past the string.
                        if (startIndex + count < s.Length && i < lineCount - 1)
                        {
                            string strSubstring = s.Substring(startIndex, count);
                            arrayStrSpilit.Add(strSubstring);
                        }
                        else
                        {
                            string strSubstring = s.Substring(startIndex, s.Length - startIndex);
                            arrayStrSpilit.Add(strSubstring);
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    startIndex += count;
                }
                arrayStrSpilitAll.Add(arrayStrSpilit);
            }
            return arrayStrSpilitAll;
        }

        /// <summary>
        /// 读取多行文本,取最长的数值判断文本长度
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        public static string ReadTextMaxLenth(System.Windows.Forms.TextBox tb)
        {
            string resultStr = null;
            int maxLenth = 0;
            string[] allLine = tb.Lines;
            foreach (string line in allLine)
            {
                // Lines are measured in bytes, not characters. On a tie the first line is kept,
                // and null is returned when every line is empty or there are none.
                int lenth = System.Text.Encoding.Default.GetBytes(line).Length;
                if (lenth > maxLenth)
                {
                    maxLenth = lenth;
                    resultStr = line.ToString();
                }
            }
            return resultStr;
        }

        /// <summary>
        /// 绕轴线旋转相量
        /// </summary>
        /// <param name="vect">旋转的向量</param>
        /// <param name="axis">定义旋转的轴线</param>
        /// <param name="angle">旋转的角度，逆时针方向为正</param>
        /// <returns>旋转后的向量</returns>
        public static XYZ Rotate(XYZ vect, XYZ axis, double angle)
        {
            // Builds the rotation matrix M = aaᵀ + cos θ (I − aaᵀ) + sin θ [a]×. Here p is the
            // outer product aaᵀ, ps the cross-product matrix [a]× and pi is I − p. The axis must
            // be unit length for M to be a pure rotation. Example: axis (0,0,1) and angle π/2 turn
            // (1,0,0) into (0,1,0).
            double u = axis.X, v = axis.Y, w = axis.Z;
            //Rotate matrix
            double[,] p = new double[3, 3] { { u * u, u * v, u * w }, { u * v, v * v, v * w }, { u * w, v * w, w * w } };

            double[,] ps = new double[3, 3] { { 0, -w, v }, { w, 0, -u }, { -v, u, 0 } };

            double[,] pi = new double[3, 3]
            { 
                { 1-p[0,0],-p[0,1],-p[0,2] },
                { -p[1,0],1-p[1,1],-p[1,2] },
                { -p[2,0],-p[2,1],1-p[2,2] }
            };
            double[,] m = new double[3, 3]  
            {
               { p[0,0]+ Math.Cos(angle)*pi[0,0]+Math.Sin(angle)*ps[0,0], p[0,1]+ Math.Cos(angle)*pi[0,1]+Math.Sin(angle)*ps[0,1], p[0,2] + Math.Cos(angle)*pi[0,2]+Math.Sin(angle)*ps[0,2] },
               { p[1,0]+ Math.Cos(angle)*pi[1,0]+Math.Sin(angle)*ps[1,0], p[1,1]+ Math.Cos(angle)*pi[1,1]+Math.Sin(angle)*ps[1,1], p[1,2] + Math.Cos(angle)*pi[1,2]+Math.Sin(angle)*ps[1,2] },
               { p[2,0]+ Math.Cos(angle)*pi[2,0]+Math.Sin(angle)*ps[2,0], p[2,1]+ Math.Cos(angle)*pi[2,1]+Math.Sin(angle)*ps[2,1], p[2,2] + Math.Cos(angle)*pi[2,2]+Math.Sin(angle)*ps[2,2] }
            };

            return new XYZ(m[0, 0] * vect.X + m[0, 1] * vect.Y + m[0, 2] * vect.Z, m[1, 0] * vect.X + m[1, 1] * vect.Y + m[1, 2] * vect.Z, m[2, 0] * vect.X + m[2, 1] * vect.Y + m[2, 2] * vect.Z);
        }

        /// <summary>
        ///根据字符串的长度计算文字框的宽度
        /// </summary>
        /// <param name="textNote"></param>
        public static void SetWitdth(TextNote textNote)
        {
            // Text height is TEXT_SIZE × 100 × width scale, the same product FontSize returns.
            // Example: size 0.01, scale 1 and text "ab" (2 bytes) give height 1 and width 2 × 1 /
            // 1.7 + 1.5 ≈ 2.68.
            double size = textNote.TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100;
            double a = textNote.TextNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();

            byte[] allStr = System.Text.Encoding.Default.GetBytes(textNote.Text);

            //文字高度
            double textHeight = size * a;
            //AutoCAD默认的字符高宽比为0.7, 转换到Revit时为:0.7/0.47=1.7
            double aa = (allStr.Length * textHeight) / 1.7;
            // The 1.5 is added on top of the byte-based estimate, so even empty text gets width
            // 1.5.
            textNote.Width = aa + 1.5;
        }

        /// <summary>
        /// 获取文字高度
        /// </summary>
        /// <param name="textNoteType"></param>
        /// <returns></returns>
        public static double FontSize(TextNoteType textNoteType)
        {
            double size = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100;
            double width = textNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
            //文字高度
            return size * width;
        }

        /// <summary>
        /// 获取指定类型和名称的对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <param name="selectTypeStr"></param>
        /// <returns></returns>
        public static Element GetSelectType<T>(Document doc, string selectTypeStr)
        {
            // A name equal to the text wins; otherwise prefix match, so "A" also matches "AB".
            // When several names match, the collector order decides which one is returned.
            // Returns null when nothing matches or the lookup throws.
            Element prefixMatch = null;
            try
            {
                FilteredElementCollector FEC = new FilteredElementCollector(doc);
                IList<Element> Elements = FEC.OfClass(typeof(T)).ToElements();
                foreach (Element ele in Elements)
                {
                    if (ele is T && ele.Name == selectTypeStr)
                    {
                        return ele;
                    }
                    if (prefixMatch == null && ele is T && ele.Name.StartsWith(selectTypeStr))
                    {
                        prefixMatch = ele;
                    }
                }
                if (prefixMatch != null)
                {
                    return prefixMatch;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// 高度只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void TxtSetNum(object sender, KeyPressEventArgs e)
        {
            // Setting KeyChar to '\0' cancels the keystroke, so spaces never reach the box.
            if (e.KeyChar == ' ')
            {
                e.KeyChar = '\x0000';
            }

            // A minus goes through only into an empty box, because "-" alone would fail the parse
            // below.
            if (e.KeyChar == '-' && ((ComboBox)sender).Text.Length == 0)
            {
                return;
            }

            // Control keys such as Backspace are below ' ' and pass unchecked. The check appends
            // the key to the end of the current text, whatever the caret position or selection.
            // Example: "1." then '5' parses as 1.5 and is kept; "1.5" then '.' fails and is
            // dropped.
            if (e.KeyChar > ' ')
            {
                try
                {
                    double.Parse(((ComboBox)sender).Text + e.KeyChar.ToString());
                }
                catch
                {
                    e.KeyChar = '\x0000';
                }
            }
        }

        /// <summary>
        /// 高度只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void TxtSet(object sender, KeyPressEventArgs e)
        {
            // Same rules as TxtSetNum, for a TextBox sender; attached to any other control type,
            // the cast throws.
            if (e.KeyChar == ' ')
            {
                e.KeyChar = '\x0000';
            }

            if (e.KeyChar == '-' && ((TextBox)sender).Text.Length == 0)
            {
                return;
            }

            if (e.KeyChar > ' ')
            {
                try
                {
                    double.Parse(((TextBox)sender).Text + e.KeyChar.ToString());
                }
                catch
                {
                    e.KeyChar = '\x0000';
                }
            }
        }

        /// <summary>
        /// 向combbox容器中添加名称
        /// </summary>
        /// <param name="levelList"></param>
        /// <param name="cb"></param>
        public static void AddCombItems(List<string> levelList, ComboBox cb)
        {
            // Items are appended, not replaced, and the first item is selected whenever the box
            // holds any. A null list leaves the box unchanged.
            if (levelList != null)
            {
                foreach (string level in levelList)
                {
                    cb.Items.Add(level);
                }
                if (cb.Items.Count > 0)
                {
                    cb.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 获取线管类型str
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static List<string> GetConduitTypeStr(Document doc, BuiltInCategory category)
        {
            try
            {
                List<string> typeStr = new List<string>();
                // Gathers the names of conduit types in the given category. It returns an empty
                // list when there are none and null if the query throws.
                var collector = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType));
                collector.OfCategory(category);
                IList<Element> elements = collector.ToElements();
                foreach (Element ele in elements)
                {
                    typeStr.Add(ele.Name);
                }
                return typeStr;
            }
            catch (Exception e)
            {
                e.Message.ToString();
                return null;
            }
        }
    }
}
