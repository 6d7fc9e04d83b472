/*
 * Shared helpers for the leader-text tools: Windows Forms input handling, text width estimates
 * from a text type's size and width factor, rotation of a vector about an axis, and lookups of
 * element type names in a Revit document. The collector methods produce name lists that
 * AddCombItems loads into combo boxes, and GetSelectType turns the chosen text back into an
 * element. Widths are estimated from byte counts under Encoding.Default, so results depend on the
 * system's ANSI code page.
 */
namespace CydaRio.LeadToLeader
{
    #region namespace
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Attributes;
    using System.Windows.Forms;
    using ComboBox = System.Windows.Forms.ComboBox;
    #endregion



    /// <summary>
    /// 通用方法类。
    /// </summary>
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    public class Helper
    {
        /// <summary>
        /// 终端对齐
        /// </summary>
        public const string ENDALIGN = "末端对齐";

        /// <summary>
        /// 居中对齐
        /// </summary>
        public const string MIDDLEALIGN = "居中对齐";

        /// <summary>
        /// 始端对齐
        /// </summary>
        public const string STARTALIGN = "始端对齐";

        /// <summary>
        /// 遍历最大连续控件
        /// </summary>
        /// <param name="tb">字符串输入框</param>
        /// <returns>最大连续字符</returns>
        public static string ReadTextMaxLenth(TextBox tb)
        {
            // Returns null when the box has no lines or only empty ones; on ties the first longest
            // line is kept because the comparison is strict.
            string maxRow = null;
            int maxLength = 0;
            string[] rows = tb.Lines;
            for (int i = 0; i < rows.Length; i++)
            {
                // Length is counted in Encoding.Default bytes, not characters, so under a
                // double-byte code page such as GBK a Chinese character counts as 2 and a digit as
                // 1. Example: "ab" and "中" both give 2, so "abc" with 3 wins.
                int length = Encoding.Default.GetBytes(rows[i]).Length;
                if (length > maxLength)
                {
                    maxLength = length;
                    maxRow = rows[i].ToString();
                }
            }
            return maxRow;
        }

        /// <summary>
        /// 旋转矩阵。
        /// 设vect(x,y,z)绕旋转轴(a,b,c)逆时针旋转deta弧度。令无量纲量
        /// λ=√(a*a+b*b+c*c) cos(a)=a/λ cos(β)=b/λ cos(γ)=c/λ
        /// </summary>
        /// <param name="vect">旋转前向量</param>
        /// <param name="axis">旋转轴</param>
        /// <param name="angle">弧度</param>
        /// <returns>旋转后向量</returns>
        public static XYZ Rotate(XYZ vect, XYZ axis, double angle)
        {
            // 首先计算矩阵系数
            double cosa = axis.X;
            // The axis components are used directly as the direction cosines, without dividing by
            // λ, so axis must already be a unit vector for the result to be a pure rotation.
            double cosb = axis.Y;
            double cosy = axis.Z;

            // r1 is the outer product of the axis with itself, r2 is the matrix of the cross
            // product axis × v, and r3 is the identity minus r1; r then sums r1 + cos(angle)·r3 +
            // sin(angle)·r2.
            double[,] r1 = new double[3, 3]
            {
                {cosa*cosa, cosa*cosb, cosa*cosy},
                {cosb*cosa, cosb*cosb, cosb*cosy},
                {cosy*cosa, cosy*cosb, cosy*cosy},
            };

            double[,] r2 = new double[3, 3]
            {
                {0, -cosy, cosb},
                {cosy, 0, -cosa},
                {-cosb, cosa, 0}
            };

            double[,] r3 = new double[3, 3]
            {
                {1-r1[0, 0], -r1[0, 1], -r1[0, 2]},
                {-r1[1, 0], 1-r1[1, 1], -r1[1, 2]},
                {-r1[2, 0], -r1[2, 1], 1-r1[2, 2]}
            };

            double[,] r = new double[3, 3]
            {
                {
                    r1[0, 0] + Math.Cos(angle) * r3[0, 0] + Math.Sin(angle)*r2[0, 0],
                    r1[0, 1] + Math.Cos(angle) * r3[0, 1] + Math.Sin(angle)*r2[0, 1],
                    r1[0, 2] + Math.Cos(angle) * r3[0, 2] + Math.Sin(angle)*r2[0, 2]
                },
                {
                    r1[1,0] + Math.Cos(angle) * r3[1, 0] + Math.Sin(angle)*r2[1, 0],
                    r1[1,1] + Math.Cos(angle) * r3[1, 1] + Math.Sin(angle)*r2[1, 1],
                    r1[1,2] + Math.Cos(angle) * r3[1, 2] + Math.Sin(angle)*r2[1, 2]
                },
                {
                    r1[2,0] + Math.Cos(angle) * r3[2, 0] + Math.Sin(angle)*r2[2, 0],
                    r1[2,1] + Math.Cos(angle) * r3[2, 1] + Math.Sin(angle)*r2[2, 1],
                    r1[2,2] + Math.Cos(angle) * r3[2, 2] + Math.Sin(angle)*r2[2, 2]
                },

            };

            // Example: vect (1,0,0), axis (0,0,1) and angle π/2 give r rows (0,−1,0), (1,0,0),
            // (0,0,1), so the result is (0,1,0), a counterclockwise quarter turn seen from +Z.
            XYZ result = new XYZ(r[0,0]*vect.X+r[0,1]*vect.Y+r[0,2]*vect.Z,
                r[1,0]*vect.X+r[1,1]*vect.Y+r[1,2]*vect.Z,
                r[2,0]*vect.X+r[2,1]*vect.Y+r[2,2]*vect.Z);
            return result;
        }

        /// <summary>
        /// 由于Revit的宽度包含部分10px的边框，所以在这里要给足长度。
        /// </summary>
        /// <param name="textNote">文字注释</param>
        public static void SetWitdth(TextNote textNote)
        {
            //先获取当字体大小，这里为毫米。为了方便运算×100换算为像素
            double size=textNote.TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100;
            //然后获取字形比例的比例值。
            double widthScale= textNote.TextNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
            byte[] bytes=Encoding.Default.GetBytes(textNote.Text);
            double textSize=size * widthScale;
            // The byte count times the scaled character size is divided by 1.7, and 1.5 is added.
            // Example: size 1 after the ×100, width factor 1 and a 10-byte text give 10/1.7 ≈
            // 5.88, so Width becomes about 7.38.
            double width = (bytes.Length * textSize) / 1.7;
            textNote.Width = width + 1.5;  //大概是其文本框的宽度
        }

        /// <summary>
        /// 获取文字大小
        /// 必须先计算出文字的字体进而才可以计算出每个字符的大小。由于在Revit中汉字和数字是两个不同样的设定。
        /// 因此在这里我们设定文字宽度都是按照汉字的进行计算。
        /// </summary>
        /// <param name="textNoteType">文字类型</param>
        /// <returns>单字宽度</returns>
        public static double FontSize(TextNoteType textNoteType)
        {
            //先获取当字体大小，这里为毫米。为了方便运算×100换算为像素
            double size = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100;

            //然后获取字形比例的比例值。
            double widthScale = textNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();

            // This is the same size × width-factor product that SetWitdth multiplies by the byte
            // count. Example: a size parameter of 0.025 and a width factor of 0.7 give 2.5 × 0.7 =
            // 1.75.
            return size * widthScale;
        }

        /// <summary>
        /// 获得系统族   返回同一类型的族名称集合
        /// </summary>
        /// <typeparam name="T">系统族.FamilySymbol类型对应的类</typeparam>
        /// <param name="doc">revit的document文档</param>
        /// <returns>当前项目中T类型元素的名称集合</returns>
        public static List<string> GetSystemFamilyElementList<T>(Document doc)
        {
            List<string> selectTypeStrList = new List<string>();
            try
            {
                FilteredElementCollector fec = new FilteredElementCollector(doc);
                IList<Element> targetFamilySymbols = fec.OfClass(typeof(T)).ToElements();
                foreach (Element elem in targetFamilySymbols)
                {
                    // Keeps only elements that are T; the name of every such element is added,
                    // duplicates included.
                    if (elem is T)
                    {
                        selectTypeStrList.Add(elem.Name);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is discarded and the method still returns the names collected up
                // to that point, possibly none.
                e.Message.ToString();
            }

            return selectTypeStrList;
        }

        /// <summary>
        /// 在当前项目中获取指定的【选择类型】的系统族类型
        /// </summary>
        /// <typeparam name="T">系统族.FamilySymbol类型对应的类</typeparam>
        /// <param name="doc">revit的document文档</param>
        /// <param name="selectTypeStr">【选择类型】下拉框的text文本</param>
        /// <returns>当前项目中的【选择类型】应的系统族类型</returns>
        public static Element GetSelectType<T>(Document doc, string selectTypeStr)
        {
            Element prefixMatch = null;
            try
            {
                FilteredElementCollector fec = new FilteredElementCollector(doc);
                IList<Element> targetFamilySymbols = fec.OfClass(typeof(T)).ToElements();
                foreach (Element elem in targetFamilySymbols)
                {
                    // An element whose name equals the text wins; otherwise the first element in
                    // collector order whose name starts with the text is returned.
                    // Returns null when none matches or on an exception.
                    if (elem is T && elem.Name == selectTypeStr)
                    {
                        return elem;
                    }
                    // An empty selectTypeStr is a prefix of every name, so the first T element
                    // becomes the prefix match; a null selectTypeStr makes StartsWith throw, which
                    // is caught and ends in null.
                    if (prefixMatch == null && elem is T && elem.Name.StartsWith(selectTypeStr))
                    {
                        prefixMatch = elem;
                    }
                }
                if (prefixMatch != null)
                {
                    return prefixMatch;
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

            return null;
        }

        /// <summary>
        /// 限制文本框值类型为数值
        /// </summary>
        /// <param name="sender">datagridviewcomboboxeditingcontrol</param>
        /// <param name="e">keypresseventargs</param>
        public static void TxtSetNum(object sender, KeyPressEventArgs e)
        {
            // Space becomes '\0', which suppresses the key; because '\0' is not above Space, the
            // parse test below is then skipped.
            if (e.KeyChar == (int)Keys.Space)
            {
                e.KeyChar = '\0';
            }

            if (e.KeyChar == '-')
            {
                // A minus sign is let through without parsing only when the text is empty, so it
                // can begin a negative number; otherwise it goes on to the parse test.
                if (((ComboBox) sender).Text.Length == 0)
                {
                    return;
                }
            }

            if (e.KeyChar > (int) Keys.Space)
            {
                try
                {
                    // A printable key is kept only if the current text with it appended still
                    // parses as a double. Example, with '.' as the decimal separator: "12" plus
                    // '.' gives "12." and is kept, while "3" plus '-' gives "3-" and is rejected.
                    // The key is always appended at the end whatever the caret position; control
                    // keys such as Backspace skip the test, and sender must be a ComboBox.
                    double.Parse(((ComboBox) sender).Text + e.KeyChar);
                }
                catch
                {
                    e.KeyChar = '\0';
                }
            }
        }

        /// <summary>
        /// 根据集合添加下拉菜单项
        /// </summary>
        /// <param name="levelList">文本工具名字集合</param>
        /// <param name="cb">datagridviewcomboboxeditingcontrol</param>
        public static void AddCombItems(List<string>levelList,ComboBox cb)
        {
            if (levelList != null)
            {
                foreach (string str in levelList)
                {
                    // Items are added after any already in the box; SelectedIndex 0 is set
                    // whenever the box then holds any item, including earlier ones.
                    cb.Items.Add(str);
                }
                if (cb.Items.Count > 0)
                    cb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 获得conduitType集合
        /// </summary>
        /// <param name="doc">revit的document文档</param>
        /// <param name="category">构件类型</param>
        /// <returns>Conduit线管类型集合</returns>
        public static List<string> GetConduitTypeStr(Document doc, BuiltInCategory category)
        {
            try
            {
                List<string> conduittypeStr = new List<string>();
                FilteredElementCollector fec1 = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType));
                // OfCategory applies its filter to fec1 itself, so its return value need not be
                // kept.
                fec1.OfCategory(category);
                IList<Element> targetFamilySymbols = fec1.ToElements();
                foreach (Element elem in targetFamilySymbols)
                {
                    conduittypeStr.Add(elem.Name);
                }

                return conduittypeStr;
            }
            catch (Exception e)
            {
                e.Message.ToString();
                // Unlike the other lookups, a failure here returns null instead of a list;
                // AddCombItems ignores a null list.
                return null;
            }
        }
    }
}
