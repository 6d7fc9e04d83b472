/*
 * Moves one or more picked columns sideways so that a chosen column face lines up with a chosen
 * wall face in plan. The user picks the columns to move, then a column face and a wall face. For
 * each of those two picks, the element's horizontal straight edges are collected, and the edge
 * nearest the pick point is taken and rebuilt at the current view level's elevation. When the two
 * rebuilt edges are parallel, every picked column is moved by the vector from the column edge's
 * start to its closest point on the wall line. Cancelling a pick returns Cancelled; other
 * exceptions set message and return Failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.Assist;
using Assist;
using CydaRio.WallModule;

namespace CydaRio.ColumnModule
{
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdColAlignWall : global::Assist.HYCommandAuto
    {
        /// <summary>
        /// Returns Succeeded after the move, Cancelled when a pick is cancelled or no edge is
        /// found, and Failed when the edges are not parallel or an exception occurs.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            Result result = Result.Succeeded;
            ColumnFilter Colfilter = new ColumnFilter();
            List<Element> refCols = new List<Element>();
            try
            {
                //拾取柱子边
                IList<Reference> refElements = m_uiDoc.Selection.PickObjects(ObjectType.Element, Colfilter, "请选择要对齐墙边的柱子：");
                foreach (Reference refE in refElements)
                {
                    refCols.Add(m_doc.GetElement(refE));
                }
                // The reference column is picked with the same filter as the columns to move, so
                // it need not be one of them.
                Reference colRef = m_uiDoc.Selection.PickObject(ObjectType.Element, Colfilter, "请选择要对齐的柱子边");
                // The pick point's Z is replaced by the current view level's elevation before it
                // is compared with the column's edges.
                XYZ pickPoint = new XYZ(colRef.GlobalPoint.X, colRef.GlobalPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation);
                FamilyInstance refCol = m_doc.GetElement(colRef) as FamilyInstance;
                List<Line> edges = new List<Line>();

                //获取柱子边线
                Autodesk.Revit.Creation.Application app = m_uiApp.Application.Create;
                ReferenceArray refArray = new ReferenceArray();
                Options option = app.NewGeometryOptions();
                //获取reference
                option.ComputeReferences = true;
                option.View = m_doc.ActiveView;
                GeometryElement geoE = refCol.get_Geometry(option);
                GeometryObjectArray geObjectArray = RevitVersionFuncs.GetGeometryObjectArray(geoE);
                for (int index = 0; index < geObjectArray.Size; index++)
                {
                    GeometryObject geObject = geObjectArray[index];
                    // Geometry may come as geometry instances or as solids directly; instances are
                    // searched through their instance geometry, which is in model coordinates.
                    if (geObject is GeometryInstance)
                    {
                        GeometryInstance geometryInstance = geObject as GeometryInstance;
                        GeometryObjectArray geoObjectArrayInstance = RevitVersionFuncs.GetGeometryObjectArray(geometryInstance.GetInstanceGeometry());
                        foreach (Object obj in geoObjectArrayInstance)
                        {
                            // Objects that are not solids become null here and add no edges.
                            Solid solid = obj as Solid;
                            GetLineEdgesInSolid(solid, ref edges);
                        }
                    }
                    else if (geObject is Solid)
                    {
                        Solid solid = geObject as Solid;
                        GetLineEdgesInSolid(solid, ref edges);
                    }
                }
                Line cloestLine = null;
                // 100000 is the starting minimum, so only an edge closer than that can be chosen;
                // with no edges transLine stays null.
                double minDistance = 100000;
                Line transLine = null;
                for (int i = 0; i < edges.Count; i++)
                {
                    double dist = edges.ElementAt<Line>(i).Distance(pickPoint);
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        cloestLine = edges.ElementAt<Line>(i);
                        XYZ startPoint = cloestLine.get_EndPoint(0);
                        XYZ endPoint = cloestLine.get_EndPoint(1);
                        // Only the nearest edge so far is kept, rebuilt as a bound line at the
                        // view level's elevation so the parallel test and closest-point step work
                        // in plan.
                        transLine = m_app.Create.NewLine(new XYZ(startPoint.X, startPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation),
                            new XYZ(endPoint.X, endPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation), true);
                    }
                }
                // Null means the column gave no horizontal straight edge within the starting
                // distance.
                if (transLine == null)
                {
                    MessageBox.Show("无法得到柱子边线！");
                    return Result.Cancelled;
                }
                //拾取墙边
                WallFilter wallFilter = new WallFilter();
                Reference wallPickRef = m_uiDoc.Selection.PickObject(ObjectType.Element, wallFilter, "请选择要对齐的墙边：");
                XYZ wallPickPoint = new XYZ(wallPickRef.GlobalPoint.X, wallPickRef.GlobalPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation);
                Wall  wallTarget = m_doc.GetElement(wallPickRef) as Wall;
                List<Line> wallEdges = new List<Line>();
                //获取墙体边线
                GeometryElement wallGeoE = wallTarget.get_Geometry(option);
                GeometryObjectArray wallGeObjectArray = RevitVersionFuncs.GetGeometryObjectArray(wallGeoE);
                for (int index = 0; index < wallGeObjectArray.Size; index++)
                {
                    GeometryObject geObject = wallGeObjectArray[index];
                    if (geObject is GeometryInstance)
                    {
                        GeometryInstance geometryInstance = geObject as GeometryInstance;
                        GeometryObjectArray geoObjectArrayInstance = RevitVersionFuncs.GetGeometryObjectArray(geometryInstance.GetInstanceGeometry());
                        foreach (Object obj in geoObjectArrayInstance)
                        {
                            Solid solid = obj as Solid;
                            GetLineEdgesInSolid(solid, ref wallEdges);
                        }
                    }
                    else if (geObject is Solid)
                    {
                        Solid solid = geObject as Solid;
                        GetLineEdgesInSolid(solid, ref wallEdges);
                    }
                }
                // The minimum is reset and the same nearest-edge search is repeated with the
                // wall's pick point.
                minDistance = 100000;
                Line cloestLineWall = null;
                for (int i = 0; i < wallEdges.Count; i++)
                {
                    double dist = wallEdges.ElementAt<Line>(i).Distance(wallPickPoint);
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        cloestLine = wallEdges.ElementAt<Line>(i);
                        XYZ startPoint = cloestLine.get_EndPoint(0);
                        XYZ endPoint = cloestLine.get_EndPoint(1);
                        cloestLineWall = m_app.Create.NewLine(new XYZ(startPoint.X, startPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation),
                            new XYZ(endPoint.X, endPoint.Y, AssistFunc.GetCurrentViewLevel(m_doc).Elevation), true);
                    }
                }
                if (cloestLineWall == null)
                {
                    MessageBox.Show("无法得到墙体边线！");
                    return Result.Cancelled;
                }
                //判断关系成功移动柱子
                if (GeoUtil.IsParallel(LineAssistFunc.GetVector(transLine), LineAssistFunc.GetVector(cloestLineWall)))
                {
                    XYZ cpStart = transLine.get_EndPoint(0);
                    // The column edge's start is projected onto the wall line; e.g. a column edge
                    // from (0,0) to (0,2) and a wall line from (3,-5) to (3,5) give cpEnd (3,0)
                    // and a move of (3,0,0).
                    XYZ cpEnd = CurveAssistFunc.GetClosestPointTo(m_uiApp, cloestLineWall, cpStart, true);
                    // Both points lie at the view level's elevation, so the move vector has no
                    // vertical part.
                    XYZ moveV = cpEnd - cpStart;
                    // Every picked column gets the same vector, so their positions relative to
                    // each other are kept.
                    for (int i = 0; i < refCols.Count; i++)
                    {
                        ElementTransformUtils.MoveElement(m_doc, refCols.ElementAt<Element>(i).Id, moveV);
                    }
                }
                else
                {
                    MessageBox.Show("所选柱子边与墙边不平行，无法进行对齐墙边操作！");
                    return Result.Failed;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
            return result;
        }

        /// <summary>
        /// Appends to arEdges, which keeps growing across calls, each straight edge of the solid
        /// whose two end points have the same Z; a null solid adds nothing.
        /// </summary>
        private void GetLineEdgesInSolid(Solid solid, ref List<Line> arEdges)
        {
            if(solid != null)
            {
                EdgeArray edges = solid.Edges;
                for (int i = 0; i < edges.Size; i++)
                {
                    Edge edge = edges[i];
                    IList<XYZ> pointList = edge.Tessellate();
                    // A two-point tessellation marks a straight edge, and the cast to Line below
                    // confirms it.
                    if(pointList.Count == 2)
                    {
                        Line line = edge.AsCurve() as Line;
                        // Z values are compared exactly, so an edge counts as horizontal only when
                        // both ends have identical elevations.
                        if (line != null && Object.Equals(line.get_EndPoint(0).Z, line.get_EndPoint(1).Z))
                            arEdges.Add(line);
                    }
                }
            }
        }
    }
}
