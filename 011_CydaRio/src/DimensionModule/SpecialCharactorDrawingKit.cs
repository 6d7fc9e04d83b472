/*
 * Draws one line of mixed ordinary text and special symbols in the active Revit view by splitting
 * it into runs and placing each run as its own TextNote next to the previous one. A run that
 * SpecialCharactorAnalyser marks as special gets a text type using the special-symbol font, and
 * every other run gets the caller's named general type. The constructor must come first, since it
 * makes sure the symbol font is installed, reads the text size and width scale from the general
 * type, and finds or creates the matching symbol type. Run widths are estimated from character
 * counts by GetLength, not measured, and SplitString and MergeString split and rejoin text on
 * CRLF.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Text;
using System.Resources;
using System.Drawing.Printing;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.DimensionModule
{
    public class SpecialCharactorDrawingKit
    {
        
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);
        [DllImport("gdi32")]
        public static extern int AddFontResource(string lpFileName);

        /// <summary>
        /// Command context kept for the rest of the object's life; every drawing call reads the
        /// active document and active view through it.
        /// </summary>
        private ExternalCommandData m_Revit;
        private TextNoteType m_GeneralType;        //常规字符的类型，用于画文字
        private TextNoteType m_SpecialType;        //特殊符号的类型，用于画文字
        /// <summary>
        /// Holds the TEXT_SIZE value as Revit returns it, and GetTextNoteType passes it through
        /// feetToMM before putting it into the symbol type's name.
        /// </summary>
        private double m_TextHeight;               //文字在图纸上的高度（毫米）
        private double m_TextWidthScale;           //文字宽度比（100%）
        private double m_CharHeightCoefficient;    //文字高度系数（1.5倍，缺省值）
        private double m_CharWidthCoefficient;     //文字宽度系数（1.2倍，缺省值）

        //对齐方式
        public enum TextVerticalAlignment    //垂直对齐方式
        {
            TVA_TOP,
            TVA_BOTTOM,
            TVA_MIDDLE
        }

        public enum TextHorizontalAlignment  //水平对齐方式
        {
            THA_LEFT,
            THA_RIGHT,
            THA_CENTER
        }

        public double TextHeigth
        {
            get
            {
                return m_TextHeight;
            }
        }

        public double TextWidthScale
        {
            get
            {
                return m_TextWidthScale;
            }
        }

        public double CharHeightCoefficient
        {
            get
            {
                return m_CharHeightCoefficient;
            }
        }

        public double CharWidthCoefficient
        {
            get
            {
                return m_CharWidthCoefficient;
            }
        }

        /************************************************************
         * 构造函数
         * 输入参数：
         *           cmdData 外界环境
         *           generalTextTypeName 常规文字类型名称
         * ***********************************************************/
        public SpecialCharactorDrawingKit(ExternalCommandData cmdData, string generalTextTypeName)
        {
            m_CharHeightCoefficient = 1.5;
            m_CharWidthCoefficient = 1.2;

            // The font check runs before any document access so the symbol type created below can
            // name a font that is already registered.
            InitHYFont();

            m_Revit = cmdData;

            // Returns null when no text type has this name, so the name must exist or the
            // parameter reads below fail; this constructor changes the document and must run
            // inside an open transaction.
            m_GeneralType = GetTextNoteTypeByName(m_Revit.Application.ActiveUIDocument.Document, generalTextTypeName);  //创建常规文字类型，指定为英文字体
            m_TextHeight = m_GeneralType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble();
            m_TextWidthScale = m_GeneralType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
            m_GeneralType.get_Parameter(BuiltInParameter.LINE_PEN).Set(0);
            
            // The symbol type is matched by a name built from the general type's size and width
            // scale, so both kinds of run share one height and scale.
            m_SpecialType = GetTextNoteType("HY_Arial",m_TextHeight,m_TextWidthScale);
            //创建“FENVEVEX Arial”字体类型，与常规类型的唯一区别是：指定为“FENVEVEX Arial Unicode MS”字体
            m_SpecialType.get_Parameter(BuiltInParameter.LINE_PEN).Set(0);
            
        }

        private void InstallFont()                             //安装字体
        {
            // Copies the bundled font file from the application's Data folder into the Windows
            // fonts folder, then registers it for this session with AddFontResource and in the
            // profile's fonts section; nothing happens if the file is already there.
            string sFontPath2 = System.Environment.GetEnvironmentVariable("WINDIR") + "\\fonts";
            string fontFilename = "HY_ARIALUNI .TTF";
            string fontName = "FENVEVEX Arial Unicode MS";
            string fontPath = sFontPath2 + "\\" + fontFilename;

            string sExePath;
            if (!File.Exists(fontPath))
            {
                //复制字库文件到系统Fonts文件夹下
                sExePath = global::Assist.AssistFunc.GetAppRootPath() + "\\Data\\HY_ARIALUNI .TTF";
                File.Copy(sExePath, fontPath);
                //对系统注册字库文件
                AddFontResource(fontPath);
                WriteProfileString("fonts", fontName + "(TrueType)", fontFilename);
            }

        }

        private void InitHYFont()
        {
            InstalledFontCollection MyFont = new InstalledFontCollection();
            FontFamily[] Family = MyFont.Families;

            foreach (FontFamily TmpFont in Family)
            {
                // The family name must match exactly; if it is found the file copy is skipped.
                if (TmpFont.Name.CompareTo("FENVEVEX Arial Unicode MS") == 0)
                {
                    return;
                }
            }
            
            InstallFont();

        }

        /************************************************************
        * 在指定位置画单行文字（包括中文、英文、数字、特殊符号）
        * 输入参数：
        *           ptBase 基准点（以XYZ参数传入）
        *           text 文本字符串
        *           hAlignment 文字水平对齐方式
        *           vAlignment 文字垂直对齐方式
        * 输出参数：
        *           list 文本引用列表
        * ***********************************************************/
        public List<Element> DrawSingleRowCharactors(XYZ ptBase, string text, TextHorizontalAlignment hAlignment, TextVerticalAlignment vAlignment)
        {
            // Splits the text into runs tagged as special or general, then draws them with the
            // list overload.
            List<SpecialCharactorAnalyser.CharactorInfo> listInfo = SpecialCharactorAnalyser.SplitString(text);

            return DrawSingleRowCharactors(ptBase, listInfo, hAlignment, vAlignment);
        }

        private List<Element> DrawSingleRowCharactors(XYZ ptBase, List<SpecialCharactorAnalyser.CharactorInfo> charactorInfoList, TextHorizontalAlignment hAlignment, TextVerticalAlignment vAlignment)
        {
            Document db = m_Revit.Application.ActiveUIDocument.Document;
            List<Element> list = new List<Element>();

            // Half a character height at model scale, for example height h feet, width scale 1.0
            // and view scale 100 give h × 50.
            double dFactor = m_TextHeight * m_TextWidthScale * m_Revit.Application.ActiveUIDocument.ActiveView.Scale / 2.0;//乘以0.5为了以字符宽度（字符高度的一半）为偏移量

            TextAlignFlags vAlign = TextAlignFlags.TEF_ALIGN_TOP;  //默认垂直对齐方式：顶部对齐
            if (vAlignment == TextVerticalAlignment.TVA_MIDDLE)
            {
                vAlign = TextAlignFlags.TEF_ALIGN_MIDDLE;
            }
            else if (vAlignment == TextVerticalAlignment.TVA_BOTTOM)
            {
                vAlign = TextAlignFlags.TEF_ALIGN_BOTTOM;
            }

            // Width of the run placed just before, used to move the insertion point past it.
            double totalLength = 0;            //上一个已绘制字符或字符序列的宽度

            if (hAlignment == TextHorizontalAlignment.THA_LEFT)     //从左向右进行绘制
            {
                XYZ pt = ptBase;

                for (int i = 0; i < charactorInfoList.Count; i++)
                {
                    SpecialCharactorAnalyser.CharactorInfo charactorInfo = charactorInfoList[i];
                    // Empty runs make no note and leave the offset unchanged.
                    if (charactorInfo.m_Text.CompareTo("") == 0)
                    {
                        continue;
                    }

                    TextNote text = null;

                    // Estimated run width in model units, for example with dFactor h × 50,
                    // GetLength 4 and coefficient 1.2 the width is h × 240.
                    double width = dFactor * GetLength(charactorInfo.m_Text)* m_CharWidthCoefficient;    //当前字符或当前字符序列的宽度

                    // The point adds up along X, so each run starts where the previous run's
                    // estimated width ends.
                    pt = pt + new XYZ(totalLength, 0, 0);              //确定当前待绘制的字符或当前字符序列的起始位置

                    // Dividing by the view scale turns the model width into a paper width, h × 240
                    // / 100 = h × 2.4 in the example above; the note is left-aligned at pt.
                    text = db.Create.NewTextNote(db.ActiveView, pt, XYZ.BasisX, XYZ.BasisZ, width / m_Revit.Application.ActiveUIDocument.ActiveView.Scale, vAlign | TextAlignFlags.TEF_ALIGN_LEFT, charactorInfo.m_Text);
                    totalLength = width;                              //记录当前字符序列的宽度

                    // The type is set after creation, so each note first gets the default type and
                    // is then switched to the symbol or general type.
                    if (charactorInfo.m_Type == SpecialCharactorAnalyser.CharactorType.SpecialCharactor)
                    {
                        text.TextNoteType = m_SpecialType;
                    }
                    else
                    {
                        text.TextNoteType = m_GeneralType;
                    }
                    list.Add(text);
                }
            }
            else if (hAlignment == TextHorizontalAlignment.THA_RIGHT)  //从右向左进行绘制
            {
                XYZ pt = ptBase;

                // Right alignment walks the runs from last to first, so ptBase marks the right end
                // of the whole line.
                for (int i = (charactorInfoList.Count - 1); i >= 0; i--)
                {
                    SpecialCharactorAnalyser.CharactorInfo charactorInfo = charactorInfoList[i];
                    if (charactorInfo.m_Text.CompareTo("") == 0)
                    {
                        continue;
                    }

                    TextNote text = null;

                    double width = dFactor * GetLength(charactorInfo.m_Text)* m_CharWidthCoefficient;    //当前字符或当前字符序列的宽度

                    // Moving left by the width of the run just placed puts each earlier run to the
                    // left of the later ones, each right-aligned at its own point.
                    pt = pt - new XYZ(totalLength, 0, 0);              //确定当前待绘制的字符或当前字符序列的起始位置

                    text = db.Create.NewTextNote(db.ActiveView, pt, XYZ.BasisX, XYZ.BasisZ, width / m_Revit.Application.ActiveUIDocument.ActiveView.Scale, vAlign | TextAlignFlags.TEF_ALIGN_RIGHT, charactorInfo.m_Text);
                    totalLength = width;                              //记录当前字符序列的宽度

                    if (charactorInfo.m_Type == SpecialCharactorAnalyser.CharactorType.SpecialCharactor)
                    {
                        text.TextNoteType = m_SpecialType;
                    }
                    else
                    {
                        text.TextNoteType = m_GeneralType;
                    }
                    list.Add(text);
                }
            }
            else
            {
                // Only left and right alignment are handled, and THA_CENTER throws.
                throw new Exception("功能未实现.");
            }

            return list;
        }

        /************************************************************
        * 获得字符长度（ASCII）
        * 输入参数：
        *           str 要处理的字符串
        * 输出参数：
        *           字符长度
        * ***********************************************************/
        public static int GetLength(String str)
        {
            if (str == null)
            {
                return 0;
            }

            if (str.Length == 0)
            {
                 return 0;
            }

            // ASCIIEncoding turns every non-ASCII character into '?' (63), so such characters
            // count as two units, for example "AB中" gives 65, 66, 63 and a length of 4; a literal
            // '?' also counts as 2.
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            int tempLen = 0;
            byte[] s = ascii.GetBytes(str);
            foreach (byte b in s)
            {
                if (b == 63)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen += 1;
                }
            }
            return tempLen;
        }

        /************************************************************
        * 根据换行符拆分字符串
        * 输入参数：
        *           str 待拆分的字符串
        * 输出参数：
        *           拆分后的列表
        * ***********************************************************/
        public static List<string> SplitString(string str)
        {
            List<string> list = new List<string>();

            // The pattern is the exact CRLF pair, so a lone "\n" does not split, and a trailing
            // CRLF gives an empty last entry.
            string[] templist = System.Text.RegularExpressions.Regex.Split(str, "\r\n");

            for (int i = 0; i < templist.Length; i++)
            {
                list.Add(templist[i]);
            }

            return list;
        }

        /************************************************************
        * 合并换行符下的多行字符串
        * 输入参数：
        *           strList 多行字符串
        * 输出参数：
        *           单行字符串
        * ***********************************************************/
        public static string MergeString(List<string> strList)
        {
            // Rebuilds text that SplitString split, joining with CRLF; an empty list throws here
            // on index 0.
            string str = strList[0];
            for (int i = 1; i < strList.Count; i++)
            {
                str += "\r\n" + strList[i];
            }

            return str;
        }

        //函数体：根据名称查询文本类型
        private TextNoteType GetTextNoteTypeByName(Document doc, string name)
        {
            TextNoteType tnt = null;

            TextNoteTypeSet tnts = doc.TextNoteTypes;
            foreach (TextNoteType t in tnts)
            {
                // Keeps scanning after a match, so when names repeat the last matching type is
                // returned.
                if (t.Name.ToString().Equals(name))
                {
                    tnt = t;
                }
            }

            return tnt;
        }
        
        //创建文字类型（FENVEVEX Arial字体）
        private TextNoteType GetTextNoteType(string typeName, double size, double widthScale)
        {
            double size_MM = global::Assist.AssistFunc.feetToMM(size);
            // The name holds size and scale, for example size 3.5 mm and scale 0.7 give
            // "HY_Arial-3.5mm-0.7", so each size and scale pair gets its own type.
            typeName += "-" + size_MM.ToString("F1") + "mm-" + widthScale.ToString("F1");
            
            List<TextNoteType> listTypeSameFont = new List<TextNoteType>();//名称不同的其他文本类型

            FilteredElementCollector docFilter = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            ICollection<Element> eTypeSets = docFilter.OfClass(typeof(TextNoteType)).ToElements();
            foreach (Element eType in eTypeSets)
            {
                TextNoteType pType = eType as TextNoteType;
                if (pType !=null)
                {
                    // An existing type with this name is reused, with font, size and scale set
                    // again in case they were changed in the document.
                    if (pType.Name.CompareTo(typeName) == 0)
                    {
                        pType.get_Parameter(BuiltInParameter.TEXT_FONT).Set("FENVEVEX Arial Unicode MS");
                        pType.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(size);
                        pType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).Set(widthScale);
                        return pType;
                    }
                    else
                    {
                        listTypeSameFont.Add(pType);
                    }
                }
                
            }

            // Only reached when the document has no text types at all, since every other type goes
            // into the list.
            if (listTypeSameFont.Count < 1)             //没有找到字体类型，返回null
            {
                return null;
            }

            // Any existing type serves as a template, and the three parameters set below overwrite
            // what it inherits.
            TextNoteType newTextNoteType = listTypeSameFont[0].Duplicate(typeName) as TextNoteType;
            newTextNoteType.get_Parameter(BuiltInParameter.TEXT_FONT).Set("FENVEVEX Arial Unicode MS");
            newTextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(size);
            newTextNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).Set(widthScale);
            
            return newTextNoteType;                    //返回新创建的文本类型
        }

    }
}
