/*
 * Places and edits text notes from a text dialog, in a loop driven by the dialog result. OK places
 * the dialog text as new notes at each picked point, and Yes places copies of the text of a picked
 * note. Abort replaces the text of every note whose trimmed text matches a picked note, and Cancel
 * ends the command. OK and Yes keep placing until a pick throws, which reopens the dialog, while
 * Abort and any other result end the command after one pass. Each placed note takes its type from
 * the style list and is then resized and moved onto the picked point in a second transaction.
 */
using System;
using System.Resources;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using CydaRio.Assist;
using System.Text;
using Autodesk.Revit.ApplicationServices;

namespace CydaRio.DictModule
{
    [TransactionAttribute(TransactionMode.Manual),
    RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdDict : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {

            while (true)
            {
                // The dialog comes from DlgDict.GetInstance and is disposed at the end of each
                // pass; the next pass asks for it again.
                using (DlgDict dlg = DlgDict.GetInstance(cmdData))
                {
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        return Result.Succeeded;
                    }

                    #region if (result == DialogResult.OK)
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            // This loop has no exit of its own. An exception from PickPoint, such
                            // as a cancelled pick, reaches the outer catch, which reopens the
                            // dialog.
                            while (true)
                            {
                                string text =dlg.richTextBox1.Text.Trim();
                                XYZ xyz = null;

                                xyz = cmdData.Application.ActiveUIDocument.Selection.PickPoint("选择插入点");
                                using (Transaction trans = new Transaction(m_doc, "NewText"))
                                {
                                    trans.Start();
                                    try
                                    {
                                        // The note is created with width 1 and aligned to the
                                        // active view's right and up directions; its real width is
                                        // set later by SetTextNoteWitdth.
                                        TextNote textNote= m_doc.Create.NewTextNote(m_doc.ActiveView, xyz, m_doc.ActiveView.RightDirection, m_doc.ActiveView.UpDirection, 1,dlg.alignFlags, text);
                                        if (text != null && text.Length > 0)
                                        {
                                          int textWidth= System.Text.Encoding.Default.GetBytes(ReadTextMaxLenth(dlg.richTextBox1)).Length;
                                       }
                                        FilteredElementCollector collector = new FilteredElementCollector(m_doc);
                                        collector.OfClass(typeof(TextNoteType));
                                        IList<Element> elems = collector.ToElements();
                                        // Types are matched by name against the selected style;
                                        // with no match, the note keeps the type NewTextNote gave
                                        // it.
                                        foreach (Element e in elems)
                                        {
                                            if (e.Name == dlg.cbxStyle.SelectedItem.ToString())
                                            {
                                                textNote.ChangeTypeId(e.Id);
                                                break;
                                            }
                                        }
                                      // The creation is committed before resizing, so a failure in
                                      // the second transaction leaves the placed note at its
                                      // created size and position.
                                      trans.Commit();
                                        using (Transaction EditPosition = new Transaction(m_doc, "EditPosition"))
                                        {
                                            try
                                            {
                                                EditPosition.Start();
                                                SetTextNoteWitdth(textNote);
                                                // Moving by the difference between the pick and the
                                                // note's Coord puts the note's coordinate exactly on
                                                // the picked point.
                                                textNote.Location.Move(xyz - textNote.Coord);
                                                EditPosition.Commit();
                                            }
                                            catch
                                            {
                                                EditPosition.RollBack();
                                            }
                                        }
                                  }
                                    catch
                                    {
                                        // A failure while creating or typing the note undoes only
                                        // that note, and the loop goes on to the next pick.
                                        trans.RollBack();
                                    }
                                }
                            }
                        }
                        catch 
                        {
                           continue;
                        }

                       
                    }
                    #endregion

                    #region if (result == DialogResult.Yes)
                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            TextFilter filter = new TextFilter();
                            // The note is picked once, and its text is reused for every point
                            // picked in the loop below; a cancelled pick at either stage reopens
                            // the dialog.
                            Reference rf = cmdData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element, filter, "拾取文字:");
                            TextNote text = cmdData.Application.ActiveUIDocument.Document.GetElement(rf) as TextNote;
                            while (true)
                            {
                                XYZ xyz = cmdData.Application.ActiveUIDocument.Selection.PickPoint("选择插入点");
                                using (Transaction trans = new Transaction(m_doc, "Text"))
                                {
                                    try
                                    {
                                        trans.Start();
                                        // Text that matches none of the three labels keeps the
                                        // alignment chosen in the dialog.
                                        TextAlignFlags alignFlags = dlg.alignFlags;

                                        switch (dlg.cbxStyle.Text)
                                        {
                                            case "左对齐":
                                                alignFlags = TextAlignFlags.TEF_ALIGN_LEFT; break;
                                            case "居中对齐":
                                                alignFlags = TextAlignFlags.TEF_ALIGN_CENTER; break;
                                            case "右对齐":
                                                alignFlags = TextAlignFlags.TEF_ALIGN_RIGHT; break;
                                        }
                                        // Unlike the OK branch, copies are aligned to the fixed X
                                        // and Y axes rather than to the view directions.
                                        TextNote textNote = m_doc.Create.NewTextNote(m_doc.ActiveView, xyz, XYZ.BasisX,XYZ.BasisY, 1, alignFlags, text.Text);
                                        FilteredElementCollector collector = new FilteredElementCollector(m_doc);
                                        collector.OfClass(typeof(TextNoteType));
                                        IList<Element> elems = collector.ToElements();
                                        foreach (Element ele in elems)
                                        {
                                            if (ele.Name == dlg.cbxStyle.SelectedItem.ToString())
                                            {
                                                textNote.ChangeTypeId(ele.Id);
                                                break;
                                            }
                                        }
                                        trans.Commit();
                                        using (Transaction EditPosition = new Transaction(m_doc, "EditPosition"))
                                        {
                                            try
                                            {
                                                EditPosition.Start();
                                                SetTextNoteWitdth(textNote);
                                                textNote.Location.Move(xyz - textNote.Coord);
                                                EditPosition.Commit();
                                            }
                                            catch
                                            {
                                                EditPosition.RollBack();
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        trans.RollBack();
                                    }
                                }
                            }
                        }
                        catch
                        {
                            continue;
                        }                 
                    }
                    #endregion

                    #region if (result == DialogResult.Abort)
                    if (result == DialogResult.Abort)
                    {
                        // Picking and replacing share one transaction, so a cancelled pick rolls
                        // back and the command ends.
                        using (Transaction trans = new Transaction(m_doc,"Text"))
                        {
                            try
                            {
                                trans.Start();
                                TextFilter filter = new TextFilter();
                                Reference rf = cmdData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element, filter, "拾取要替换的文字:");
                                TextNote text = cmdData.Application.ActiveUIDocument.Document.GetElement(rf) as TextNote;
                                FilteredElementCollector collector = new FilteredElementCollector(cmdData.Application.ActiveUIDocument.Document);
                                collector.OfClass(typeof(TextNote));
                                if (collector != null)
                                {
                                    IList<Element> elems = collector.ToElements();
                                    foreach (Element ele in elems)
                                    {
                                        // Matching compares trimmed texts, so notes that differ
                                        // only in leading or trailing whitespace are all replaced,
                                        // the picked note included; the new text is the dialog
                                        // text, untrimmed.
                                        if ((ele as TextNote).Text.Trim() == text.Text.Trim())
                                        {
                                            (ele as TextNote).Text = dlg.richTextBox1.Text;
                                        }
                                    }
                                }
                                trans.Commit();
                            }
                            catch
                            {
                                trans.RollBack();
                            }
                        } 
                    }
                    #endregion
                }
                // Reached after Abort or any result other than OK, Yes and Cancel, and it ends the
                // command with Succeeded.
                break;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Returns the line with the largest Encoding.Default byte count, keeping the first on
        /// ties. With no lines, or only empty lines, it returns null, because no length exceeds 0.
        /// </summary>
        public static string ReadTextMaxLenth(System.Windows.Forms.RichTextBox tb)
        {
            string MaxText = null;
            int TextLength = 0;
            string[] arryLines=tb.Lines;
            for (int i = 0; i < arryLines.Length; i++)
            {
                int len = Encoding.Default.GetBytes(arryLines[i]).Length;
                if (len > TextLength)
                {
                    TextLength = len;
                    MaxText = arryLines[i].ToString();
                }
            }
            return MaxText;
        }

        private void SetTextNoteWitdth(TextNote textNote)
        {
            // The width comes from the note type. TEXT_SIZE times 100, multiplied by
            // LINE_PEN_WIDTH, gives a per-character value; that times the character count, divided
            // by 1.7, plus 1.5, becomes the width. For example, a text size of 0.01 and a pen
            // width of 2 give 2 per character, so 10 characters yield 10 * 2 / 1.7 + 1.5, about
            // 13.26.
            double fontSize = textNote.TextNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 100;
            double fontWidth = textNote.TextNoteType.get_Parameter(BuiltInParameter.LINE_PEN_WIDTH).AsDouble();

            // The text goes through an Encoding.Default round trip before its characters are
            // counted.
            string value = Encoding.Default.GetString(Encoding.Default.GetBytes(textNote.Text));
            double dJg = fontSize * fontWidth;
            double widthInMM = value.Length * dJg / 1.7; 
            textNote.Width = widthInMM+1.5;
        }
    }
}
