/*
 * Builds an oblique system diagram from pipes the user picks with a rectangle, and adds text
 * labels to pipes. DrawingSystemDiagram takes the system name from the first picked pipe that has
 * a system. It passes the picked set to SystemDiagramAnalyser and draws the returned
 * PipingSystemInfo: every pipe becomes detail lines, broken where split points lie, and each
 * component node whose family maps to a legend group gets that legend. LabelPipeDiameter and
 * LabelPipeElevation loop over single pipe picks until Esc and place one text note per pick. Each
 * method reads the active document and view from the stored command data when it runs.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using SystemDiagram.SystemDiagramLegend;
using SystemDiagram.SystemDiagramLegend.DataDefine;
using SystemDiagram.TypeDefinition;
using SystemDiagram.Utils;

namespace SystemDiagram
{
    /// <summary>
    /// 系统图：把框选的管道系统画成轴测系统图（管段画成详图线，被遮挡处断开，
    /// 构件按映射画出其图例），并标注管径、管道标高。
    /// </summary>
    public class SystemDiagramManager
    {
        /// <summary>
        /// 被遮挡管段在分割点处断开的长度
        /// </summary>
        private const double SplitGapMM = 300;

        /// <summary>
        /// 标注文字离管线的距离
        /// </summary>
        private const double LabelOffsetMM = 300;

        /// <summary>
        /// The only state. Every method reads the active UI document, document and view from it at
        /// call time, so a call acts on whatever view is active then.
        /// </summary>
        private ExternalCommandData m_Revit;

        public SystemDiagramManager(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        #region 系统图

        /// <summary>
        /// 框选构件，分析为节点与管段，在当前视图中按 45° 斜轴测、1:1:1 画出系统图
        /// </summary>
        public void DrawingSystemDiagram()
        {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            ElementSet elementSet = new ElementSet();
            // Stays empty until a picked pipe with a system is met. If no picked pipe has a
            // system, the analyser gets the empty name.
            string sysName = "";
            foreach (Element ele in uiDoc.Selection.PickElementsByRectangle("框选要生成系统图的管道系统"))
            {
                elementSet.Insert(ele);
                Pipe pipe = ele as Pipe;
                // Only the first pipe that has a system sets the name. Later pipes, even from
                // other systems, don't replace it.
                if (sysName.CompareTo("") == 0 && pipe != null && pipe.MEPSystem != null)
                {
                    sysName = pipe.MEPSystem.Name;
                }
            }

            SystemDiagramAnalyser analyser = new SystemDiagramAnalyser(m_Revit);
            // The 45° angle and the 1:1:1 ratios are the projection the summary comment describes.
            PipingSystemInfo pipingSysInfo = analyser.Analyse(sysName, elementSet, 45.0, 1, 1, 1);
            DrawPipingSystem(pipingSysInfo);
        }

        /// <summary>
        /// 画系统图：管段（分割点处断开）和映射了图例的构件
        /// </summary>
        public void DrawPipingSystem(PipingSystemInfo pipingSysInfo)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            View view = m_Revit.Application.ActiveUIDocument.ActiveView;

            foreach (PipeInfo pipe in pipingSysInfo.PipeInfoList())
            {
                // A pipe can give zero, one or several lines, depending on its plan length and its
                // split points.
                foreach (Line line in SplitPipe(pipe))
                {
                    doc.Create.NewDetailCurve(view, line);
                }
            }

            // Both XML files are read once per drawing, before the node loop. A node is drawn only
            // when its family name matches a mapping entry and that entry's legend name matches a
            // legend group.
            List<LegendGroup> legendGroupList = XMLKit.ReadLegendXMLFile(LegendInfoFilePathKit.LegendDataFilePath());
            List<MappingData> mappingDataList = XMLKit.ReadMappingFile(LegendInfoFilePathKit.LegendMappingInfoFilePath());
            foreach (Node node in pipingSysInfo.NodeList)
            {
                // Free pipe ends have no component id, and elements that aren't family instances
                // can't carry a legend. Both are skipped.
                FamilyInstance component = node.ComponentId == null ? null : doc.GetElement(node.ComponentId) as FamilyInstance;
                if (component == null)
                {
                    continue;
                }
                // Uses the family name when the symbol and family are present, and otherwise the
                // instance's own name.
                string familyName = component.Symbol != null && component.Symbol.Family != null ? component.Symbol.Family.Name : component.Name;
                // List.Find returns the first entry with this exact family name, so a later
                // duplicate entry is never used.
                MappingData mapping = mappingDataList.Find(s => s.FamilyName.CompareTo(familyName) == 0);
                if (mapping == null)
                {
                    continue;
                }
                LegendGroup legendGroup = legendGroupList.Find(s => s.TheName.CompareTo(mapping.LegendName) == 0);
                if (legendGroup == null)
                {
                    continue;
                }
                // The legend is placed at the node position with Z dropped, at scale 1.0. This is
                // the same flattening the pipe lines use, so it sits on them.
                LegendManager.DrawLegend(doc, view, NodeLegend(node, legendGroup), Flat(node.Position), 1.0);
            }
        }

        /// <summary>
        /// 节点所在管段走向：沿图面水平的用 0° 图例（右），否则用 90° 图例（上）
        /// </summary>
        private static Legend NodeLegend(Node node, LegendGroup legendGroup)
        {
            // Only the first connected pipe decides. A node with no pipes, or whose first pipe has
            // |X| not clearly below |Y|, gets RightLink. For example, a direction of (1,3) gives
            // TopLink, and (2,2) gives RightLink.
            if (node.PipeList.Count > 0)
            {
                PipeInfo pipe = node.PipeList[0];
                XYZ direction = pipe.EndPoint - pipe.StartPoint;
                if (Geometry.LessThan(Math.Abs(direction.X), Math.Abs(direction.Y)))
                {
                    return legendGroup.TopLink;
                }
            }
            return legendGroup.RightLink;
        }

        /// <summary>
        /// 管段在图面上的线段：按到起点的距离排列分割点，每个分割点处断开 SplitGapMM
        /// </summary>
        public static List<Line> SplitPipe(PipeInfo pipe)
        {
            // Z is dropped so the lines lie in the view plane. Split points are flattened the same
            // way below.
            XYZ startPoint = Flat(pipe.StartPoint);
            XYZ endPoint = Flat(pipe.EndPoint);
            List<Line> lines = new List<Line>();
            // A pipe whose two ends coincide once flattened (seen end-on) produces no lines.
            if (startPoint.IsAlmostEqualTo(endPoint))
            {
                return lines;
            }
            XYZ direction = (endPoint - startPoint).Normalize();
            // 300 mm is about 0.984 ft, so about 0.492 ft is cut on each side of a split point.
            double halfGap = Common.MMtoIntch(SplitGapMM) / 2;

            List<double> splits = new List<double>();
            foreach (XYZ pt in pipe.SplitPoints)
            {
                // Each split point becomes its signed distance along the flattened pipe from the
                // start. Any offset across the pipe is ignored.
                splits.Add((Flat(pt) - startPoint).DotProduct(direction));
            }
            // Sorting lets the loop cut gaps in order from the start. Points are added in any
            // order.
            splits.Sort();

            double from = 0;
            double length = startPoint.DistanceTo(endPoint);
            // Example: length 10 ft, splits at 3 and 7, half gap 0.492 gives pieces [0, 2.508],
            // [3.492, 6.508] and [7.492, 10]. A split within one half gap of the start, or a gap
            // that overlaps the previous gap, adds no piece and only moves the start of the next
            // piece forward.
            foreach (double split in splits)
            {
                if (Geometry.LessThan(from, split - halfGap))
                {
                    lines.Add(Line.get_Bound(startPoint + direction * from, startPoint + direction * (split - halfGap)));
                }
                from = split + halfGap;
            }
            // When the last gap reaches past the end, no tail piece is drawn.
            if (Geometry.LessThan(from, length))
            {
                lines.Add(Line.get_Bound(startPoint + direction * from, endPoint));
            }
            return lines;
        }

        /// <summary>
        /// Projects onto the plane Z = 0 by keeping X and Y.
        /// </summary>
        private static XYZ Flat(XYZ point)
        {
            return new XYZ(point.X, point.Y, 0);
        }

        #endregion

        #region 标注

        /// <summary>
        /// 逐个点选管道，在管道中点旁沿管道方向标注管径 DNxx，Esc 结束
        /// </summary>
        public void LabelPipeDiameter()
        {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            // Repeats until PickPipe returns null, which happens when the user presses Esc. Each
            // pass adds one note.
            while (true)
            {
                Pipe pipe = PickPipe(uiDoc, "选择要标注管径的管道");
                if (pipe == null)
                {
                    return;
                }
                Curve curve = (pipe.Location as LocationCurve).Curve;
                XYZ startPoint = Flat(curve.get_EndPoint(0));
                XYZ endPoint = Flat(curve.get_EndPoint(1));
                XYZ direction = (endPoint - startPoint).Normalize();
                // Z × direction turns the plan direction 90° anticlockwise. For a pipe running
                // along +X, up is +Y, so the text sits on the left side of the travel direction.
                XYZ up = XYZ.BasisZ.CrossProduct(direction);
                // Places the text at the flattened midpoint, moved 300 mm to the up side.
                XYZ position = (startPoint + endPoint) / 2 + up * Common.MMtoIntch(LabelOffsetMM);

                // Converts the diameter parameter from feet to millimetres and rounds it to an
                // integer. For example, 0.328 ft is about 99.97 mm, which gives "DN100".
                int diameter = (int)Math.Round(Assist.AssistFunc.feetToMM(pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble()));
                // The text baseline runs along the pipe and its up direction points away from the
                // pipe. The 1000 mm width is passed in feet.
                uiDoc.Document.Create.NewTextNote(uiDoc.ActiveView, position, direction, up, Common.MMtoIntch(1000), TextAlignFlags.TEF_ALIGN_CENTER, "DN" + diameter);
            }
        }

        /// <summary>
        /// 打开标注位置窗口（非模态；它离开时把焦点交回 CmdLabelPipeElevation._hWndRevit），
        /// 逐个点选管道标注标高（米，三位小数），Esc 结束：
        /// 最近端内侧、外侧为点选处最近的管端向管内、管外，选择点为再点取的位置（标高取管上点选处）。
        /// </summary>
        public void LabelPipeElevation()
        {
            UIDocument uiDoc = m_Revit.Application.ActiveUIDocument;
            // The form is modeless and its label type is read again on every pick. The user can
            // change the type between picks without restarting.
            LabelPipeElevationForm form = new LabelPipeElevationForm();
            form.Show();
            // The finally block closes the form on every exit: Esc at either pick, a non-pipe
            // result, or an exception.
            try
            {
                while (true)
                {
                    Reference reference = PickReference(uiDoc, "选择要标注标高的管道");
                    Pipe pipe = reference == null ? null : uiDoc.Document.GetElement(reference.ElementId) as Pipe;
                    if (pipe == null)
                    {
                        return;
                    }
                    // Falls back to the curve's midpoint (normalized parameter 0.5) when the
                    // reference has no global point.
                    XYZ pickPoint = reference.GlobalPoint ?? ((pipe.Location as LocationCurve).Curve.Evaluate(0.5, true));
                    XYZ textPoint = null;
                    // Only the select-point type asks for a second point. Esc there ends the whole
                    // command, not just this label.
                    if (form.TheLabelType() == LabelPipeElevationForm.LabelType.LT_SelectPoint)
                    {
                        try
                        {
                            textPoint = uiDoc.Selection.PickPoint("选择标注位置");
                        }
                        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                            return;
                        }
                    }
                    string text;
                    XYZ position = ElevationLabel(pipe, pickPoint, form.TheLabelType(), textPoint, out text);
                    // Elevation text is always horizontal and left-aligned at the computed
                    // position, whatever the pipe direction.
                    uiDoc.Document.Create.NewTextNote(uiDoc.ActiveView, position, XYZ.BasisX, XYZ.BasisY, Common.MMtoIntch(1000), TextAlignFlags.TEF_ALIGN_LEFT, text);
                }
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// 标高标注的文字与位置
        /// </summary>
        public static XYZ ElevationLabel(Pipe pipe, XYZ pickPoint, LabelPipeElevationForm.LabelType labelType, XYZ textPoint, out string text)
        {
            Curve curve = (pipe.Location as LocationCurve).Curve;
            XYZ startPoint = curve.get_EndPoint(0);
            XYZ endPoint = curve.get_EndPoint(1);
            // Each end's elevation is its offset parameter plus the reference level's elevation,
            // in feet.
            double refLevel = pipe.ReferenceLevel.Elevation;
            double startElevation = pipe.get_Parameter(BuiltInParameter.RBS_START_OFFSET_PARAM).AsDouble() + refLevel;
            double endElevation = pipe.get_Parameter(BuiltInParameter.RBS_END_OFFSET_PARAM).AsDouble() + refLevel;

            double elevation;
            XYZ position;
            if (labelType == LabelPipeElevationForm.LabelType.LT_SelectPoint)
            {
                double flatLength = Flat(startPoint).DistanceTo(Flat(endPoint));
                // Projects the flattened pick point onto the flattened pipe and divides by the
                // plan length, clamped to [0, 1]. A pipe with zero plan length (vertical) gets
                // ratio 0, so its start elevation is used. For example, with ends at 3.0 ft and
                // 4.0 ft and a pick a quarter of the way along, the elevation is 3.25 ft.
                double ratio = Geometry.IsEqual(flatLength, 0) ? 0 : Math.Min(1, Math.Max(0, (Flat(pickPoint) - Flat(startPoint)).DotProduct((Flat(endPoint) - Flat(startPoint)) / flatLength) / flatLength));
                elevation = startElevation + (endElevation - startElevation) * ratio;
                // The text goes where the user clicked. That point is not flattened or offset.
                position = textPoint;
            }
            else
            {
                // A tie goes to the start end. The near end's own elevation is used, not the
                // elevation at the pick.
                bool startIsNear = Flat(startPoint).DistanceTo(Flat(pickPoint)) <= Flat(endPoint).DistanceTo(Flat(pickPoint));
                XYZ nearPoint = Flat(startIsNear ? startPoint : endPoint);
                XYZ farPoint = Flat(startIsNear ? endPoint : startPoint);
                elevation = startIsNear ? startElevation : endElevation;
                XYZ inward = (farPoint - nearPoint).Normalize();
                double offset = Common.MMtoIntch(LabelOffsetMM);
                // Inside is 300 mm from the near end toward the far end. Outside is 300 mm past
                // the near end, away from the pipe. Both positions have Z = 0.
                position = labelType == LabelPipeElevationForm.LabelType.LT_NearInside ? nearPoint + inward * offset : nearPoint - inward * offset;
            }
            // Feet go to millimetres and then to metres with three decimals. For example, 10 ft is
            // 3048 mm, which gives "3.048".
            text = (Assist.AssistFunc.feetToMM(elevation) / 1000).ToString("0.000");
            return position;
        }

        private static Pipe PickPipe(UIDocument uiDoc, string prompt)
        {
            Reference reference = PickReference(uiDoc, prompt);
            // Null on Esc. The selection filter only admits Pipe elements, so the cast succeeds
            // whenever a reference comes back.
            return reference == null ? null : uiDoc.Document.GetElement(reference.ElementId) as Pipe;
        }

        /// <summary>
        /// 点选一个管道；Esc 返回 null
        /// </summary>
        private static Reference PickReference(UIDocument uiDoc, string prompt)
        {
            try
            {
                // The filter restricts clicks to pipes. Cancelling raises
                // OperationCanceledException, which is turned into null.
                return uiDoc.Selection.PickObject(ObjectType.Element, new PipeSelectionFilter(), prompt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Its AllowElement accepts only Pipe instances.
        /// </summary>
        private class PipeSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                return elem is Pipe;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }

        #endregion
    }
}
