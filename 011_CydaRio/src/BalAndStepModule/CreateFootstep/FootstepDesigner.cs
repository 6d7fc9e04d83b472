/*
 * Runs the interactive creation of stepped footstep families in the active Revit document. The
 * constructor records the project's levels, and Design reopens a CreateFootstepForm until the user
 * cancels. Each accepted form routes to a shape method that collects points or curves in the
 * active view, builds a closed ring of LoopEdge items tagged ET_Fixed or ET_Extensible, and
 * normalizes it with EdgeLoopAnalyser. CreateExtrusionFootstep then turns that ring into one loop
 * per step, builds and loads a family through MassingFamilyDesigner, and places one instance.
 * Cross markers drawn at picked points accumulate in m_TempElementIdList and are deleted after
 * every dialog round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using CydaRio;
using CydaRio.BalAndStepModule.CreateFootstep.Utils;
using Geometry = CydaRio.Ramp.Utils.Geometry;


namespace CydaRio.BalAndStepModule.CreateFootstep
{
    /// <summary>
    /// Keeps the command data and level list for the life of one Design session, plus the ids of
    /// marker curves it draws while points are picked.
    /// </summary>
    public class FootstepDesigner
    {
        /// <summary>
        /// Command data from the hosting external command; every document, selection and view
        /// access below goes through its ActiveUIDocument.
        /// </summary>
        private ExternalCommandData m_Revit = null;

        /// <summary>
        /// Level ids in the order returned by Common.GetSortLevels; LevelNames and LevelsElevation
        /// both walk this list, so their entries line up index for index.
        /// </summary>
        private List<ElementId> m_LevelIds = new List<ElementId>();

        /// <summary>
        /// Detail curves drawn by SelelctPosision, kept so DeleteTempElements can remove them once
        /// an attempt finishes.
        /// </summary>
        private List<ElementId> m_TempElementIdList = new List<ElementId>();

        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="cmdData"></param>
        public FootstepDesigner(ExternalCommandData cmdData)
        {
            // The command data must be stored before GetInitializeInfo runs, because that method
            // reads the document through it.
            this.m_Revit = cmdData;

            this.GetInitializeInfo();
        }

        #region Properties

        /// <summary>
        /// 获取标高列表
        /// </summary>
        public List<string> LevelNames
        {
            get
            {
                // Builds a fresh list on each read, so names of levels renamed since construction
                // are picked up, but levels added later are not.
                List<string> levelNames = new List<string>();
                Element eleLevel;
                foreach (ElementId id in this.m_LevelIds)
                {
                    eleLevel = this.m_Revit.Application.ActiveUIDocument.Document.GetElement(id);
                    levelNames.Add(eleLevel.Name);
                }
                return levelNames;
            }
        }

        /// <summary>
        /// 获取标高高程
        /// </summary>
        public List<double> LevelsElevation
        {
            get
            {
                List<double> elevations = new List<double>();
                Element eleLevel;
                Level level;
                foreach (ElementId id in this.m_LevelIds)
                {
                    eleLevel = this.m_Revit.Application.ActiveUIDocument.Document.GetElement(id);
                    level = eleLevel as Level;
                    // Each elevation is passed through AssistFunc.feetToMM and then divided by
                    // 1000 before it reaches the form.
                    elevations.Add(AssistFunc.feetToMM(level.Elevation) / 1000);
                }
                return elevations;
            }
        }

        #endregion

        /// <summary>
        /// 初始化：读取Revit中标高信息
        /// </summary>
        private void GetInitializeInfo()
        {
            Document doc = this.m_Revit.Application.ActiveUIDocument.Document;

            #region 读取标高信息

            // Passing double.MinValue and double.MaxValue as the bounds asks for levels at every
            // elevation.
            List<Level> levels = Common.GetSortLevels(doc, double.MinValue, double.MaxValue);
            foreach (Level level in levels)
            {
                // Null entries are skipped, so m_LevelIds holds only real levels and the two
                // properties never index a null element.
                if (null != level)
                {
                    this.m_LevelIds.Add(level.Id);
                }
            }

            #endregion

        }

        /// <summary>
        /// 设计主函数
        /// </summary>
        public void Design()
        {
            // The form gets level names and elevations in matching order, along with the command
            // data.
            CreateFootstepForm createFootstepForm = new CreateFootstepForm(this.LevelNames, this.LevelsElevation,
                this.m_Revit);

            // The form reopens after every attempt, successful or not; the loop ends only when the
            // dialog returns something other than OK.
            while (createFootstepForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    #region 根据结果类型调用不同的函数生成踏步

                    // The shape methods fill resultMessage by reference; it stays empty when the
                    // user simply cancels a pick, so nothing is shown in that case.
                    string resultMessage = "";
                    bool bHaveResult = false;

                    // A result type that matches no case leaves bHaveResult false and the message
                    // empty, so the round ends silently.
                    switch (createFootstepForm.theResultType)
                    {
                        case CreateFootstepForm.ResultType.RT_Rect1:
                            bHaveResult = this.CreateRectOneSideFootstep(createFootstepForm.Offset,
                                createFootstepForm.IsInputPlatformWidth, createFootstepForm.PlatformWidth,
                                createFootstepForm.StepCount, createFootstepForm.StepWidth,
                                createFootstepForm.StepHeight, ref resultMessage);
                            break;
                        case CreateFootstepForm.ResultType.RT_Rect2:
                            bHaveResult = this.CreateRectSecondSideFootstep(createFootstepForm.Offset,
                                createFootstepForm.IsInputPlatformWidth, createFootstepForm.PlatformWidth,
                                createFootstepForm.StepCount, createFootstepForm.StepWidth,
                                createFootstepForm.StepHeight, ref resultMessage);
                            break;
                        case CreateFootstepForm.ResultType.RT_Rect3:
                            bHaveResult = this.CreateRectThirdSideFootstep(createFootstepForm.Offset,
                                createFootstepForm.IsInputPlatformWidth, createFootstepForm.PlatformWidth,
                                createFootstepForm.StepCount, createFootstepForm.StepWidth,
                                createFootstepForm.StepHeight, ref resultMessage);
                            break;
                        case CreateFootstepForm.ResultType.RT_Bow:
                            bHaveResult = this.CreateBowFootstep(createFootstepForm.Offset,
                                createFootstepForm.IsInputPlatformWidth, createFootstepForm.PlatformWidth,
                                createFootstepForm.StepCount, createFootstepForm.StepWidth,
                                createFootstepForm.StepHeight, ref resultMessage);
                            break;
                        // The free-form case takes no platform width: its outline comes from
                        // curves the user picks.
                        case CreateFootstepForm.ResultType.RT_Freedom:
                            bHaveResult = this.CreateFreedomFootstep(createFootstepForm.Offset, createFootstepForm.StepCount, createFootstepForm.StepWidth,
                                createFootstepForm.StepHeight, ref resultMessage);
                            break;
                    }

                    if (false == bHaveResult)
                    {
                        // A failure is reported only when a message was produced; failures from
                        // cancelled picks stay quiet.
                        if (resultMessage.CompareTo("") != 0)
                        {
                            MessageBox.Show(resultMessage);
                        }
                    }

                    #endregion
                }
                catch (Exception)
                {
                    // An exception ends only the current attempt; the markers are cleaned up and
                    // the loop reopens the form.
                    this.DeleteTempElements();
                }
                // Runs after every round so the cross markers from point picking do not stay in
                // the view.
                this.DeleteTempElements();
            }
        }

        /// <summary>
        /// 删除中间族
        /// </summary>
        private void DeleteTempElements()
        {
            // Deletion happens in its own transaction because the markers were committed by
            // earlier, separate transactions.
            Transaction trans = null;
            trans = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            trans.Start("delete temp elements");

            foreach (ElementId id in this.m_TempElementIdList)
            {
                // An id that can no longer be deleted, for example one removed in an earlier
                // round, throws here and is skipped so the rest of the list is still processed.
                try
                {
                    this.m_Revit.Application.ActiveUIDocument.Document.Delete(id);
                }
                catch (Exception)
                {

                }
            }

            trans.Commit();
        }

        /// <summary>
        /// Builds a rectangle on one reference edge where only the far side, parallel to the picked
        /// edge, is ET_Extensible; the reference edge and both ends stay ET_Fixed.
        /// </summary>
        private bool CreateRectOneSideFootstep(double offset,bool isInputPlatformWidth, double platformWidth, int stepCount, double stepWidth,
                                double stepHeight, ref string message)
        {
            #region I.拾取参考边起点和终点
            XYZ from = null;
            // The picked start and end define the reference edge; cancelling either pick aborts
            // with an empty message.
            if (this.SelelctPosision(ref from, "选择参照边起点") == false)
            {
                return false;
            }

            XYZ to = null;
            if (this.SelelctPosision(ref to, "选择参照边终点") == false)
            {
                return false;
            }

            #endregion

            #region II.拾取平台偏移方向
            // The prompt depends on whether the platform width was typed in: with a typed width
            // only the side of the pick matters, otherwise the picked point also sets the depth.
            string statusPrompt = "选择宽度方向";
            if (!isInputPlatformWidth)
            {
                statusPrompt = "选择宽度参考点";
            }

            // Arrows are drawn from the midpoint of the reference edge; the two directions come
            // from rotating the edge direction by +π/2 and -π/2 about the Z axis.
            XYZ midPoint = from + (to - from) / 2;

            XYZ direction = (to - from).Normalize();
            XYZ rotateDirection1 = Geometry.RotateTo(direction, Math.PI / 2, XYZ.BasisZ);
            XYZ rotateDirection2 = Geometry.RotateTo(direction, -Math.PI / 2, XYZ.BasisZ);

            XYZ selectPoint = null;
            if (this.SelelctDirection(midPoint, rotateDirection1, rotateDirection2, ref selectPoint, statusPrompt) == false)
            {
                return false;
            }

            // Subtracting the foot point on the from–to line from the pick gives a vector across
            // the edge toward the picked side. For example, with from (0,0), to (10,0) and a pick
            // at (4,3), the vector is (0,3).
            XYZ footPoint = Geometry.CalculateFootPoint(from, to, selectPoint);
            XYZ normal2Direction = (selectPoint - footPoint);

            if (isInputPlatformWidth)
            {
                // With a typed width, only the side of the pick is kept and the length becomes
                // platformWidth; (0,3) with width 2 becomes (0,2).
                normal2Direction = normal2Direction.Normalize() * platformWidth;
            }
            #endregion

            #region III. 生成闭合边线

            // The four edges are added in no particular chain order; SerializeEdgesToLoop is left
            // to link them into a closed loop.
            List<LoopEdge> edgeLoop = new List<LoopEdge>();
            LoopEdge edge1 = new LoopEdge(from, to, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge1);

            LoopEdge edge2 = new LoopEdge(from, from+normal2Direction, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge2);

            LoopEdge edge3 = new LoopEdge(to, to + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge3);

            // The far side is the one copied from the reference edge and shifted by the full depth
            // vector.
            LoopEdge edge4 = new LoopEdge(from + normal2Direction, to + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge4);

            #endregion

            #region IIII. 编辑该闭合边线
            List<LoopEdge> serializedEdges = new List<LoopEdge>();
            // On failure the message is shown here and also returned through the reference
            // parameter.
            if (EdgeLoopAnalyser.SerializeEdgesToLoop(edgeLoop, ref serializedEdges, ref message) == false)
            {
                MessageBox.Show(message);
                return false;
            }
            #endregion

            #region V.  生成楼梯部分
            // From here on, every shape shares the same extrusion, loading and placement path.
            return this.CreateExtrusionFootstep(serializedEdges, offset, stepCount, stepWidth, stepHeight, ref message);
            #endregion
        }

        /// <summary>
        /// Same rectangle as the one-sided case, except that one end edge also becomes
        /// ET_Extensible; a third pick chooses which end.
        /// </summary>
        private bool CreateRectSecondSideFootstep(double offset, bool isInputPlatformWidth, double platformWidth, int stepCount, double stepWidth,
                                double stepHeight, ref string message)
        {
            #region I.拾取参考边起点和终点
            XYZ from = null;
            if (this.SelelctPosision(ref from, "选择参照边起点") == false)
            {
                return false;
            }

            XYZ to = null;
            if (this.SelelctPosision(ref to, "选择参照边终点") == false)
            {
                return false;
            }

            #endregion

            #region II.拾取平台偏移方向
            string statusPrompt = "选择宽度方向";
            if (!isInputPlatformWidth)
            {
                statusPrompt = "选择宽度参考点";
            }

            XYZ midPoint = from + (to - from) / 2;

            XYZ direction = (to - from).Normalize();
            XYZ rotateDirection1 = Geometry.RotateTo(direction, Math.PI / 2, XYZ.BasisZ);
            XYZ rotateDirection2 = Geometry.RotateTo(direction, -Math.PI / 2, XYZ.BasisZ);

            XYZ selectPoint = null;
            if (this.SelelctDirection(midPoint, rotateDirection1, rotateDirection2, ref selectPoint, statusPrompt) == false)
            {
                return false;
            }

            XYZ footPoint = Geometry.CalculateFootPoint(from, to, selectPoint);
            XYZ normal2Direction = (selectPoint - footPoint);

            if (isInputPlatformWidth)
            {
                normal2Direction = normal2Direction.Normalize() * platformWidth;
            }

            #endregion

            #region 拾取另外一侧的延伸方向
            XYZ anotherDirection = null;
            // The arrows start at the centre of the rectangle and point along the reference edge
            // both ways; the picked point is used as a location, not a direction.
            if (this.SelelctDirection(midPoint + normal2Direction / 2, direction, -direction, ref anotherDirection, "选择另一侧台阶布置方向") == false)
            {
                return false;
            }

            LoopEdge.EdgeType agEdge = LoopEdge.EdgeType.ET_Extensible;
            LoopEdge.EdgeType agOtherEdge = LoopEdge.EdgeType.ET_Fixed;
            // Whichever endpoint lies nearer the third pick keeps its end edge fixed. With from
            // (0,0) and to (10,0), a pick at (9,1) is nearer to `to`, so the edge at `from`
            // becomes fixed and the edge at `to` becomes extensible.
            if (Geometry.LessThan((anotherDirection - to).GetLength(), (anotherDirection - from).GetLength()))
            {
                agEdge = LoopEdge.EdgeType.ET_Fixed;
                agOtherEdge = LoopEdge.EdgeType.ET_Extensible;
            }
            #endregion

            #region III. 生成闭合边线

            List<LoopEdge> edgeLoop = new List<LoopEdge>();
            LoopEdge edge1 = new LoopEdge(from, to, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge1);

            LoopEdge edge2 = new LoopEdge(from, from + normal2Direction, 0, null, agEdge);
            edgeLoop.Add(edge2);

            LoopEdge edge3 = new LoopEdge(to, to + normal2Direction, 0, null, agOtherEdge);
            edgeLoop.Add(edge3);

            LoopEdge edge4 = new LoopEdge(from + normal2Direction, to + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge4);

            #endregion

            #region IIII. 编辑该闭合边线
            List<LoopEdge> serializedEdges = new List<LoopEdge>();
            if (EdgeLoopAnalyser.SerializeEdgesToLoop(edgeLoop, ref serializedEdges, ref message) == false)
            {
                MessageBox.Show(message);
                return false;
            }
            #endregion

            #region V.  生成楼梯部分
            return this.CreateExtrusionFootstep(serializedEdges, offset, stepCount, stepWidth, stepHeight, ref message);
            #endregion
        }

        /// <summary>
        /// Rectangle where the reference edge is the only ET_Fixed edge; both ends and the far side
        /// are ET_Extensible.
        /// </summary>
        private bool CreateRectThirdSideFootstep(double offset, bool isInputPlatformWidth, double platformWidth, int stepCount, double stepWidth,
                               double stepHeight, ref string message)
        {
            #region I.拾取参考边起点和终点
            XYZ from = null;
            if (this.SelelctPosision(ref from, "选择参照边起点") == false)
            {
                return false;
            }

            XYZ to = null;
            if (this.SelelctPosision(ref to, "选择参照边终点") == false)
            {
                return false;
            }

            #endregion

            #region II.拾取平台偏移方向
            string statusPrompt = "选择宽度方向";
            if (!isInputPlatformWidth)
            {
                statusPrompt = "选择宽度参考点";
            }

            XYZ midPoint = from + (to - from) / 2;

            XYZ direction = (to - from).Normalize();
            XYZ rotateDirection1 = Geometry.RotateTo(direction, Math.PI / 2, XYZ.BasisZ);
            XYZ rotateDirection2 = Geometry.RotateTo(direction, -Math.PI / 2, XYZ.BasisZ);

            XYZ selectPoint = null;
            if (this.SelelctDirection(midPoint, rotateDirection1, rotateDirection2, ref selectPoint, statusPrompt) == false)
            {
                return false;
            }

            XYZ footPoint = Geometry.CalculateFootPoint(from, to, selectPoint);
            XYZ normal2Direction = (selectPoint - footPoint);

            if (isInputPlatformWidth)
            {
                normal2Direction = normal2Direction.Normalize() * platformWidth;
            }
            #endregion

            #region III. 生成闭合边线

            List<LoopEdge> edgeLoop = new List<LoopEdge>();
            LoopEdge edge1 = new LoopEdge(from, to, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge1);

            LoopEdge edge2 = new LoopEdge(from, from + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge2);

            LoopEdge edge3 = new LoopEdge(to, to + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge3);

            LoopEdge edge4 = new LoopEdge(from + normal2Direction, to + normal2Direction, 0, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge4);

            #endregion

            #region IIII. 编辑该闭合边线
            List<LoopEdge> serializedEdges = new List<LoopEdge>();
            if (EdgeLoopAnalyser.SerializeEdgesToLoop(edgeLoop, ref serializedEdges, ref message) == false)
            {
                MessageBox.Show(message);
                return false;
            }
            #endregion

            #region V.  生成楼梯部分
            return this.CreateExtrusionFootstep(serializedEdges, offset, stepCount, stepWidth, stepHeight, ref message);
            #endregion
        }

        /// <summary>
        /// Builds a two-edge loop: the fixed chord from–to and an extensible arc over the same
        /// endpoints, whose bulge comes from the depth the user picked.
        /// </summary>
        private bool CreateBowFootstep(double offset, bool isInputPlatformWidth, double platformWidth, int stepCount, double stepWidth,
                                   double stepHeight, ref string message)
        {
            #region I.拾取参考边起点和终点
            XYZ from = null;
            if (this.SelelctPosision(ref from, "选择参照边起点") == false)
            {
                return false;
            }

            XYZ to = null;
            if (this.SelelctPosision(ref to, "选择参照边终点") == false)
            {
                return false;
            }

            #endregion

            #region II.拾取平台偏移方向
            string statusPrompt = "选择宽度方向";
            if (!isInputPlatformWidth)
            {
                statusPrompt = "选择宽度参考点";
            }

            XYZ midPoint = from + (to - from)/2;

            XYZ direction = (to - from).Normalize();
            XYZ rotateDirection1 = Geometry.RotateTo(direction, Math.PI/2, XYZ.BasisZ);
            XYZ rotateDirection2 = Geometry.RotateTo(direction, -Math.PI/2, XYZ.BasisZ);

            XYZ selectPoint = null;
            if(this.SelelctDirection(midPoint, rotateDirection1, rotateDirection2, ref selectPoint, statusPrompt) == false)
            {
                return false;
            }

            XYZ footPoint = Geometry.CalculateFootPoint(from, to, selectPoint);
            XYZ normal2Direction = (selectPoint - footPoint) ;

            if (isInputPlatformWidth)
            {
                normal2Direction = normal2Direction.Normalize()*platformWidth;
            }

            #endregion

            #region III. 生成闭合边线

            List<LoopEdge> edgeLoop = new List<LoopEdge>();
            LoopEdge edge1 = new LoopEdge(from, to, 0, null, LoopEdge.EdgeType.ET_Fixed);
            edgeLoop.Add(edge1);

            // The bulge is the depth divided by half the chord. With a chord of 10 and a depth of
            // 5, half the chord is 5, so the bulge is 1; a depth of 2.5 gives 0.5.
            double bulge = normal2Direction.GetLength()/(midPoint - from).GetLength();
            XYZ pointOnOutArc = midPoint + normal2Direction;
            // The sign records which side of the chord the arc lies on: a bulge point to the left
            // of from→to, as judged by Geometry.PointAtLineLeft, makes the bulge negative.
            if (Geometry.PointAtLineLeft(pointOnOutArc, from, to))
            {
                bulge = -bulge;
            }

            // Both edges share their endpoints, so the loop closes with just these two edges.
            LoopEdge edge2 = new LoopEdge(from, to, bulge, null, LoopEdge.EdgeType.ET_Extensible);
            edgeLoop.Add(edge2);

            #endregion

            #region IIII. 编辑该闭合边线
            List<LoopEdge> serializedEdges = new List<LoopEdge>();
            if (EdgeLoopAnalyser.SerializeEdgesToLoop(edgeLoop, ref serializedEdges, ref message ) == false)
            {
                MessageBox.Show(message);
                return false;
            }
            #endregion

            #region V.  生成楼梯部分
            return this.CreateExtrusionFootstep(serializedEdges, offset, stepCount, stepWidth, stepHeight, ref message);
            #endregion
        }

        /// <summary>
        /// Builds the outline from existing line and arc elements the user picks, then lets the
        /// user mark some of them as fixed.
        /// </summary>
        private bool CreateFreedomFootstep(double offset, int stepCount, double stepWidth,
                                   double stepHeight, ref string message)
        {
            #region 参照边
            // A cancelled pick yields an empty list, which goes on to SerializeEdgesToLoop
            // unchanged.
            List<LoopEdge> refrenceCurves = this.SelectRefrenceCurves();
            List<LoopEdge> serializedEdges = new List<LoopEdge>();
            if (EdgeLoopAnalyser.SerializeEdgesToLoop(refrenceCurves, ref serializedEdges, ref message) == false)
            {
                MessageBox.Show(message);
                return false;
            }
            #endregion

            #region 拾取固定边
            // This runs after serialization because it finds edges by the element id carried on
            // each serialized edge.
            if (this.SelectFixedEdges(ref serializedEdges) == false)
            {
                return false;
            }

            #endregion

            return this.CreateExtrusionFootstep(serializedEdges, offset, stepCount, stepWidth, stepHeight, ref message);
        }

        /// <summary>
        /// Turns the base loop into stepCount nested loops spaced stepWidth apart, then builds a
        /// family from them and places it at the loop's original start point.
        /// </summary>
        private bool CreateExtrusionFootstep(List<LoopEdge> serializedEdges, double offset, int stepCount, double stepWidth,
                                   double stepHeight, ref string message)
        {                   
            #region Move
            // The loop is shifted so its first start point becomes the origin, keeping the family
            // geometry local; the saved origin is used later as the placement point.
            XYZ origin = serializedEdges[0].StartPoint;
            foreach (LoopEdge edge in serializedEdges)
            {
                edge.Move(-origin);
            }
            #endregion

            EdgeLoopOffsetEditor offsetEditor = new EdgeLoopOffsetEditor(this.m_Revit.Application.Application);
            List<List<LoopEdge>> stepEdgeLoops = new List<List<LoopEdge>>();
            List<LoopEdge> stepEdgeLoop = null;
            // Offsets grow linearly with the step index. For stepCount 3 and stepWidth 0.3, the
            // loops sit at 0, 0.3 and 0.6 from the base loop.
            for (int i = 0; i < stepCount; i++)
            {
                stepEdgeLoop = null;
                if (i == 0)
                {
                    // The first step reuses the moved base loop itself, not an offset copy.
                    stepEdgeLoop = serializedEdges;
                }
                else
                {
                    stepEdgeLoop = offsetEditor.OffsetEdgeLoop(serializedEdges, stepWidth * i);
                    // When an offset produces no edges, that step is dropped, so stepEdgeLoops can
                    // end up with fewer than stepCount loops.
                    if (stepEdgeLoop.Count == 0)
                        continue;

                    foreach (LoopEdge edge in stepEdgeLoop)
                    {
                        // Offset loops are given an elevation of 0 before being collected; the
                        // base loop is not touched here.
                        edge.SetElevation(0);
                    }
                }

                stepEdgeLoops.Add(stepEdgeLoop);
            }

            MassingFamilyDesigner familyDesigner = new MassingFamilyDesigner(this.m_Revit, null);
            string tempFamilyPath = "";
            string footstepFamilyName = "";
            string footstepSymbolName = "";
            // The family designer receives every step loop and stepHeight, and returns through the
            // reference parameters the temporary file path plus the family and type names used
            // below.
            Result result = familyDesigner.DesignExtrusionFootstep(stepEdgeLoops, stepHeight,
                                                                        ref tempFamilyPath,
                                                                        ref footstepFamilyName,
                                                                        ref footstepSymbolName,
                                                                        ref message);

            // On failure the designer's message is passed back as is, and no family is loaded.
            if (result != Result.Succeeded)
            {
                return false;
            }

            if (this.LoadFamiliesFile(tempFamilyPath, ref message) == false)
            {
                return false;
            }

            // The origin removed earlier puts the instance back where the first edge started.
            if (this.CreateElement(origin, offset, footstepFamilyName, footstepSymbolName, ref message) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the generated family file in its own transaction. It returns true whenever
        /// LoadFamily does not throw and leaves the message unchanged.
        /// </summary>
        private bool LoadFamiliesFile(string familiyPath, ref string message)
        {
            Transaction trans = null;
            trans = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            trans.Start("load families");

            this.m_Revit.Application.ActiveUIDocument.Document.LoadFamily(familiyPath);
            trans.Commit();

            return true;
        }

        /// <summary>
        /// Places the footstep and then checks for clashes within the same transaction, so a clash
        /// rollback also removes the new instance.
        /// </summary>
        private bool CreateElement(XYZ locationPoint, double offset,string familyName, string symbolName, ref string message)
        {
            Transaction trans = null;
            trans = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            trans.Start("create element");
            try
            {

            #region 放置

            FamilySymbol symbol = this.GetFamilySymbolByName(familyName, symbolName);
            // The instance is created before the intersection test because
            // ElementIntersectsElementFilter needs an existing element to test against.
            FamilyInstance stepInstance = this.CreateOneFootstep(locationPoint, offset, symbol, false);

            #endregion

            #region 判定
            FilteredElementCollector collection = new FilteredElementCollector(this.m_Revit.Application.ActiveUIDocument.Document);
            // The false argument keeps the filter in its normal, non-inverted form, so only
            // elements that intersect the instance pass.
            ElementIntersectsElementFilter inSectFilter = new ElementIntersectsElementFilter(stepInstance, false);
            collection.WherePasses(inSectFilter);

            List<ElementId> lstExcludes = new List<ElementId>();
            lstExcludes.Add(stepInstance.Id);
            // The new instance is excluded so it is not reported as clashing with itself.
            collection.Excluding(lstExcludes);

            foreach (Element e in collection)
            {
                // Only elements of the stair railing category block placement; an intersection
                // with any other category is allowed.
                if (e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StairsRailing)
                {
                    TaskDialog.Show("Error", "插入点已有其他不允许相交的设备存在！");
                    trans.RollBack();
                    return false;
                }
            }
            #endregion

            trans.Commit();
            }
            catch (Exception)
            {
                // The rollback happens only while the transaction is still open, because a clash
                // check may already have rolled it back. The exception is then re-thrown to the
                // catch in Design.
                if (trans.GetStatus() == TransactionStatus.Started)
                {
                    trans.RollBack();
                }
                throw;
            }
            return true;
        }

        /// <summary>
        /// Finds a type by case-insensitive family name and then type name, returning the first
        /// match; when nothing matches the result is null.
        /// </summary>
        private FamilySymbol GetFamilySymbolByName(string familyName, string symbolName)
        {
            FamilySymbol fSymbol = null;
            FilteredElementCollector collector = new FilteredElementCollector(this.m_Revit.Application.ActiveUIDocument.Document);
            IList<Element> elements = collector.OfClass(typeof(Family)).ToElements();
            foreach (Element e in elements)
            {
                Family f = e as Family;
                if (null != f)
                {
                    Category category = f.FamilyCategory;
                    // Families with no FamilyCategory are skipped even if their name matches.
                    if (null != category && (familyName.ToUpper().CompareTo(f.Name.ToUpper()) == 0))
                    {
                        FamilySymbolSet familySymbols = f.Symbols;
                        foreach (FamilySymbol fs in familySymbols)
                        {
                            if (symbolName.ToUpper().CompareTo(fs.Name.ToUpper()) == 0)
                            {
                                fSymbol = fs;
                                return fSymbol;
                            }
                        }
                    }
                }
            }

            return fSymbol;
        }

        /// <summary>
        /// Places the symbol at the given point on the active view's GenLevel as a non-structural
        /// instance.
        /// </summary>
        private FamilyInstance CreateOneFootstep(XYZ locationPoint, double offset, FamilySymbol footstepType, bool isStructure)
        {
            Level level = this.m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
            FamilyInstance stepInstance = this.m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(locationPoint,
                                                                             footstepType, level,
                                                                             Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

            if (null != stepInstance)
            {
                // The offset is written to the level-offset parameter only when the instance
                // exposes it; otherwise the instance stays at the level.
                Parameter param = stepInstance.get_Parameter(BuiltInParameter.FAMILY_LEVEL_OFFSET_PARAM);
                if (null != param)
                {
                    param.Set(offset);
                }
            }

            return stepInstance;
        }

        /// <summary>
        /// Converts picked line and arc elements into LoopEdge items, each ET_Extensible and
        /// carrying its source element id. Picked elements of any other type are dropped.
        /// </summary>
        private List<LoopEdge> SelectRefrenceCurves()
        {
            List<LoopEdge> edgeLoop = new List<LoopEdge>();

            IList<Reference> refenreces = null;
            Selection selection = this.m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                // PickObjects throws when the user cancels; that is turned into an empty list
                // instead of an error.
                refenreces =
                    selection.PickObjects(ObjectType.Element, new CurveFilter(), "选择连续模型/详图线");
            }
            catch (Exception)
            {
                return edgeLoop;
            }

            if (refenreces.Count < 1)
            {
                return edgeLoop;
            }

            Document document = this.m_Revit.Application.ActiveUIDocument.Document;
            foreach (Reference refr in refenreces)
            {
                Element eleRefrence = document.GetElement(refr);

                DetailLine detailLine = eleRefrence as DetailLine;
                if (null != detailLine)
                {

                    Line line =
                        detailLine.GeometryCurve as Line;

                    // Straight lines get a bulge of 0, and their direction follows the line's own
                    // endpoint order.
                    LoopEdge edge = new LoopEdge(line.get_EndPoint(0), line.get_EndPoint(1), 0, eleRefrence.Id,
                        LoopEdge.EdgeType.ET_Extensible);
                    edgeLoop.Add(edge);
                    continue;
                }

                DetailArc detailArc = eleRefrence as DetailArc;
                if (null != detailArc)
                {
                    Arc arc = detailArc.GeometryCurve as Arc;

                    // An arc whose normal is +Z is flagged as reversed, so Geometry.GetBulge can
                    // give clockwise and counterclockwise arcs opposite signs.
                    bool reverse = arc.Normal.IsAlmostEqualTo(XYZ.BasisZ);
                    double bulge = Geometry.GetBulge(arc.get_EndPoint(0), arc.get_EndPoint(1), arc.Center, reverse);
                    LoopEdge edge = new LoopEdge(arc.get_EndPoint(0), arc.get_EndPoint(1), bulge, eleRefrence.Id, LoopEdge.EdgeType.ET_Extensible);
                    edgeLoop.Add(edge);
                    continue;
                }

                // Model lines and arcs go through the same conversion as detail lines and arcs, so
                // the two kinds can be mixed in one outline.
                ModelLine modelLine = eleRefrence as ModelLine;
                if (null != modelLine)
                {
                    Line line =
                        modelLine.GeometryCurve as Line;

                    LoopEdge edge = new LoopEdge(line.get_EndPoint(0), line.get_EndPoint(1), 0, eleRefrence.Id,
                        LoopEdge.EdgeType.ET_Extensible);
                    edgeLoop.Add(edge);
                    continue;
                }

                ModelArc modelArc = eleRefrence as ModelArc;
                if (null != modelArc)
                {
                    Arc arc = modelArc.GeometryCurve as Arc;

                    bool reverse = arc.Normal.IsAlmostEqualTo(XYZ.BasisZ);
                    double bulge = Geometry.GetBulge(arc.get_EndPoint(0), arc.get_EndPoint(1), arc.Center, reverse);
                    LoopEdge edge = new LoopEdge(arc.get_EndPoint(0), arc.get_EndPoint(1), bulge, eleRefrence.Id,
                        LoopEdge.EdgeType.ET_Extensible);
                    edgeLoop.Add(edge);
                }
            }

            return edgeLoop;
        }

        /// <summary>
        /// Turns edges whose source element the user picks to ET_Fixed; edges that are not picked
        /// keep whatever type they already had.
        /// </summary>
        private bool SelectFixedEdges(ref List<LoopEdge> edgeLoop)
        {
            IList<Reference> refenreces = null;
            Selection selection = this.m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                refenreces =
                    selection.PickObjects(ObjectType.Element, new CurveFilter(), "选择固定边");
            }
            catch (Exception)
            {
                // A cancelled pick returns false, which aborts the free-form attempt before any
                // family is built.
                return false;
            }

            if (refenreces.Count < 1)
            {
                // Picking nothing is accepted, leaving every edge as it came from
                // SelectRefrenceCurves.
                return true;
            }

            Document document = this.m_Revit.Application.ActiveUIDocument.Document;
            foreach (Reference refr in refenreces)
            {
                Element eleRefrence = document.GetElement(refr);
                int nId = eleRefrence.Id.IntegerValue;
                // Edges are matched by the integer value of their CurveId; a picked element that
                // is not part of the loop gives -1 and is ignored.
                int nIndex = edgeLoop.FindIndex(s => s.CurveId.IntegerValue == nId);
                if (nIndex != -1)
                {
                    edgeLoop[nIndex].TheEdgeType = LoopEdge.EdgeType.ET_Fixed;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks for one point and marks it with a cross of two detail lines; false means the pick
        /// was cancelled or failed.
        /// </summary>
        private bool SelelctPosision(ref XYZ pt, string statusPrompt)
        {
            Transaction trans = null;
            trans = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            trans.Start("selelct posision");

            try
            {
                pt = (this.m_Revit.Application.ActiveUIDocument.Selection.PickPoint(statusPrompt));
                // The cross arms run 200 mm in each axis from the pick. Both diagonals are drawn
                // at Z = 0 whatever the picked point's height.
                double sideLength = AssistFunc.mmToFeet(200);

                CurveArray perimeter = new CurveArray();
                Line line1 = Line.get_Bound(new XYZ(pt.X - sideLength, pt.Y + sideLength, 0),
                                            new XYZ(pt.X + sideLength, pt.Y - sideLength, 0));
                perimeter.Append(line1);

                Line line2 = Line.get_Bound(new XYZ(pt.X + sideLength, pt.Y + sideLength, 0),
                                            new XYZ(pt.X - sideLength, pt.Y - sideLength, 0));
                perimeter.Append(line2);

                Autodesk.Revit.DB.View lView = this.m_Revit.Application.ActiveUIDocument.ActiveView;
                // The marker curves are drawn in the active view, so that view has to accept
                // detail curves.
                DetailCurveArray detailLinecurves = this.m_Revit.Application.ActiveUIDocument.Document.Create.NewDetailCurveArray(lView, perimeter);
                foreach (DetailCurve dc in detailLinecurves)
                {
                    // Ids are recorded before the commit so DeleteTempElements can remove the
                    // markers later.
                    m_TempElementIdList.Add(dc.Id);
                }
                trans.Commit();
            }
            catch (Exception)
            {
                // Rolling back discards any marker curves already drawn in this call, and pt may
                // still hold the pick from the line above.
                trans.RollBack();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows two arrows from ptStart and returns the point the user picks; callers read the
        /// side or distance of that point, not a direction.
        /// </summary>
        private bool SelelctDirection(XYZ ptStart, XYZ direction, XYZ reverseDirection, ref XYZ pt, string statusPrompt)
        {
            Transaction trans = null;
            trans = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            trans.Start("selelct direction");

            List<ElementId> elementIds = new List<ElementId>();
            try
            {
                // Both arrows are drawn and later deleted inside the same transaction, so a
                // successful pick commits with no arrows left behind.
                elementIds.AddRange(this.DrawArrows(ptStart, direction));
                elementIds.AddRange(this.DrawArrows(ptStart, reverseDirection));
                pt = (this.m_Revit.Application.ActiveUIDocument.Selection.PickPoint(statusPrompt));
                foreach (ElementId id in elementIds)
                {
                    m_Revit.Application.ActiveUIDocument.Document.Delete(id);
                }

                trans.Commit();
            }
            catch (Exception)
            {
                // On cancel the rollback also takes the arrows away.
                trans.RollBack();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws one arrow as three detail lines in the active view and returns their ids so the
        /// caller can delete them.
        /// </summary>
        private List<ElementId> DrawArrows(XYZ ptStart, XYZ direction)
        {
            // The arrowhead arms are 400 mm long and the shaft ends 1200 mm, three arm lengths,
            // from ptStart along direction.
            double arrowLength = AssistFunc.mmToFeet(400.0);
            double baseLength = arrowLength * 3;
            // Rotating the reversed direction by +30° and -30° about Z gives the two head arms,
            // which point back from the tip.
            XYZ leftOffset = Geometry.RotateTo(-direction, 30 * Math.PI / 180, XYZ.BasisZ).Normalize() * arrowLength;
            XYZ rightOffset = Geometry.RotateTo(-direction, -30 * Math.PI / 180, XYZ.BasisZ).Normalize() * arrowLength;

            XYZ PTMiddle = ptStart + direction*baseLength;

            CurveArray arrows = new CurveArray();

            // The shaft starts at ptStart plus a third of direction, so the two opposite arrows
            // drawn from the same point leave a small gap between their bases.
            Line arrow1 = Line.get_Bound(ptStart + direction /3, PTMiddle);
            arrows.Append(arrow1);

            Line arrow2 = Line.get_Bound(PTMiddle, PTMiddle + rightOffset);
            arrows.Append(arrow2);

            Line arrow3 = Line.get_Bound(PTMiddle, PTMiddle + leftOffset);
            arrows.Append(arrow3);

            Autodesk.Revit.DB.View lView = this.m_Revit.Application.ActiveUIDocument.ActiveView;
            DetailCurveArray detailLinecurves = this.m_Revit.Application.ActiveUIDocument.Document.Create.NewDetailCurveArray(lView, arrows);

            List<ElementId> lstIds = new List<ElementId>();
            foreach (DetailCurve dc in detailLinecurves)
            {
                lstIds.Add(dc.Id);
            }
            
            // The model is updated before returning, and SelelctDirection's PickPoint call comes
            // right after.
            Common.UpdateModel(this.m_Revit.Application.ActiveUIDocument, false);

            return lstIds;
        }

    }
}
