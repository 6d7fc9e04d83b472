/*
 * Places a drawing-title annotation in the active view at points picked by the user. It opens a
 * modeless dialog that supplies the title text, the text types and the optional scale label. Each
 * picked point then produces a title text note, an optional scale text note, a thick underline
 * and, in one style, a thin second underline. These elements are committed in one transaction and
 * grouped in a second. The command repeats until a point pick is cancelled, which closes the
 * dialog and ends it.
 */
#region Namespaces

using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Text;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Creation;
using Assist;
using HYTools;
using System.Windows.Forms;
using System.Diagnostics;

#endregion

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// 图名标注
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class CmdMapNameDim : HYCommandManual
    {
        /// <summary>
        /// Holds the process's main window handle. It is obtained on the first run and reused by
        /// later runs, since the field is static.
        /// </summary>
        public static WindowHandle _hWndRevit = null;

        // 粗线的线样式类别
        private const int WideLineCategoryId = -2000044;
        // 细线的线样式类别
        private const int ThinLineCategoryId = -2000042;

        /// <summary>
        /// Win32 SendMessage, used to post message code 7 to the main window after the dialog
        /// opens.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam); //声明SendMessage函数


        /// <summary>
        /// 处理主程序
        /// </summary>
        /// <param name="cmdData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        protected override Autodesk.Revit.UI.Result HYExcute(Autodesk.Revit.UI.ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            if (_hWndRevit == null)
            {
                System.Diagnostics.Process thisProcess = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr hWndWord = thisProcess.MainWindowHandle;//得到根窗口句柄
                _hWndRevit = new WindowHandle(hWndWord);


            }
            Autodesk.Revit.DB.View view = this.m_doc.ActiveView;

            string docName1 = view.Document.Title;
            string docName = view.Name;

            DimDate.FontFamily = AssistFunc.GetSystemFontTypeStringArray(m_doc);

            // The dialog opens modelessly over the main window, so the user can edit the title
            // while picking points.
            DlgMapNameDim _dlg = new DlgMapNameDim(docName);
            _dlg.Show(_hWndRevit);

            SendMessage(_hWndRevit.Handle, 7, IntPtr.Zero, IntPtr.Zero);
            Autodesk.Revit.Creation.Application appCreator = this.m_app.Create;

            // Each pass starts a new transaction. Every exit path rolls it back or commits it
            // before the next pass.
            while (true)
            {

                ElementSet elementSet = new ElementSet();
                Transaction trans = new Transaction(this.m_doc);
                trans.Start("revit");
                XYZ point = null;

                try
                {
                    point = this.m_uiDoc.Selection.PickPoint("请选择一个点"); //选中一点
                }
                catch (Exception)
                {
                    // Cancelling the point pick ends the command. The open transaction is rolled
                    // back and the dialog closed before returning.
                    trans.RollBack();
                    _dlg.Close();
                    return base.HYExcute(cmdData, ref message, elements);
                }

                // An empty title rolls back this pass and asks for another point instead of ending
                // the command.
                if (_dlg.MapNameStr == null || _dlg.MapNameStr.Length == 0)
                {
                    TaskDialog.Show("图名不能为空", "图名不能为空");
                    trans.RollBack();
                    continue;
                }

                XYZ xy1 = null;
                XYZ xy2 = null;
                double a = 0;

                Element element = Helper.GetSelectType<TextNoteType>(m_doc, _dlg.FontType);
                Element proportionTextNoteType = Helper.GetSelectType<TextNoteType>(m_doc, _dlg.proportionFontType);
                // The *100 and /100 cancel out, so the height is the type's text size times the
                // view scale. For example, a size of 0.01 at scale 100 gives 1.
                double height = element.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100 * view.Scale / 100;
                double widthFactor = element.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
                byte[] cool = System.Text.Encoding.Default.GetBytes(_dlg.MapNameStr);
                double cool1 = height * widthFactor;
                // The width estimate uses the title's byte count in the system default encoding,
                // so characters that encode to more bytes count as wider. For example, 8 bytes at
                // height 1 with width factor 1 gives 8 × 1 / 1.7 ≈ 4.7.
                double ss = cool.Length * (cool1 / 1.7);

                double height1 = proportionTextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100 * view.Scale / 100;
                double widthFactor1 = proportionTextNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
                a = height1 * widthFactor1;
                double maxHeight = 0;
                // The shorter text is moved down by the height difference so that both texts share
                // a bottom line. The scale text starts 0.5 past the estimated title width.
                if (height > height1)
                {
                    maxHeight = height;
                    xy2 = new XYZ(point.X, point.Y, point.Z);
                    xy1 = new XYZ(point.X + ss + 0.5, point.Y - (height - height1), point.Z);
                }
                else
                {
                    maxHeight = height1;
                    xy2 = new XYZ(point.X, point.Y - (height1 - height), point.Z);
                    xy1 = new XYZ(point.X + ss + 0.5, point.Y, point.Z);
                }


                if (point == null)// 选点判断
                {
                    break;
                }

                XYZ a1 = new XYZ(1, 0, 0);
                XYZ a2 = new XYZ(0, 0, 1);

                string str = _dlg.MapNameStr;

                TextNote nameText = m_doc.Create.NewTextNote(view, xy2, a1, a2, 0.001, TextAlignFlags.TEF_ALIGN_LEFT, str);
                elementSet.Insert(nameText);
                try
                {
                    // 名称字体
                    nameText.TextNoteType = element as TextNoteType;
                }
                catch (Exception)
                {
                    trans.RollBack();
                }
                // The note width is padded beyond the estimate so that the title doesn't wrap.
                nameText.Width = ss + 1.5;

                // 比例
                string str1 = _dlg.proportionSelect;
                double ss1 = 0;
                if (_dlg.isChecked)
                {
                    TextNote bili = m_doc.Create.NewTextNote(view, xy1, a1, a2, 1, TextAlignFlags.TEF_ALIGN_LEFT, str1);
                    elementSet.Insert(bili);
                    bili.TextNoteType = proportionTextNoteType as TextNoteType;
                    // The scale label's width uses its character count, not its byte count.
                    ss1 = a * str1.Length / 1.7;
                    bili.Width = ss1 + 1.5;

                    // In this style the underline also extends under the scale label.
                    if (_dlg.traditionOrNational && _dlg.isChecked)
                    {
                        ss = ss + ss1 + 0.5;
                    }
                }


                // 粗线
                XYZ wideLineStart = new XYZ(point.X, point.Y - ((maxHeight / 1.7) * 2) - (0.2 * view.Scale / 100), point.Z);
                // Both underlines sit twice maxHeight/1.7 below the picked point. The thick line
                // is a further 0.2 × scale/100 down, and the thin line another 0.2 × scale/100
                // below it. At scale 100 that is 0.2 and 0.4.
                XYZ wideLineEnd = new XYZ(point.X + ss, point.Y - ((maxHeight / 1.7) * 2) - (0.2 * view.Scale / 100), point.Z);
                XYZ thinLineStart = new XYZ(point.X, point.Y - ((maxHeight / 1.7) * 2) - (0.4 * view.Scale / 100), point.Z);
                XYZ thinLineEnd = new XYZ(point.X + ss, point.Y - ((maxHeight / 1.7) * 2) - (0.4 * view.Scale / 100), point.Z);

                Autodesk.Revit.DB.Line c = appCreator.NewLine(wideLineStart, wideLineEnd, true);
                DetailCurve d1 = m_doc.Create.NewDetailCurve(view, c);
                elementSet.Insert(d1);
                for (int i = 0; i < RevitVersionFuncs.LineStyles(m_doc, d1).Size; i++)
                {
                    GraphicsStyle lineStyle = RevitVersionFuncs.LineStyles(m_doc, d1)[i] as GraphicsStyle;
                    // The style is chosen by comparing the category's hash code with the wide-line
                    // constant. If no style matches, the curve keeps its default style.
                    if (lineStyle.GraphicsStyleCategory.GetHashCode() == WideLineCategoryId)
                    {
                        d1.LineStyle = lineStyle;
                    }
                }

                // The thin second underline is drawn only when traditionOrNational is set.
                if (_dlg.traditionOrNational)
                {
                    Autodesk.Revit.DB.Line c1 = appCreator.NewLine(thinLineStart, thinLineEnd, true);
                    DetailCurve d2 = m_doc.Create.NewDetailCurve(view, c1);
                    elementSet.Insert(d2);

                    for (int i = 0; i < RevitVersionFuncs.LineStyles(m_doc, d2).Size; i++)
                    {
                        GraphicsStyle lineStyle = RevitVersionFuncs.LineStyles(m_doc, d2)[i] as GraphicsStyle;
                        if (lineStyle.GraphicsStyleCategory.GetHashCode() == ThinLineCategoryId)
                        {
                            d2.LineStyle = lineStyle;
                        }
                    }
                }

                trans.Commit();
                // Grouping runs in its own transaction after the commit, so all texts and lines
                // created in this pass end up in a single group.
                Transaction transGroupEdit = new Transaction(this.m_doc, "group");
                transGroupEdit.Start();
                RevitVersionFuncs.NewGroup(m_doc, elementSet);
                transGroupEdit.Commit();
            }
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
