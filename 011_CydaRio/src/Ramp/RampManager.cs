/*
 * Runs the ramp workflows against the active Revit document. On construction it caches sorted
 * level ids and floor type ids, and later reads names and elevations from them by position. Create
 * turns picked lines and arcs into ordered curves through RampAnalyser. It then gives each curve a
 * share of the height between two levels and shows CreateRampForm before RampCreater builds the
 * floors. Edit finds the first pair of picked floors that RampAnalyser can match, reopens the form
 * with their segment data, deletes both floors and rebuilds them. DrawExpandedView redraws a
 * flattened drawing at each picked point until picking ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

using CydaRio.Ramp;
using CydaRio.Ramp.Utils;
using Common = CydaRio.BalAndStepModule.CreateFootstep.Utils.Common;
using Autodesk.Revit.UI.Events;

namespace CydaRio.Ramp
{
    /// <summary>
    /// Main class for RampPRO.
    /// </summary>
    public class RampManager
    {
        /// <summary>
        /// Every document, selection and view access in this class goes through this command data's
        /// active UI document.
        /// </summary>
        private ExternalCommandData m_Revit;
        /// <summary>
        /// Used only by DrawExpandedView, which sends message code 0x7 to the drawing form's owner
        /// window handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Holds ids in the order Common.GetSortLevels returns them. LevelNames and LevelsElevation
        /// follow this order, so CreateFloorByRefCurves can use an index from this list directly on
        /// the elevation list.
        /// </summary>
        private List<Autodesk.Revit.DB.ElementId> m_LevelIds = new List<ElementId>();
        /// <summary>
        /// The form returns BoradStyleIndex as a position in BoardStyleNames, and that position is
        /// read back from this list. Both lists must therefore keep the same order.
        /// </summary>
        private List<Autodesk.Revit.DB.ElementId> m_BoradStyleIds = new List<ElementId>();
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cmdData"></param>
        public RampManager(ExternalCommandData cmdData)
        {
            this.m_Revit = cmdData;
            // Both id lists are filled once here, so levels or floor types added to the document
            // later are not seen by this instance.
            GetInitializeInfo();
        }



        /// <summary>
        /// Property of level RefrenceNames.
        /// </summary>
        public List<string> LevelNames
        {
            get
            {
                List<string> levelsNames = new List<string>();
                foreach (ElementId id in m_LevelIds)
                {
                    // Ids are resolved again on every read, so names reflect the document at the
                    // time of the call.
                    Element e = m_Revit.Application.ActiveUIDocument.Document.GetElement(id);
                    levelsNames.Add(e.Name);
                }

                return levelsNames;
            }
        }

        public List<double> LevelsElevation
        {
            get
            {
                List<double> levelsEv = new List<double>();
                foreach (ElementId id in m_LevelIds)
                {
                    Element e = m_Revit.Application.ActiveUIDocument.Document.GetElement(id);
                    Level l = e as Level;
                    // Elevation is converted from feet to millimetres and then divided by 1000 to
                    // give metres. For example, 10 ft becomes 3048 mm and then 3.048.
                    levelsEv.Add(global::Assist.AssistFunc.feetToMM(l.Elevation) / 1000.00);
                }

                return levelsEv;
            }
        }
        public List<string> BoardStyleNames
        {
            get
            {
                List<string> boardStyleNames = new List<string>();
                foreach (ElementId id in m_BoradStyleIds)
                {
                    Element e = m_Revit.Application.ActiveUIDocument.Document.GetElement(id);
                   
                    boardStyleNames.Add(e.Name);
                  
                }

                return boardStyleNames;
            }
        }

        /// <summary>
        /// 创新成组的坡道
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {
            // Missing floor types are reported before the user is asked to pick anything.
            if (m_BoradStyleIds.Count < 1)
            {
                MessageBox.Show("当前工程缺少“楼板样式”");
                return false;
            }

            // The list is empty when the pick is cancelled or when nothing picked is a line or an
            // arc.
            List<Curve> curves = SelectRefrenceCurves();
            if (curves.Count == 0)
            {
                return false;
            }

            RampAnalyser analyser = new RampAnalyser(m_Revit);
            List<Curve> refCurves = new List<Curve>();
            string error = "";
            // On success, SerializeCurves fills refCurves. On failure, it sets error and that text
            // is shown.
            if (!analyser.SerializeCurves(curves, ref refCurves, ref error))
            {
                MessageBox.Show(error);
                return false;
            }

            return CreateFloorByRefCurves(refCurves);
        }

        /// <summary>
        /// 编辑坡道
        /// </summary>
        /// <returns></returns>
        public bool Edit()
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            // Null means the pick was cancelled. A list with fewer than two floors leaves the
            // loops below without a match.
            List<Floor> ramps = GetRamps("选择一对成组坡道");
            if (ramps == null)
            {
                return false;
            }
            RampAnalyser analyser = new RampAnalyser(m_Revit);
            List<SegmentData> segmentDatas = null;

            Floor floor1 = null;
            Floor floor2 = null;
            bool find = false;
            // The !find condition stops the outer loop, because the break below only leaves the
            // inner loop. segmentDatas is recreated for each pair, so after a match it holds only
            // that pair's data.
            for (int i = 0; i < ramps.Count && !find; i++)
            {
                Floor ramp1 = ramps[i];
                for (int j = i + 1; j < ramps.Count; j++)
                {
                    Floor ramp2 = ramps[j];
                    segmentDatas = new List<SegmentData>();
                    string error = "";
                    if (analyser.AnalyserRamp(ramp1, ramp2, ref segmentDatas, ref error))
                    {
                        floor1 = ramp1;
                        floor2 = ramp2;
                        find = true;
                        break;
                    }
                }
            }

            if (!find)
            {
                MessageBox.Show("所选的坡道无法匹配！");
                return false;
            }


            CreateRampForm form = new CreateRampForm(m_Revit, BoardStyleNames, LevelNames, LevelsElevation, segmentDatas);
            // Preselects the first matched floor's type in the form.
            form.SetFloorType(floor1.FloorType.Name);
            form.Text = "编辑坡道";
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // 显示新的坡道
            doc.Delete(floor1);
            // Both original floors are deleted before RampCreater runs. A false return from
            // creation therefore comes after they have already been removed.
            doc.Delete(floor2);
            RampCreater creater = new RampCreater(m_Revit);
            // BoradStyleIndex is a position in BoardStyleNames and is used here as a position in
            // m_BoradStyleIds.
            FloorType ft = m_Revit.Application.ActiveUIDocument.Document.GetElement(m_BoradStyleIds[form.BoradStyleIndex]) as FloorType;
            if (!creater.CreateFloorBySegementDataList(form.SegmentDataList, ft))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 绘制成组坡道的展开图
        /// </summary>
        /// <returns></returns>
        public void DrawExpandedView()
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            List<Floor> ramps = GetRamps("选择一对成组坡道");
            if (ramps == null)
            {
                return;
            }
            RampAnalyser analyser = new RampAnalyser(m_Revit);
            List<SegmentData> segmentDatas = null;

            double bottomElevation = 0;
            bool find = false;
            for (int i = 0; i < ramps.Count && !find; i++)
            {
                Floor ramp1 = ramps[i];
                for (int j = i + 1; j < ramps.Count; j++)
                {
                    Floor ramp2 = ramps[j];
                    segmentDatas = new List<SegmentData>();
                    string error = "";
                    if (analyser.AnalyserRamp(ramp1, ramp2, ref segmentDatas, ref error))
                    {
                        // The base height is the first floor's height-offset parameter in internal
                        // feet. It is passed to DrawingKit as bottomElevation.
                        bottomElevation = ramp1.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();
                        find = true;
                        break;
                    }
                }
            }

            if (!find)
            {
                MessageBox.Show("所选的坡道无法匹配！");
                return;
            }

            // Both styles are fetched before the form opens, so a missing style ends the command
            // without drawing.
            DimensionType dimType = GetDirmesionType();
            if (dimType == null)
            {
                MessageBox.Show("缺少标注样式！");
                return;
            }

            TextNoteType noteType  = GetTextNoteType();
            if (noteType == null)
            {
                MessageBox.Show("缺少文字样式！");
                return;
            }
            DrawExpandedViewForm f = new DrawExpandedViewForm();
            // The form is shown modeless and owned by the Revit window. Its Reversed and dimension
            // options can change between point picks and are read on each pass of the loop.
            f.Show(DrawExpandedViewForm._hWndRevit);

            int button = 0x7;
            SendMessage(DrawExpandedViewForm._hWndRevit.Handle, button, System.IntPtr.Zero, System.IntPtr.Zero);
            bool reversed = false;
            XYZ pt = null;
            List<ElementId> lastViewIds = new List<ElementId>();
            try
            {
                // Each pass picks a new lower-left point. The loop ends when SelelctPosision
                // returns false, which happens on any exception from PickPoint, such as a
                // cancelled pick.
                while (SelelctPosision(ref pt))
                {
                    // Deletes the previous drawing, so only the latest placement remains.
                    if (lastViewIds.Count > 0)
                    {
                        doc.Delete(lastViewIds);
                        lastViewIds.Clear();
                    }

                    // Reversal is applied only when the form's flag differs from the state already
                    // applied. Each segment is reversed and then the list order is reversed, so
                    // switching the flag twice restores the original direction.
                    if (f.Reversed != reversed)
                    {
                        foreach (SegmentData seg in segmentDatas)
                        {
                            seg.Reverse();
                        }
                        segmentDatas.Reverse();
                        reversed = f.Reversed;
                    }

                    // The ids returned here are kept so the next pass, or a cancel, can delete
                    // this drawing.
                    lastViewIds = DrawingKit.CreateExpandedView(segmentDatas, pt, dimType, noteType, bottomElevation, m_Revit.Application.ActiveUIDocument.Document.Create, m_Revit.Application.ActiveUIDocument.ActiveView,f.DrawLeftDimension,f.DrawTopDimension);
                }

                // If the form was not marked finished, the last drawing is removed as well, so
                // nothing stays behind.
                if (!f.Finished)
                {
                    doc.Delete(lastViewIds);
                    lastViewIds.Clear();
                }
            }
            catch (Exception)
            {
                // On an exception the form is closed, and the most recent drawing is not deleted.
                f.Close();
                return;
            }
            f.Close();
        }

        private bool SelelctPosision(ref XYZ pt)
        {
            try
            {
                XYZ tmp = this.m_Revit.Application.ActiveUIDocument.Selection.PickPoint("选择展开图的左下点");

                // Z is set to 0 so the drawing is placed on the view plane regardless of the
                // picked depth.
                pt = new XYZ(tmp.X, tmp.Y, 0);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取标注样式
        /// </summary>
        /// <returns></returns>
        private DimensionType GetDirmesionType()
        {
            // Takes the first linear dimension type in collector order.
            FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            collector = collector.OfClass(typeof(DimensionType));

            DimensionType dt = null;
            foreach (Element e in collector)
            {
                DimensionType type = e as DimensionType;
                if (type.StyleType == DimensionStyleType.Linear)
                {
                    dt = type;
                    break;
                }
            }

            if (null == dt)
            {
                return null;
            }


            try
            {
                Parameter p = dt.get_Parameter(BuiltInParameter.TEXT_SIZE);

                // Sets text size and witness line extension to 2 mm, stored as 2/304.8 feet. This
                // edits the shared type, so every dimension using it changes too. If either set
                // throws, the type is still returned.
                p.Set(2.0 / 304.8);

                Parameter pWRC = dt.get_Parameter(BuiltInParameter.WITNS_LINE_EXTENSION);

                pWRC.Set(2.0 / 304.8);
                return dt;
            }
            catch (Exception)
            {
                return dt;
            }
        }


        /// <summary>
        /// 获取文字样式
        /// </summary>
        /// <returns></returns>
        private TextNoteType GetTextNoteType()
        {
            // Returns the first text note type in collector order without any other selection
            // rule, or null when the document has none.
            FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            collector = collector.OfClass(typeof(TextNoteType));

            TextNoteType tt = null;
            foreach (Element e in collector)
            {
                TextNoteType type = e as TextNoteType;
                tt = type;
                break;
            }

            if (null == tt)
            {
                return null;
            }



            return tt;
        }

        private void GetInitializeInfo()
        {
            Autodesk.Revit.DB.Document doc = m_Revit.Application.ActiveUIDocument.Document;
            // The full double range asks for levels at every elevation. Null entries are skipped
            // so the name and elevation lists stay aligned.
            List<Level> levels = Common.GetSortLevels(doc, double.MinValue, double.MaxValue);

            foreach (Level level in levels)
            {
                if (null != level)
                    m_LevelIds.Add(level.Id);
            }

            FilteredElementCollector filter = new FilteredElementCollector(doc);
            // Collects element types in the floors category and keeps only those that are
            // FloorType.
            IList<Element> elems = filter.WhereElementIsElementType()
                                                .OfCategory(BuiltInCategory.OST_Floors)
                                                .ToElements();
            foreach (Element elem in elems)
            {
                FloorType ft = elem as FloorType;
                if (null != ft)
                {
                    m_BoradStyleIds.Add(ft.Id);
                }
            }
        }

        private List<Curve> SelectRefrenceCurves()
        {
            List<Curve> curves = new List<Curve>();
            IList<Reference> refs = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                // Cancelling the pick throws, and an empty list is returned.
                refs = sel.PickObjects(ObjectType.Element, "选择连续模型/详图线");
            }
            catch (Exception)
            {
                return curves;
            }



            if (refs.Count < 1)
            {
                return curves;
            }

            Document doc = m_Revit.Application.ActiveUIDocument.Document;

            foreach (Reference r in refs)
            {
                // 选择原始定线（支持详图和模型，线和圆弧）

                Element e = doc.GetElement(r);

                // Only detail or model lines and arcs are accepted, and other elements are
                // skipped. Curves keep the order in which they were picked.
                DetailLine detailLine = e as DetailLine;
                if (null != detailLine)
                {
                    Line lineCurve = detailLine.GeometryCurve as Line;
                    curves.Add(lineCurve);
                    continue;
                }

                DetailArc detailArc = e as DetailArc;
                if (null != detailArc)
                {
                    Arc lineCurve = detailArc.GeometryCurve as Arc;
                    curves.Add(lineCurve);
                    continue;
                }

                ModelLine modelLine = e as ModelLine;
                if (null != modelLine)
                {
                    Line lineCurve = modelLine.GeometryCurve as Line;
                    curves.Add(lineCurve);
                    continue;
                }

                ModelArc modelArc = e as ModelArc;
                if (null != modelArc)
                {
                    Arc lineCurve = modelArc.GeometryCurve as Arc;
                    curves.Add(lineCurve);
                    continue;
                }
            }
            return curves;
        }

        private List<Floor> GetRamps(string statusPrompt)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            List<Floor> ramps = new List<Floor>();
            IList<Reference> refs = null;
            try
            {
                // Null is returned only when the pick throws. An empty list means the pick
                // succeeded but contained no floors.
                refs = sel.PickObjects(ObjectType.Element, statusPrompt);
                foreach (Reference r in refs)
                {
                    Element e = doc.GetElement(r);
                    Floor f = e as Floor;
                    if (null != f)
                    {
                        ramps.Add(f);
                    }
                }

                return ramps;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Splits the rise between the two elevations across the curves in proportion to length.
        /// For example, curves of length 3 and 1 from 0 to 4000 get 0→3000 and 3000→4000. Each
        /// segment gets width 1000 and extension 1000.
        /// </summary>
        private List<SegmentData> CurveList2SegmentDataList(List<Curve> refCurves, double bottomElevation, double topElevation)
        {
            double totalLength = 0;
            foreach (Curve curve in refCurves)
            {
                totalLength += curve.Length;
            }

            double defalutWidth = 1000;
            double defalutExtention = 1000;
            double length = 0;
            List<SegmentData> segmetnDatas = new List<SegmentData>();
            foreach (Curve curve in refCurves)
            {


                double currentBottomElevation, currentTopElevation;
                // length accumulates the lengths of the curves already processed, so each segment
                // starts where the previous one ended.
                currentBottomElevation = bottomElevation + length / totalLength * (topElevation - bottomElevation);
                currentTopElevation = currentBottomElevation + curve.Length / totalLength * (topElevation - bottomElevation);

                XYZ startPoint = curve.get_EndPoint(0);
                XYZ endPoint = curve.get_EndPoint(1);
                double bulge = 0;

                // The exact-type check gives arcs a bulge, and lines keep 0. The last argument
                // tells GetBulge whether the arc's normal is +Z.
                if (curve.GetType() == typeof(Arc))
                {
                    Arc arcCurve = curve as Arc;
                    bulge = Utils.Geometry.GetBulge(startPoint, endPoint, arcCurve.Center, arcCurve.Normal.IsAlmostEqualTo(XYZ.BasisZ));
                }

                SegmentData sData = new SegmentData(startPoint, endPoint, bulge,
                            currentBottomElevation, currentTopElevation, defalutWidth,
                            defalutExtention);
                segmetnDatas.Add(sData);
                length += curve.Length;
            }

            return segmetnDatas;
        }

        private bool CreateFloorByRefCurves(List<Curve> refCurvesList)
        {

            // GenLevel is null for views without an associated level. The id then becomes -1 and
            // matches no cached level.
            Level genLevel = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
            int currentLevelId = genLevel == null ? -1 : genLevel.Id.IntegerValue;
            double bottomElevation = 0;
            double topElevation = 0;
            List<double> evs = LevelsElevation;
            // For example, with levels at 0, 3.6 and 7.2 m and the view on the 3.6 m level, the
            // range is 3600→7200. With no matching level, the range is the first to the last
            // level. On the top level, bottom equals top, giving zero rise.
            int index = m_LevelIds.FindIndex(s => { return s.IntegerValue == currentLevelId; });
            if (index == -1)
            {
                // Elevations are in metres, so multiplying by 1000 gives the millimetre values
                // used by the segment data.
                bottomElevation = evs[0]*1000;
                topElevation = evs[evs.Count - 1] * 1000;
            }
            else
            {
                bottomElevation = evs[index] * 1000;
                if (index == evs.Count - 1)
                {
                    topElevation = bottomElevation;
                }
                else
                {
                    topElevation = evs[index + 1] * 1000;
                }
            }

            // The form receives these segments as its starting values, and the floors are built
            // from the edited form.SegmentDataList.
            List<SegmentData> segmentDatas = CurveList2SegmentDataList(refCurvesList, bottomElevation, topElevation);

            //创建Form
            CreateRampForm form = new CreateRampForm(m_Revit, BoardStyleNames, LevelNames, LevelsElevation, segmentDatas);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            RampCreater creater = new RampCreater(m_Revit);
            FloorType ft = m_Revit.Application.ActiveUIDocument.Document.GetElement(m_BoradStyleIds[form.BoradStyleIndex]) as FloorType;
            return creater.CreateFloorBySegementDataList(form.SegmentDataList, ft);

        }

    }
}
