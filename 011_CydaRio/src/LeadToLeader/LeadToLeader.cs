/*
 * Runs a modeless leader-annotation command: it finds the Revit main window, fills
 * DimensionModule's static dialog data with the text and arrow types, shows DlgLeaderDim and then
 * loops on point picks to build leader notes. Each cycle picks two leader points, optionally
 * forced to a fixed angle, draws a temporary model line as a preview and picks a third point for
 * the text extent. It then creates a dot text note whose leader runs through those points and
 * places upper and lower text notes aligned as the dialog says. The dialog's Enabled flag records
 * how far a cycle got, so a cancelled pick knows whether to end the command or only restart.
 * Optional follow-up loops add more leaders to the same note.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
namespace CydaRio.LeadToLeader
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.TransactionAttribute(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    public class LeadToLeader : IExternalCommand
    {
        /// <summary>
        /// The ANSI SendMessage entry point is used below only to give the Revit window the focus
        /// after the dialog opens.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd,//要发送消息窗体的句柄
                                              int wMsg,//具体的消息
                                              IntPtr wParam,//字或者字节信息
                                              IntPtr lParam);//长整数信息
        /// <summary>
        /// Static, so the handle found on the first run is kept and reused by later runs of the
        /// command.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //获得Revit窗口
            if (_hWndRevit == null)
            {
                // If several processes are named Revit, the first one returned is used; if none
                // exists, the handle stays null.
                Process[] processes = Process.GetProcessesByName("Revit");//获得当前Revit进程
                if (0 < processes.Length)
                {
                    IntPtr HWND = processes[0].MainWindowHandle;//获取Revit窗口
                    _hWndRevit = new HYTools.WindowHandle(HWND);
                }
            }
            // The leader window is DimensionModule's, which hands the focus back to the window it knows.
            DimensionModule.CmdLeaderDim._hWndRevit = DimensionModule.CmdLeaderDim._hWndRevit ?? _hWndRevit;
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document document = uidoc.Document;
            View view = document.ActiveView;//获取当前的活动列
            XYZ firstPoint = null;
            XYZ secondPoint = null;
            XYZ threePoint = null;
            Autodesk.Revit.DB.Line ori1 = null;//初始划线
            Plane _plane1 = null;
            SketchPlane _sp1 = null;
            ModelCurve _mc1 = null;
            XYZ elbow = null;
            #region 隔线引出
            // These static lists are read by the dialog to fill its text type and arrow type
            // choices, so they must be set before the dialog is created.
            DimensionModule.DimDate.FontFamily = Helper.GetSystemFamilyElementList<TextNoteType>(document);//获得所有文字类型
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // Collects the name of every element type whose family name is the arrowhead family
            // name below; types with no family-name parameter are skipped.
            IList<Element> elements1 = collector.OfClass(typeof(ElementType)).ToElements();
            List<string> _ft = new List<string>();
            foreach (var item in elements1)
            {
                Parameter familyParam = item.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM);
                string ty = familyParam != null ? familyParam.AsString() : null;
                if (ty == "箭头")
                {
                    _ft.Add(item.Name);
                }
            }
            DimensionModule.DimDate.ArrowType = _ft;
            DimensionModule.DlgLeaderDim leadToLeaderForm = new DimensionModule.DlgLeaderDim();
            // The dialog is modeless and owned by the Revit window, so picks in the view can go on
            // while it stays open.
            leadToLeaderForm.Show(_hWndRevit);
            //Revit主窗口获得焦点
            int WM_SETFOCUS = 0x0007;
            // 0x0007 is WM_SETFOCUS; without it the newly shown dialog would keep the focus and
            // the first PickPoint would wait on it.
            SendMessage(_hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);
            // Each pass builds one leader note; the loop ends only through the break statements on
            // a cancelled first pick or a failed leader setup.
            while (true)
            {
                // tr holds the preview model line and tr1 holds the text notes, so a cancelled
                // third pick can undo the notes without touching the committed preview, which is
                // then deleted separately.
                using (Transaction tr = new Transaction(document))
                using (Transaction tr1 = new Transaction(document))
                {
                    tr.Start("revit");
                    double deltaX = 0;
                    try
                    {
                        firstPoint = uidoc.Selection.PickPoint("请选择一个点");
                        // The dialog is disabled once the first point is picked; the catch blocks
                        // below read this flag to tell a cancel before the first point (close and
                        // exit) from a cancel later on (re-enable and start a new cycle).
                        leadToLeaderForm.Enabled = false;
                        secondPoint = uidoc.Selection.PickPoint("请选择第二个点");
                        ori1 = uiapp.Application.Create.NewLine(firstPoint, secondPoint, true);

                        XYZ direction1 = secondPoint - firstPoint;
                        #region 使用angle控制角度
                        Autodesk.Revit.DB.Line fixLine = null;
                        if (leadToLeaderForm.ckbFixAngle)
                        {
                            // AngleTo gives an unsigned angle of 0 to π to the X axis, so the
                            // branches below use the signs of X and Y to choose the turn that
                            // lands the line on the angle the user typed.
                            double angle = direction1.AngleTo(new XYZ(1d, 0d, 0d));
                            XYZ vector = null;
                            double radio = 0d;
                            try
                            {
                                // Text that does not parse leaves the angle at 0 degrees.
                                radio = double.Parse(leadToLeaderForm.ckbfixAngleSelect);
                            }
                            catch (Exception)
                            { }
                            // The four sign tests use inclusive comparisons, so every direction
                            // falls into at least one branch and vector is always set; for
                            // example, a line at 30° with 45 typed goes to the first branch and is
                            // turned by -(30° - 45°) = +15°.
                            if (0 <= direction1.X && 0 <= direction1.Y)
                            {
                                vector = Helper.Rotate(direction1, new XYZ(0, 0, 1), -(angle - radio * Math.PI / 180));
                            }
                            else if (0 >= direction1.X && 0 >= direction1.Y)
                            {
                                vector = Helper.Rotate(direction1, new XYZ(0, 0, 1), angle + radio * Math.PI / 180 + Math.PI);
                            }
                            else if (0 <= direction1.X && 0 >= direction1.Y)
                            {
                                vector = Helper.Rotate(direction1, new XYZ(0, 0, 1), angle - radio * Math.PI / 180);
                            }
                            else if (0 >= direction1.X && 0 <= direction1.Y)
                            {
                                vector = Helper.Rotate(direction1, new XYZ(0, 0, 1), -(angle + radio * Math.PI / 180 + Math.PI));
                            }
                            // The fixed end point keeps the original picked length, so only the
                            // direction of the leader changes.
                            XYZ fixPoint = firstPoint + vector.Normalize() * (ori1.Length);
                            secondPoint = fixPoint;
                        }
                        #endregion
                        fixLine = uiapp.Application.Create.NewLine(firstPoint, secondPoint, true);
                        // The cross product of the two points, taken as vectors from the origin,
                        // is perpendicular to both and so to the line between them; a plane with
                        // that normal through firstPoint therefore contains the whole line, which
                        // NewModelCurve requires.
                        _plane1 = document.Application.Create.NewPlane(secondPoint.CrossProduct(firstPoint), firstPoint);
                        _sp1 = document.Create.NewSketchPlane(_plane1);
                        // This model line only previews the first leader segment and is deleted
                        // again whether or not the note is created.
                        _mc1 = document.Create.NewModelCurve(fixLine, _sp1);
                        tr.Commit();
                    }
                    catch (Exception) //如果没有选到，撤销tr中的划线
                    {
                        tr.RollBack();
                        if (leadToLeaderForm.Enabled)
                        {
                            leadToLeaderForm.Close();
                            break;
                        }
                        else
                        {
                            leadToLeaderForm.Enabled = true;
                            continue;
                        }
                    }
                    try
                    {
                        // tr1 is started before the third pick so that every note created below
                        // falls into it and can be undone with one RollBack.
                        tr1.Start("thridpoint");
                        threePoint = uidoc.Selection.PickPoint("请选择第三个点");
                        // A negative deltaX means the third point lies to the right of the second.
                        // Text placement below branches on this.
                        deltaX = secondPoint.X - threePoint.X;
                        if (deltaX < 0)
                        {
                            // The note anchor sits at the third point's X and 0.8 × scale / 100
                            // feet above the second point; at a view scale of 100 that is 0.8 ft.
                            elbow = new XYZ(threePoint.X, secondPoint.Y + (0.8 * view.Scale / 100), secondPoint.Z);
                        }
                        else
                        {
                            elbow = new XYZ(threePoint.X, secondPoint.Y + (0.8 * view.Scale / 100), secondPoint.Z);
                        }
                    }
                    catch (Exception) //如果没有选到第三个点，撤销tr1
                    {
                        tr1.RollBack();
                        // tr was already committed, so the preview line needs its own transaction
                        // to be removed.
                        using (Transaction trDel = new Transaction(document))
                        {
                            trDel.Start("revit");
                            document.Delete(_mc1.Id);
                            trDel.Commit();
                        }
                        if (leadToLeaderForm.Enabled)
                        {
                            leadToLeaderForm.Close();
                            break;
                        }
                        else
                        {
                            leadToLeaderForm.Enabled = true;
                            continue;
                        }

                    }

                    // The arrow type is looked up by the name chosen in the dialog.
                    ElementType selectType = Helper.GetSelectType<ElementType>(document, leadToLeaderForm.arrowType) as ElementType;//获得选择的箭头样式
                    XYZ y = null;
                    XYZ baseVec = null;
                    XYZ upVec = null;
                    TextNote leaderNote = null;
                    if (secondPoint != null)
                    {
                        y = new XYZ(secondPoint.X, secondPoint.Y, secondPoint.Z);
                        baseVec = new XYZ(1, 0, 0);
                        upVec = new XYZ(0, 0, 1);
                    }
                    try
                    {
                        // The dot note carries the leader from firstPoint through secondPoint; if
                        // creation throws, leaderNote stays null and the later Coord assignment
                        // fails into the catch that rolls back tr1 and ends the command.
                        leaderNote = document.Create.NewTextNote(document.ActiveView, secondPoint, baseVec, upVec, 1d, TextAlignFlags.TEF_ALIGN_LEFT, TextNoteLeaderTypes.TNLT_ARC_R, TextNoteLeaderStyles.TNLS_TwoSegments, firstPoint, secondPoint, ".");//根据选择的点和文字插入对象
                    }
                    catch (Exception) { }
                    XYZ alignPoint = null;
                    // Any alignStyle other than these three leaves alignPoint null, and then tp
                    // and tp2 are not computed.
                    if (leadToLeaderForm.alignStyle == "末端对齐")
                    {
                        alignPoint = threePoint;
                    }
                    else if (leadToLeaderForm.alignStyle == "居中对齐")
                    {
                        alignPoint = (threePoint + secondPoint) / 2;
                    }
                    else if (leadToLeaderForm.alignStyle == "始端对齐")
                    {
                        alignPoint = secondPoint;
                    }
                    ElementType selectType2 = Helper.GetSelectType<TextNoteType>(document, leadToLeaderForm.fontType) as ElementType;//获得“TextNoteType”类型
                    XYZ tp = null;
                    XYZ tp2 = null;
                    byte[] bytes = null;
                    byte[] bytes2 = null;
                    if (leadToLeaderForm.LineUpText != null && leadToLeaderForm.LineUpText.Length > 0)
                    {
                        // Encoding.Default uses the system code page, so under a double-byte code
                        // page each CJK character counts as two bytes; the width estimates below
                        // use these byte counts.
                        bytes = Encoding.Default.GetBytes(leadToLeaderForm.LineUpmaxLenth);
                    }
                    // fontSizeAs scales the type's font size by the view scale; for example, at
                    // scale 200 it is twice the value at scale 100.
                    double fontSizeAs = Helper.FontSize(selectType2 as TextNoteType) * view.Scale / 100;
                    // The line spacing is multiplied by the full view scale, not by scale / 100 as
                    // the font size is.
                    double heigh = selectType2.get_Parameter(BuiltInParameter.TEXT_LINE_SPACING).AsDouble() * view.Scale;
                    if (leadToLeaderForm.LineDownText != null && leadToLeaderForm.LineDownText.Length > 0)
                    {
                        bytes2 = Encoding.Default.GetBytes(leadToLeaderForm.LineDownmaxLent);
                    }

                    double upperByteCount = 0;
                    double lowerByteCount = 0;
                    if (bytes != null && bytes.Length > 0)
                    {
                        upperByteCount = bytes.Length;
                    }
                    if (bytes2 != null && bytes2.Length > 0)
                    {
                        lowerByteCount = bytes2.Length;
                    }
                    // An extra 0.3 × scale / 100 feet is added for each upper row; at scale 100
                    // with two rows that is 0.6 ft above the line-height offset.
                    double fade =0.3*view.Scale/100* leadToLeaderForm.lineUpRows;
                    if (alignPoint != null)
                    {
                        // Text width is estimated as bytes × fontSizeAs / 1.7; for example, 10
                        // bytes at fontSizeAs 0.017 gives 0.1, so centred text starts 0.05 left of
                        // alignPoint.
                        if (deltaX < 0)
                        {
                            if (leadToLeaderForm.alignStyle == "末端对齐")
                            {
                                // With the third point to the right, end alignment moves the upper
                                // and lower text left by their width plus a small margin so that
                                // they finish at the third point.
                                tp = new XYZ(alignPoint.X - upperByteCount * fontSizeAs / 1.7 - (fontSizeAs / 6) * view.Scale / 100, secondPoint.Y + heigh * leadToLeaderForm.lineUpRows + fade, alignPoint.Z);
                                tp2 = new XYZ(alignPoint.X - lowerByteCount * fontSizeAs / 1.7 - (fontSizeAs / 6) * view.Scale / 100, secondPoint.Y, alignPoint.Z);
                            }
                            else if (leadToLeaderForm.alignStyle == "居中对齐")
                            {
                                tp = new XYZ(alignPoint.X - (upperByteCount * fontSizeAs / 1.7) / 2, secondPoint.Y + heigh * leadToLeaderForm.lineUpRows + fade, alignPoint.Z);
                                tp2 = new XYZ(alignPoint.X - (lowerByteCount * fontSizeAs / 1.7) / 2, secondPoint.Y, alignPoint.Z);
                            }
                            else if (leadToLeaderForm.alignStyle == "始端对齐")
                            {
                                // Start alignment begins both texts at the second point.
                                tp = new XYZ(alignPoint.X, secondPoint.Y + heigh * leadToLeaderForm.lineUpRows+ fade, alignPoint.Z);
                                tp2 = new XYZ(alignPoint.X, secondPoint.Y, alignPoint.Z);
                            }
                        }
                        else
                        {
                            if (leadToLeaderForm.alignStyle == "末端对齐")
                            {
                                // With the third point to the left it is the left end, so
                                // end-aligned text starts just right of it, a margin of fontSizeAs
                                // / 6 × scale / 100 away.
                                tp = new XYZ(alignPoint.X + (fontSizeAs / 6) * view.Scale / 100, (secondPoint.Y + heigh * leadToLeaderForm.lineUpRows) + fade, alignPoint.Z);
                                tp2 = new XYZ(alignPoint.X + (fontSizeAs / 6) * view.Scale / 100, secondPoint.Y, alignPoint.Z);
                            }
                            else if (leadToLeaderForm.alignStyle == "居中对齐")
                            {
                                tp = new XYZ((alignPoint.X - (upperByteCount * fontSizeAs / 1.7) / 2), secondPoint.Y + heigh * leadToLeaderForm.lineUpRows + fade, alignPoint.Z);
                                tp2 = new XYZ((alignPoint.X - (lowerByteCount * fontSizeAs / 1.7) / 2), secondPoint.Y, alignPoint.Z);
                            }
                            else if (leadToLeaderForm.alignStyle == "始端对齐")
                            {
                                // Start-aligned text here ends at the second point, so it is moved
                                // left by its full estimated width.
                                tp = new XYZ((alignPoint.X - upperByteCount * fontSizeAs / 1.7), secondPoint.Y + heigh * leadToLeaderForm.lineUpRows + fade, alignPoint.Z);
                                tp2 = new XYZ((alignPoint.X - lowerByteCount * fontSizeAs / 1.7), secondPoint.Y, alignPoint.Z);
                            }
                        }
                    }
                    #region 创建隔线引出文字
                    if (leadToLeaderForm.LineUpText != null && leadToLeaderForm.LineUpText.Length > 0)
                    {
                        // The note is made at a tiny size, then given the chosen type; its width
                        // is set to the estimated text width plus 1.5 ft.
                        TextNote upNote = document.Create.NewTextNote(document.ActiveView, tp, baseVec, upVec, 0.0001d, TextAlignFlags.TEF_ALIGN_LEFT, leadToLeaderForm.LineUpText);
                        upNote.TextNoteType = selectType2 as TextNoteType;
                        upNote.Width = bytes.Length * fontSizeAs / 1.7 + 1.5;
                    }
                    if (leadToLeaderForm.LineUpText != null && leadToLeaderForm.LineDownText.Length > 0)
                    {
                        TextNote downNote = document.Create.NewTextNote(document.ActiveView, tp2, baseVec, upVec, 0.0001d, TextAlignFlags.TEF_ALIGN_LEFT, leadToLeaderForm.LineDownText);
                        downNote.TextNoteType = selectType2 as TextNoteType;
                        downNote.Width = bytes2.Length * fontSizeAs / 1.7 + 1.5;
                    }
                    #endregion
                    if (threePoint != null)
                    {
                        try
                        {
                            // The dot note moves to the elbow with zero width, so its leader ends
                            // at the third point's X above the second point.
                            leaderNote.Coord = elbow;
                            leaderNote.Width = 0;
                            // The arrowhead is a type parameter, so setting it changes every note
                            // that uses this text note type.
                            leaderNote.TextNoteType.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).Set(selectType.Id);
                            LeaderArray leaders1 = leaderNote.Leaders;
                            // The first leader bends at secondPoint, so it runs from firstPoint to
                            // secondPoint and then to the text.
                            leaders1[0].Elbow = secondPoint;
                            // The preview line is deleted inside tr1, so a later RollBack would
                            // restore it together with the notes.
                            document.Delete(_mc1.Id);
                            tr1.Commit();
                        }
                        catch (Exception ) //设置引线失败时撤销并退出
                        {
                            tr1.RollBack();
                            break;
                        }

                    }
                    else
                    {
                        if (tr1.GetStatus() == TransactionStatus.Started)
                        {
                            tr1.RollBack();
                        }
                    }
                    #region  共引线
                    int count = 1;
                    // count starts at 1 because index 0 is the leader made with the note; each
                    // extra pick adds a leader that ends at the pick and bends at secondPoint,
                    // with one transaction per leader.
                    if (leadToLeaderForm.isCheckedShareLeader && secondPoint != null && threePoint != null)
                    {
                        while (true)
                        {
                            Autodesk.Revit.DB.Transaction tr2 = new Autodesk.Revit.DB.Transaction(document);
                            tr2.Start("revits");

                            XYZ next_Point = null;
                            try
                            {
                                next_Point = uidoc.Selection.PickPoint("请选择一个点");
                            }
                            catch (Exception)
                            {
                                // Cancelling a pick ends the shared-leader loop; the dialog is
                                // re-enabled if it was disabled.
                                if (!leadToLeaderForm.Enabled)
                                {
                                    leadToLeaderForm.Enabled = true;
                                    tr2.RollBack();
                                }
                                break;
                            }
                            if (leaderNote != null)
                            {
                                leaderNote.AddLeader(TextNoteLeaderTypes.TNLT_ARC_R);
                                leaderNote.Leaders[count].End = next_Point;
                                leaderNote.Leaders[count].Elbow = secondPoint;
                                count++;
                                tr2.Commit();
                            }
                        }
                        // After shared leaders, the cycle restarts at once, so the multi-point
                        // block below is skipped in this pass.
                        continue;
                    }
                    #endregion
                    #region 多次划线共引线
                    // In this mode each pick is projected onto the infinite line through the first
                    // two points, and a new leader ends at that projected point.
                    if (leadToLeaderForm.isMorePointShareLine && secondPoint != null && threePoint != null)
                    {
                        while (true)
                        {
                            Autodesk.Revit.DB.Transaction tr3 = new Autodesk.Revit.DB.Transaction(document);
                            tr3.Start("rvt");
                            Autodesk.Revit.DB.Line ori = uiapp.Application.Create.NewLine(firstPoint, secondPoint, true);
                            // Unbounding the line lets Project return the nearest point on the
                            // full line, even beyond the picked segment.
                            ori.MakeUnbound();
                            XYZ next_Point = null;
                            try
                            {
                                next_Point = uidoc.Selection.PickPoint("请选择一个点");
                            }
                            catch (Exception)
                            {
                                if (!leadToLeaderForm.Enabled)
                                {
                                    leadToLeaderForm.Enabled = true;
                                    tr3.RollBack();
                                    break;
                                }
                            }
                            IntersectionResult interPoint = ori.Project(next_Point);
                            XYZ nextXYZ = interPoint.XYZPoint;
                            leaderNote.AddLeader(TextNoteLeaderTypes.TNLT_ARC_R);
                            leaderNote.Leaders[count].End = nextXYZ;
                            count++;
                            tr3.Commit();
                        }
                    }
                    #endregion
                }
            }
            #endregion
            // The command reports success after the main loop breaks, whether it ended on a cancel
            // or a failed leader setup.
            return Result.Succeeded;
        }
    }
}
