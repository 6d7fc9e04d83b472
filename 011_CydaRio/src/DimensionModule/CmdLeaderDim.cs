/*
 * Interactive leader annotation: a modeless dialog is shown over Revit's main window, then the
 * command loops through rounds of point picking. In each round CreateStartLeader takes two points,
 * optionally turned onto a fixed angle. CreateText then takes a third point, creates a TextNote
 * whose leader runs from the first point, draws the dialog's upper and lower text rows beside the
 * leader, and switches the note to a near-invisible type that carries the chosen arrowhead.
 * CreateShareLeader can add more leaders to that note before grouping every element made in the
 * round. Each step returns a _FuncResultMode that ends the command, restarts the round or moves
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Creation;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// Derives from HYCommandManual and opens its own transactions, one per step, so a cancelled
    /// pick rolls back only the current step.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CmdLeaderDim : global::Assist.HYCommandManual
    {
        /// <summary>
        /// Kept so CreateText can pass the command data to the SpecialCharactorDrawingKit it
        /// builds.
        /// </summary>
        Autodesk.Revit.UI.ExternalCommandData m_Revit;
        /// <summary>
        /// Step outcome read by HYExcute: FRM_FALSE leaves the command, FRM_CONTINUE starts a new
        /// round from the first pick, and FRM_TRUE goes on to the next step.
        /// </summary>
        enum _FuncResultMode
        {
            FRM_CONTINUE = 0,
            FRM_TRUE = 1,
            FRM_FALSE = 2
        }
        /// <summary>
        /// Win32 SendMessageA, used only to post WM_ACTIVATE to Revit's main window after the
        /// dialog is shown.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Static, so the main window handle is looked up once per process and reused by later runs
        /// of the command.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit = null;
        /// <summary>
        /// Loops until a step returns FRM_FALSE; the method's only exit is returning the base
        /// implementation's result. Points, the group set and the text note are passed by ref so
        /// each step sees what the previous one set.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            if (CmdLeaderDim._hWndRevit == null)
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr mainWindowHandle = process.MainWindowHandle;
                CmdLeaderDim._hWndRevit = new HYTools.WindowHandle(mainWindowHandle);
            }
            m_Revit = cmdData;
            // Must run before the dialog is created, since it fills the static DimDate lists of
            // fonts and arrow types.
            InitDimData();
            DlgLeaderDim dlgLeaderDim = new DlgLeaderDim();
            dlgLeaderDim.Show(CmdLeaderDim._hWndRevit);
            // 0x0007 is the Win32 WM_ACTIVATE message id; it is sent with zero wParam and lParam.
            int WM_ACTIVATE = 0x0007;
            CmdLeaderDim.SendMessage(_hWndRevit.Handle, WM_ACTIVATE, System.IntPtr.Zero, System.IntPtr.Zero);
            XYZ startPoint = null;
            XYZ endPoint = null;
            XYZ thirdPoint = null;
            // Collects the text note and every drawn text element of the current round; it is
            // grouped and replaced by a fresh set when the round ends or fails.
            ElementSet newgrpElements = new ElementSet();//组集合	
            TextNote proportionText = null;
            while (true)
            {
                _FuncResultMode crst = _FuncResultMode.FRM_FALSE;
                crst = CreateStartLeader(ref startPoint, ref endPoint, ref dlgLeaderDim);
                if (crst == _FuncResultMode.FRM_FALSE) return base.HYExcute(cmdData, ref message, elements);
                else if (crst == _FuncResultMode.FRM_CONTINUE) continue;

                crst = CreateText(ref startPoint, ref endPoint, ref thirdPoint, ref dlgLeaderDim, ref newgrpElements, ref proportionText);
                if (crst == _FuncResultMode.FRM_FALSE) return base.HYExcute(cmdData, ref message, elements);
                else if (crst == _FuncResultMode.FRM_CONTINUE) continue;

                crst = CreateShareLeader(ref startPoint, ref endPoint, ref thirdPoint, ref dlgLeaderDim, ref newgrpElements, ref proportionText);
                if (crst == _FuncResultMode.FRM_FALSE) return base.HYExcute(cmdData, ref message, elements);
                else if (crst == _FuncResultMode.FRM_CONTINUE) continue;
            }
        }
        /// <summary>
        /// Fills DimDate.FontFamily from the system fonts and DimDate.ArrowType with the distinct
        /// names of element types in the "箭头" or "Arrowhead" family. The types literally named
        /// "Arrowhead" or "箭头" are left out. For example, types named Arrowhead, Filled 30 and
        /// Filled 30 give the list [Filled 30].
        /// </summary>
        private void InitDimData()
        {
            DimDate.FontFamily = global::Assist.AssistFunc.GetSystemFontTypeStringArray(m_doc);
            //***********箭头***************//
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            IList<Element> allTypes = collector.OfClass(typeof(ElementType)).ToElements();
            //筛选类型
            List<string> sysArrows = new List<string>();
            foreach (ElementType item in allTypes)
            {
                // Types without a family name parameter yield a null name, which matches neither
                // family name and is skipped.
                Parameter famParam = item.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM);
                string famName = famParam != null ? famParam.AsString() : null;
                if (famName == "箭头"
                    || famName == "Arrowhead")
                {
                    if (item.Name != "Arrowhead" && item.Name != "箭头"
                        && !sysArrows.Contains(item.Name))
                    {
                        sysArrows.Add(item.Name);
                    }
                }
            }
            //非系统自带的箭头格式(箭头，Arrowhead除外)创建时需要从族文件中载入
            DimDate.ArrowType = sysArrows;
        }
        /// <summary>
        /// Picks the leader's first and second points inside one transaction. Any exception,
        /// including Escape during a pick or a failure to build the line, rolls the transaction
        /// back. The dialog's Enabled flag tells which pick failed: if it is still true, the first
        /// pick failed, so the dialog closes and the command ends. If it is false, the second pick
        /// failed, so the flag is restored and the round restarts.
        /// </summary>
        private _FuncResultMode CreateStartLeader(ref XYZ startPoint, ref XYZ endPoint, ref DlgLeaderDim ltf)
        {
            Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(m_doc);
            trans.Start("revit");
            try
            {
                Autodesk.Revit.DB.Line line = null;
                startPoint = m_uiDoc.Selection.PickPoint("请选择一个点");//选的时候可以按esc，而起回抛出异常

                // Disabling the dialog here is what marks that the first point has been taken; the
                // catch block and later steps test this flag.
                ltf.Enabled = false;
                endPoint = m_uiDoc.Selection.PickPoint("请选择第二个点");
                // Line is kept only for its Length, the distance between the two picks, which is
                // reused when the angle is fixed.
                line = m_app.Create.NewLine(startPoint, endPoint, true);

                XYZ sp_ep = endPoint - startPoint;		//两点向量值有正负
                // With a fixed angle, the picked vector is turned about Z by an amount chosen from
                // its quadrant, and the end point is moved along the result. For example, vector
                // (1,1,0) gives angle π/4; with 30° the first-quadrant branch turns it by -(π/4 -
                // π/6) = -π/12.
                if (ltf.ckbFixAngle == true)
                {
                    double angle = sp_ep.AngleTo(new XYZ(1, 0, 0));	//两点向量值

                    XYZ rotateVector = null;
                    double fixangle = 0.0;
                    try
                    {
                        // If the angle text does not parse, fixangle stays 0.
                        fixangle = double.Parse(ltf.ckbfixAngleSelect);
                    }
                    catch (System.Exception ex)
                    {
                    }
                    // The quadrant tests overlap on the axes and the first match wins. For
                    // example, (0,-1) takes the third-quadrant branch, not the fourth.
                    if (sp_ep.X >= 0 && sp_ep.Y >= 0)	//第一象限
                    {
                        rotateVector = Helper.Rotate(sp_ep, new XYZ(0, 0, 1), -(angle - fixangle * Math.PI / 180.0));
                    }
                    else if (sp_ep.X <= 0 && sp_ep.Y <= 0) //第三象限
                    {
                        rotateVector = Helper.Rotate(sp_ep, new XYZ(0, 0, 1), angle + fixangle * Math.PI / 180.0 + Math.PI);
                    }
                    else if (sp_ep.X >= 0 && sp_ep.Y <= 0) //第四象限
                    {
                        rotateVector = Helper.Rotate(sp_ep, new XYZ(0, 0, 1), angle - fixangle * Math.PI / 180.0);
                    }
                    else if (sp_ep.X <= 0 && sp_ep.Y >= 0) //第二象限
                    {
                        rotateVector = Helper.Rotate(sp_ep, new XYZ(0, 0, 1), -(angle + fixangle * Math.PI / 180.0 + Math.PI));
                    }

                    // The adjusted end point keeps the picked distance from the start point,
                    // pointing along the turned direction.
                    XYZ tpoint = startPoint + rotateVector.Normalize() * line.Length;
                    endPoint = tpoint;
                }
                // The returned line is not kept; the transaction is committed either way.
                m_app.Create.NewLine(startPoint, endPoint, true);//换点画个线
                trans.Commit();
            }
            catch (System.Exception ex)
            {
                trans.RollBack();
                if (ltf.Enabled == true)
                {
                    ltf.Close();
                    return _FuncResultMode.FRM_FALSE;
                }
                else ltf.Enabled = true;
                return _FuncResultMode.FRM_CONTINUE;
            }
            return _FuncResultMode.FRM_TRUE;
        }
        ///<summary>
        ///创建引出文字(三点可以确定了)
        ///</summary>
        private _FuncResultMode CreateText(ref XYZ startPoint, ref XYZ endPoint, ref XYZ thirdPoint,
            ref DlgLeaderDim ltf,
            ref ElementSet newgrpElements, ref TextNote proportionText)
        {
            // _HDL holds the horizontal run from the end point to the third point. A positive
            // value means the third point lies to the left (smaller X), and it is later passed
            // through LessThan(0.0, _HDL) as isForwardDirection.
            double _HDL = 0;
            View _ActiveView = m_doc.ActiveView;
            Transaction trans = new Transaction(m_doc);
            try
            {

                // This transaction stays open while the note and text rows are created, and is
                // committed or rolled back only after the note's type is changed.
                trans.Start("thridpoint");
                thirdPoint = m_uiDoc.Selection.PickPoint("请选择第三个点");
                _HDL = endPoint.X - thirdPoint.X;
            }
            catch (System.Exception ex)
            {
                // Same cancel rule as the first step: if the dialog is still enabled, the command
                // ends; otherwise the round restarts.
                trans.RollBack();
                if (ltf.Enabled == true)
                {
                    ltf.Close();
                    return _FuncResultMode.FRM_FALSE;
                }
                else ltf.Enabled = true;
                return _FuncResultMode.FRM_CONTINUE;
            }

            // The arrow type chosen in the dialog is looked up by name; its name and Id are used
            // below to build the note's type.
            Element arrowType = Helper.GetSelectType<ElementType>(m_doc, ltf.arrowType);	//箭头
            //构造方向向量Z轴
            XYZ noteDirct = null;
            XYZ normDirct = null;
            if (endPoint != null)
            {
                noteDirct = new XYZ(1, 0, 0);			//横向
                normDirct = new XYZ(0, 0, 1);
            }
            try
            {
                // The note is placed at the end point with a free-form arc leader from the start
                // point. Its text is a single "." because the visible text is drawn separately.
                proportionText = m_doc.Create.NewTextNote(_ActiveView, endPoint, noteDirct, normDirct, 1, TextAlignFlags.TEF_ALIGN_LEFT,
                    TextNoteLeaderTypes.TNLT_ARC_R, TextNoteLeaderStyles.TNL_FREEFORM, startPoint, endPoint, ".");	//先创建，随后通过修改文字类型来修改
                newgrpElements.Insert(proportionText);
            }
            catch (System.Exception ex)
            {
                // A failure here ends the whole command rather than restarting the round.
                return _FuncResultMode.FRM_FALSE;
            }
            //文字格式以及大小
            Element txtType = Helper.GetSelectType<TextNoteType>(m_doc, ltf.fontType);		//文本字型		
            TextNoteType ttype = txtType as TextNoteType;

            // Text size is a sheet height, so it is multiplied by the view scale to get model
            // height. For example, size 3.5 at scale 100 gives 350; startOffsetHeight is then
            // 262.5, rows are 525 apart, and with width factor 0.7, _affxy is 122.5.
            double textHeight = ttype.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble()*m_doc.ActiveView.Scale;
            double startOffsetHeight = textHeight/2*1.5;
            double txtWidth = ttype.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();//宽度系数		
            double _affxy = textHeight * txtWidth / 2;

            double _absHDL = Math.Abs(_HDL);
            // Each split row is drawn separately. Upper rows are bottom-aligned at 0.75 text
            // height above the end point and stack upward; lower rows are top-aligned at the same
            // distance below and stack downward.
            List<string> upTextArry = SpecialCharactorDrawingKit.SplitString(ltf.LineUpText);
            SpecialCharactorDrawingKit _DrawMultiKit = new SpecialCharactorDrawingKit(m_Revit, ltf.fontType);
            //绘制上排字符
            if (ltf.LineUpText != null && ltf.LineUpText.Length > 0)
            {
                for (int i = 0; i < upTextArry.Count; i++)
                {
                    string txt = upTextArry[i];
                    double y = startOffsetHeight + textHeight * 1.5 * i;
                    SpecialCharactorDrawingKit.TextHorizontalAlignment hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                    XYZ t4 = CalculatTextPosition(LessThan(0.0, _HDL), ltf, txt, _affxy, y, thirdPoint, endPoint, _absHDL, ref hAlignment);

                    // Every element the kit draws goes into the round's group set.
                    List<Element> genItems = _DrawMultiKit.DrawSingleRowCharactors(t4, txt, hAlignment, SpecialCharactorDrawingKit.TextVerticalAlignment.TVA_BOTTOM);
                    foreach (var genit in genItems)
                    {
                        newgrpElements.Insert(genit);
                    }
                }
            }
            //绘制下排字符
            List<string> downTextArry = SpecialCharactorDrawingKit.SplitString(ltf.LineDownText);
            if (ltf.LineDownText != null && ltf.LineDownText.Length > 0)
            {
                for (int j = 0; j < downTextArry.Count; j++)
                {
                    string txt = downTextArry[j];
                    double y = -startOffsetHeight - textHeight * 1.5 * j;
                    SpecialCharactorDrawingKit.TextHorizontalAlignment hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                    XYZ t = CalculatTextPosition(LessThan(0.0, _HDL), ltf, txt, _affxy, y, thirdPoint, endPoint, _absHDL, ref hAlignment);

                    List<Element> genItems = _DrawMultiKit.DrawSingleRowCharactors(t, txt, hAlignment, SpecialCharactorDrawingKit.TextVerticalAlignment.TVA_TOP);
                    foreach (var genit in genItems)
                    {
                        newgrpElements.Insert(genit);
                    }
                }
            }
            // The note is switched to a type named "HY_Leader_" plus the arrow name. If no such
            // type exists, one is made by duplicating the chosen font type, with a tiny text size
            // and the chosen arrowhead. An existing type of that name is reused as it is, so its
            // arrowhead and size are not reset.
            try
            {
                //绘制比例文字
                string reproportion = "HY_Leader_" + arrowType.Name;
                Element e = Helper.GetSelectType<TextNoteType>(m_doc, reproportion);
                TextNoteType et = e as TextNoteType;
                if (et == null)	//如果没有
                {
                    TextNoteType tp = txtType as TextNoteType;
                    et = tp.Duplicate(reproportion) as TextNoteType;
                    et.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(global::Assist.AssistFunc.mmToFeet(0.0001));		//尺寸极小,文字不可见
                    et.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).Set(arrowType.Id);
                }
                //新的文字类型赋值
                proportionText.TextNoteType = et;
                //点移动,在已经修改文字格式的基础上进行操作
                double textHgt = proportionText.Symbol.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble();		//此时的textsize是feet
                // The note is moved to the third point's X and to the end point's Y, raised by the
                // new tiny text height.
                XYZ t3 = new XYZ(thirdPoint.X, endPoint.Y + textHgt, endPoint.Z);	//默认反方向，需要修改
                proportionText.Coord = t3;
                proportionText.Width = 0; //-------->注意，很多时候如果文字输出有问题，可能就因为这个没有设为0	
                trans.Commit();
            }
            catch (System.Exception ex)
            {
                // Rollback discards the note and every drawn text row of this round, so the group
                // set is replaced and the dialog is re-enabled before the round restarts.
                trans.RollBack();
                newgrpElements = new ElementSet();
                ltf.Enabled = true;
                return _FuncResultMode.FRM_CONTINUE;
            }
            //移动点
            Transaction trans2 = new Transaction(m_doc);
            trans2.Start("revits");
            try
            {
                LeaderArray leaders = proportionText.Leaders;
                leaders[0].Elbow = endPoint;
                trans2.Commit();
            }
            catch (System.Exception ex)
            {
                trans2.RollBack();
                return _FuncResultMode.FRM_CONTINUE;
            }
            return _FuncResultMode.FRM_TRUE;
        }
        /// <summary>
        /// Returns the insertion point of one text row and sets its horizontal alignment from
        /// alignStyle and the leader direction. txtW is the per-character width, so textWidth is
        /// the character count times txtW. An alignStyle that matches none of the three strings
        /// leaves textPoint null, and null is returned.
        /// </summary>
        private XYZ CalculatTextPosition(bool isForwardDirection, DlgLeaderDim ltf, string text, double txtW,
            double yOffset, 
            XYZ thirdPoint, XYZ endPoint, // 引线的最后两个点
            double lineWidth, ref SpecialCharactorDrawingKit.TextHorizontalAlignment hAlignment)
        {
            double textWidth = SpecialCharactorDrawingKit.GetLength(text) * txtW;
            XYZ leftItemCenterPoint = null;
            XYZ textPoint = null;
            if (!isForwardDirection)
            {
                //X反轴
                //文字方位判定--文字默认左对齐style: THA_LEFT			
                if (ltf.alignStyle == "末端对齐")//"末端对齐" or"居中对齐" 或者 ”始端对齐“
                {
                    leftItemCenterPoint = new XYZ(thirdPoint.X, endPoint.Y, thirdPoint.Z);
                    textPoint = new XYZ(leftItemCenterPoint.X, endPoint.Y + yOffset, thirdPoint.Z);
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_RIGHT;
                }
                else if (ltf.alignStyle == "居中对齐")
                {
                    leftItemCenterPoint = new XYZ(thirdPoint.X, endPoint.Y, thirdPoint.Z);
                    // Centring when the third point is to the right: with lineWidth 2000 and
                    // textWidth 1000, x = third.X - 1500, which equals end.X + 500, the text's
                    // left edge.
                    textPoint = new XYZ(leftItemCenterPoint.X - (textWidth + (lineWidth - textWidth) / 2), endPoint.Y + yOffset, thirdPoint.Z);	//(x,y)是左下角
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                }
                else if (ltf.alignStyle == "始端对齐")
                {
                    //(x,y)是左下角
                    leftItemCenterPoint = endPoint;
                    textPoint = new XYZ(leftItemCenterPoint.X, endPoint.Y + yOffset, thirdPoint.Z);
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                }
            }
            else
            {
                if (ltf.alignStyle == "末端对齐")
                {
                    leftItemCenterPoint = new XYZ(thirdPoint.X, endPoint.Y, thirdPoint.Z);
                    textPoint = new XYZ(leftItemCenterPoint.X, endPoint.Y + yOffset, thirdPoint.Z);	//(x,y)是左下角
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                }
                else if (ltf.alignStyle == "居中对齐")
                {
                    leftItemCenterPoint = new XYZ(thirdPoint.X, endPoint.Y, thirdPoint.Z);
                    // Centring when the third point is to the left: with lineWidth 2000 and
                    // textWidth 1000, the left edge is third.X + 500.
                    textPoint = new XYZ(leftItemCenterPoint.X + (lineWidth - textWidth) / 2, endPoint.Y + yOffset, thirdPoint.Z);	//(x,y)是左下角
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT;
                }
                else if (ltf.alignStyle == "始端对齐")
                {
                    leftItemCenterPoint = endPoint;
                    textPoint = new XYZ(leftItemCenterPoint.X, endPoint.Y + yOffset, thirdPoint.Z);
                    hAlignment = SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_RIGHT;
                }
            }
            return textPoint;
        }
        /// <summary>
        /// True only when val1 is below val2 by more than 1e-9; equal values or differences within
        /// the tolerance give false.
        /// </summary>
        bool LessThan(double val1, double val2)
        {
            return (val1 - val2 < -1e-9);
        }
        ///<summary>
        ///创建共用引线
        ///</summary>
        private _FuncResultMode CreateShareLeader(ref XYZ startPoint, ref XYZ endPoint, ref XYZ thirdPoint,
            ref DlgLeaderDim ltf, ref ElementSet newgrpElements, ref TextNote proportionText)
        {
            // 共用指定点类型的实现
            int index = 1;
            // index starts at 1 because leader 0 was created with the note in CreateText.
            if (ltf.isCheckedShareLeader == true)
            {
                if (endPoint != null && thirdPoint != null)
                {
                    while (true)
                    {
                        Transaction trans = new Transaction(m_doc);
                        trans.Start("revits");
                        XYZ pickPoint = null;//拾取点                                    
                        try
                        {
                            //创建引线无法连续拾取点；此处是退出的方式；然后通过trans判断是否继续共点
                            pickPoint = m_uiDoc.Selection.PickPoint("请选择一个点");
                        }
                        catch (System.Exception ex)
                        {
                            if (!ltf.Enabled)
                            {
                                ltf.Enabled = true;
                                // On Escape, if the dialog is disabled, it is re-enabled, the open
                                // transaction is rolled back, and the round's collected elements
                                // are grouped in a separate transaction before the set is cleared.
                                trans.RollBack();	//一定要回滚，因为拾取点的时候会产生文字
                                //组
                                Transaction _grptrans = new Transaction(m_doc, "group");
                                _grptrans.Start();
                                global::Assist.RevitVersionFuncs.NewGroup(m_doc, newgrpElements);
                                _grptrans.Commit();

                                newgrpElements = new ElementSet();
                            }
                            break;
                        }
                        // Without a note, the pick adds nothing and the loop starts a new
                        // transaction for the next pick.
                        if (proportionText != null)
                        {
                            proportionText.AddLeader(TextNoteLeaderTypes.TNLT_ARC_R);
                            proportionText.Leaders[index].End = pickPoint;
                            proportionText.Leaders[index].Elbow = endPoint;
                            index++;
                            trans.Commit();
                        }
                    }


                }
            }
            else if (ltf.isMorePointShareLine == true)
            {
                if (endPoint != null && thirdPoint != null)
                {
                    while (true)
                    {
                        Transaction trans = new Transaction(m_doc);
                        trans.Start("rvt");
                        Autodesk.Revit.DB.Line line = m_app.Create.NewLine(startPoint, endPoint, true);
                        // The line is made unbound so that picks beyond either end point still
                        // project onto the leader's extension.
                        line.MakeUnbound();
                        XYZ pickPoint = null;
                        try
                        {
                            //创建引线无法连续拾取点；此处是退出的方式；然后通过trans判断是否继续共点
                            pickPoint = m_uiDoc.Selection.PickPoint("请选择一个点");
                        }
                        catch (System.Exception ex)
                        {
                            if (!ltf.Enabled)
                            {
                                ltf.Enabled = true;
                                trans.RollBack();	//一定要回滚，因为拾取点的时候会产生文字
                                //组
                                Transaction _grptrans = new Transaction(m_doc, "group");
                                _grptrans.Start();
                                global::Assist.RevitVersionFuncs.NewGroup(m_doc, newgrpElements);
                                _grptrans.Commit();

                                newgrpElements = new ElementSet();
                            }
                            break;
                        }

                        // The projection gives the foot of the perpendicular from the pick to the
                        // line, so every extra leader end lies on that line. Only End is set here;
                        // the elbow is left as Revit creates it.
                        IntersectionResult intsRes = line.Project(pickPoint);
                        XYZ resPoint = intsRes.XYZPoint;
                        proportionText.AddLeader(TextNoteLeaderTypes.TNLT_ARC_R);
                        proportionText.Leaders[index].End = resPoint;

                        index++;
                        trans.Commit();
                    }
                }//if
            }//if
            else
            {
                // With neither sharing option set, the round's elements are grouped at once and
                // the set is reset for the next round.
                ltf.Enabled = true;
                //组
                Transaction _grptrans = new Transaction(m_doc, "group");
                _grptrans.Start();
                global::Assist.RevitVersionFuncs.NewGroup(m_doc, newgrpElements);
                _grptrans.Commit();

                newgrpElements = new ElementSet();
            }
            return _FuncResultMode.FRM_TRUE;
        }
    }

    /// <summary>
    /// Static holders that InitDimData fills, shared by everything that reads them for the rest of
    /// the session. Each property only reads or replaces its backing field.
    /// </summary>
    public class DimDate
    {
        static List<Element> elements;
        static IList<Reference> references;
        static Reference reference;
        static Element element;
        static List<string> fontFamily;
        static List<string> arrowType;

        public static List<Element> Elements
        {
            get { return elements; }
            set
            {
                if (elements != null) elements = null;
                elements = value;
            }
        }
        public static IList<Reference> References
        {
            get { return references; }
            set
            {
                if (references != null) references = null;
                references = value;
            }
        }
        public static Reference Reference
        {
            get { return reference; }
            set
            {
                if (reference != null) reference = null;
                reference = value;
            }
        }
        public static Element Element
        {
            get { return element; }
            set
            {
                element = value;
            }
        }
        public static List<string> FontFamily
        {
            get { return fontFamily; }
            set { fontFamily = value; }
        }
        public static List<string> ArrowType
        {
            get { return arrowType; }
            set { arrowType = value; }
        }
    }
}
