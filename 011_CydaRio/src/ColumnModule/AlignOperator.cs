/*
 * Moves columns so that they line up with a wall side picked by the user. A picked wall face is
 * first turned into a flat side line at Z = 0, either a straight line or an arc. For a straight
 * wall, the user box-selects columns and picks one column edge. Every selected column with the
 * same family, type and rotation as the picked column is then shifted horizontally by the offset
 * that brings that edge onto the wall side. For a curved wall, the user repeatedly picks points on
 * columns, and each column is moved so that its picked point lands on the arc. The picking helpers
 * all read the active UI document through the stored ExternalCommandData, and Operate calls them
 * in a fixed order.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections;
using Autodesk.Revit.Creation;
using Assist;
using CydaRio.AxisModule;
using CydaRio.Assist;
using System.Linq;

namespace CydaRio.ColumnModule
{
    public class AlignOperator
    {
        /// <summary>
        /// Command data used to reach the active UI document, its selection and the application's
        /// creation factory.
        /// </summary>
        ExternalCommandData m_Revit;

        public AlignOperator(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Returns Cancelled when the wall pick or the column box selection is abandoned. It
        /// returns Failed when the wall side, column edge or column position can't be resolved.
        /// Otherwise it returns Succeeded after moving the columns.
        /// </summary>
        public Result Operate(ref string message)
        {
            Curve wallSideLine = null;
            Result result = SelectWallSideline(ref wallSideLine, ref message);
            if (result != Result.Succeeded)
            {
                return result;
            }
            Autodesk.Revit.DB.Line wallLine = null;
            Autodesk.Revit.DB.Arc wallArc = null;
            if (wallSideLine.GetType() == typeof(Autodesk.Revit.DB.Line))
            {
                wallLine = wallSideLine as Autodesk.Revit.DB.Line;

                // The box selection keeps only architectural and structural column instances. An
                // empty result, including one caused by a cancelled selection, ends the command.
                List<FamilyInstance> moveColumns = SelectMoveColumns();
                if (moveColumns.Count < 1) return Autodesk.Revit.UI.Result.Cancelled;
                Element selElement = null;
                // selElement receives the picked column. If that pick is cancelled, the returned
                // curve is null and the null check below reports a failure.
                Curve columnLine = SelectColumnProfileLine(ref selElement);
                Autodesk.Revit.DB.Line columnProfileLine = columnLine as Autodesk.Revit.DB.Line;
                if (columnProfileLine == null)
                {
                    message = "无法得到柱子边线！";
                    return Result.Failed;
                }
                // The move logic assumes the picked edge runs parallel to the wall, so that one
                // perpendicular offset can bring the whole edge onto the wall side.
                if (!Geometry.IsParallel(columnProfileLine.Direction, wallLine.Direction))
                {
                    message = "所选柱子边与墙边不平行，无法进行对齐墙边操作！";
                    return Result.Failed;
                }
                XYZ columnPoint = columnLine.get_EndPoint(0);
                if (columnPoint == null) return Result.Failed;
                // operatVec, computed below from this foot point, is the perpendicular shift that
                // places the edge's start point, and with it the whole parallel edge, on the wall
                // side line.
                XYZ footPoint = Geometry.CalculateFootPoint(wallLine, columnPoint);
                XYZ basePoint = null;
                double baseRotation = 0;
                string baseComponentName = "";
                // The reference position comes from the picked column, whether or not it is
                // inside the rectangle selection.
                foreach (FamilyInstance fi in moveColumns)
                {
                    if (fi.Id.IntegerValue == selElement.Id.IntegerValue)
                    {
                        LocationPoint oriPoint = fi.Location as LocationPoint;
                        basePoint = oriPoint.Point;
                        baseRotation = oriPoint.Rotation;
                        baseComponentName = fi.Symbol.Family.Name + fi.Symbol.Name;
                    }
                }
                // The picked column was not among the box-selected ones, so its own location
                // supplies the reference point, rotation and family-plus-type name.
                if (basePoint == null)
                {
                    FamilyInstance selFi = selElement as FamilyInstance;
                    LocationPoint selPoint = selFi != null ? selFi.Location as LocationPoint : null;
                    if (selPoint == null)
                    {
                        message = "无法得到柱子位置！";
                        return Result.Failed;
                    }
                    basePoint = selPoint.Point;
                    baseRotation = selPoint.Rotation;
                    baseComponentName = selFi.Symbol.Family.Name + selFi.Symbol.Name;
                }
                XYZ operatVec = footPoint - columnPoint;
                // This line runs through the reference column's location parallel to the wall.
                // Projecting each column onto it gives the shift that puts that column level with
                // the reference column across the wall direction.
                Curve wallNewSideLine = Autodesk.Revit.DB.Line.get_Bound(basePoint, basePoint + wallLine.Direction);
                foreach (FamilyInstance fi in moveColumns)
                {
                    string compareName = fi.Symbol.Family.Name + fi.Symbol.Name;
                    // Only columns whose family name plus type name and rotation match the
                    // reference are moved. This is because operatVec was measured on the reference
                    // column's edge and fits only columns of the same shape and orientation.
                    if (compareName.CompareTo(baseComponentName) == 0)
                    {
                        LocationPoint oriLocationPoint = fi.Location as LocationPoint;
                        double rotation = oriLocationPoint.Rotation;
                        if (Geometry.IsEqual(rotation, baseRotation))
                        {
                            XYZ orignalPoint = oriLocationPoint.Point;
                            XYZ columnFootP = Geometry.CalculateFootPoint(wallNewSideLine, orignalPoint);
                            // Example: the wall side lies on y = 5 along X, the reference column
                            // is at (0,0), and its edge start is (0,0.5), so operatVec is (0,4.5).
                            // A matching column at (10,1) projects to (10,0), giving (0,-1) +
                            // (0,4.5) = (0,3.5). It moves to (10,4.5), and its edge lands on y =
                            // 5.
                            XYZ xyz22 = columnFootP - orignalPoint + operatVec;
                            // Z is dropped so that columns move only in plan and keep their levels
                            // and offsets.
                            XYZ xyz33 = new XYZ(xyz22.X, xyz22.Y, 0);
                            ElementTransformUtils.MoveElement(m_Revit.Application.ActiveUIDocument.Document, fi.Id, xyz33);
                        }
                    }
                }
            }
            else if (wallSideLine.GetType() == typeof(Autodesk.Revit.DB.Arc))
            {
                wallArc = wallSideLine as Autodesk.Revit.DB.Arc;

                XYZ reference = null;
                FamilyInstance instance = null;

                // The loop continues until a point pick is cancelled. Picks that don't land on a
                // column return true with a null instance and are skipped.
                while (SelectOneColumn(ref instance, ref reference))
                {
                    if (instance != null)
                    {
                        // Each column moves by the horizontal vector from its picked point to the
                        // nearest point on the wall arc, as computed by
                        // Geometry.CalculateFootPoint.
                        XYZ footP = Geometry.CalculateFootPoint(wallArc, reference);
                        XYZ xyz22 = footP - reference;
                        XYZ xyz33 = new XYZ(xyz22.X, xyz22.Y, 0);
                        ElementTransformUtils.MoveElement(m_Revit.Application.ActiveUIDocument.Document, instance.Id, xyz33);
                    }
                }
            }
            return Autodesk.Revit.UI.Result.Succeeded; 
        }

        //选择墙体边线
        private Autodesk.Revit.UI.Result SelectWallSideline(ref Curve wallSideLine, ref string message)
        {
            // On success, wallSideLine holds the wall's face side, built from the wall's location
            // curve and flattened to Z = 0. Cancelling the face pick returns Cancelled. Other
            // picks that don't resolve to a face on a Wall return Failed.
            Reference refWallFace = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                refWallFace = sel.PickObject(ObjectType.Face, "请选择要对齐的墙边");
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Cancelled; 
            }
            if (refWallFace == null)
            {
                message = "无法得到墙体边线！";
                return Autodesk.Revit.UI.Result.Failed;
            }
            Element wallElement = m_Revit.Application.ActiveUIDocument.Document.GetElement(refWallFace);
            Face wallFace = wallElement.GetGeometryObjectFromReference(refWallFace) as Face;
            Wall wall = wallElement as Wall;
            if (wallFace == null || wall == null)
            {
                message = "无法得到墙体边线！";
                return Autodesk.Revit.UI.Result.Failed;
            }
            LocationCurve lc = wall.Location as LocationCurve;
            Curve curve = lc.Curve;
           
            // For a straight wall, the location line is shifted sideways by the perpendicular
            // vector from that line to the picked planar face's origin. The result is a line along
            // the chosen face at Z = 0.
            if (curve.GetType() == typeof(Autodesk.Revit.DB.Line))
            {
                Autodesk.Revit.DB.Line wallOriLine = curve as Autodesk.Revit.DB.Line;
                PlanarFace tempFace = wallFace as PlanarFace;
                XYZ point = tempFace.Origin;
                XYZ p1 = new XYZ(point.X, point.Y, 0);
                XYZ q = new XYZ(wallOriLine.get_EndPoint(0).X, wallOriLine.get_EndPoint(0).Y, 0);
                XYZ s = new XYZ(wallOriLine.get_EndPoint(1).X, wallOriLine.get_EndPoint(1).Y, 0);
                Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.get_Bound(q, s);
                // Both the face origin and the location line are flattened first, so the offset
                // vector is purely horizontal.
                XYZ footPoint = Geometry.CalculateFootPoint(line, p1);
                XYZ operatVec = p1 - footPoint;
                XYZ xyz11 = q + operatVec;
                XYZ xyz22 = s + operatVec;

                wallSideLine = Autodesk.Revit.DB.Line.get_Bound(xyz11, xyz22);
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            else if (curve.GetType() == typeof(Autodesk.Revit.DB.Arc))
            {
                Autodesk.Revit.DB.Arc wallOriLine = curve as Autodesk.Revit.DB.Arc;
                CylindricalFace tempFace = wallFace as CylindricalFace;
                if (tempFace == null)
                {
                    message = "无法得到墙体边线！";
                    return Autodesk.Revit.UI.Result.Failed;
                }
                // The cylindrical face's radius vector length sets the arc radius, so the rebuilt
                // arc follows the picked face rather than the wall's location line.
                double radius = tempFace.get_Radius(0).GetLength();

                XYZ xLocationPoint = null;
                XYZ yLocationPoint = null;
                // When the arc's normal points down, its endpoints run clockwise in plan. Swapping
                // them makes xLocationPoint the counterclockwise start.
                if (wallOriLine.Normal.Z < 0)
                {
                    xLocationPoint = curve.get_EndPoint(1);
                    yLocationPoint = curve.get_EndPoint(0);
                }
                else
                {
                    xLocationPoint = curve.get_EndPoint(0);
                    yLocationPoint = curve.get_EndPoint(1);
                }
              
                XYZ center = wallOriLine.Center;

                XYZ xPoint = xLocationPoint - center;
                xPoint = xPoint.Normalize() * radius;
                XYZ yPoint = yLocationPoint - center;
                yPoint = yPoint.Normalize() * radius;

                XYZ yy = new XYZ(center.X, center.Y, 0);
                // AngleOnPlaneTo measures counterclockwise from the X axis around Z and returns
                // values in [0, 2π).
                double startAngle = Autodesk.Revit.DB.XYZ.BasisX.AngleOnPlaneTo(xLocationPoint - center, XYZ.BasisZ);
                double endAngle = XYZ.BasisX.AngleOnPlaneTo(yLocationPoint - center, XYZ.BasisZ);
                // Keeps the end angle above the start angle when the arc crosses the X axis. For
                // example, a start at 350° (6.109 rad) and an end at 10° (0.175 rad) become -0.175
                // to 0.175, a 20° arc rather than a 340° one.
                if (endAngle < startAngle)
                {
                    startAngle -= 2 * Math.PI;
                }
                wallSideLine = m_Revit.Application.Application.Create.NewArc(yy, radius, startAngle, endAngle, Autodesk.Revit.DB.XYZ.BasisX, Autodesk.Revit.DB.XYZ.BasisY);
                return Autodesk.Revit.UI.Result.Succeeded; 
            }
            else
            {
                return Autodesk.Revit.UI.Result.Failed; 
            }
        }

        //选择柱子的轮廓线
        private Curve SelectColumnProfileLine(ref Element selElement)
        {
            // Lets the user pick an element accepted by ColumnFilter. It returns the column's
            // horizontal straight edge nearest the picked point, projected onto the current view
            // level's elevation. It returns null if the pick is cancelled or no edge is found.
            Reference refColumn = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                refColumn = sel.PickObject(ObjectType.Element, new ColumnFilter(), "请选择要对齐的柱子边");
            }
            catch (Exception)
            {
                return null; 
            }
            Autodesk.Revit.DB.Document doc = m_Revit.Application.ActiveUIDocument.Document;
            selElement = doc.GetElement(refColumn);
            double levelZ = AssistFunc.GetCurrentViewLevel(doc).Elevation;
            // The picked point is moved to the view level's elevation, so edge distances are
            // measured at that height.
            XYZ checkPt = new XYZ(refColumn.GlobalPoint.X, refColumn.GlobalPoint.Y, levelZ);
            FamilyInstance selCol = doc.GetElement(refColumn) as FamilyInstance;
            List<Autodesk.Revit.DB.Line> lineList = new List<Autodesk.Revit.DB.Line>();
            Autodesk.Revit.Creation.Application appCreator = this.m_Revit.Application.Application.Create;
            ReferenceArray arRef = new ReferenceArray();
            Autodesk.Revit.DB.Options opt = appCreator.NewGeometryOptions();
            // The geometry is read with references and for the active view, so the edges come from
            // what that view shows.
            opt.ComputeReferences = true; //计算references
            opt.View = m_Revit.Application.ActiveUIDocument.ActiveView;
            GeometryElement tempGeoEle = selCol.get_Geometry(opt);
            GeometryObjectArray geoArr = RevitVersionFuncs.GetGeometryObjectArray(tempGeoEle);
            for (int i = 0; i < geoArr.Size; i++)
            {
                GeometryObject geoObj = geoArr[i];
                // Column family geometry usually arrives wrapped in a GeometryInstance. Its
                // instance geometry is already transformed into model coordinates.
                if (geoObj is GeometryInstance)
                {
                    GeometryInstance geoIns = geoObj as GeometryInstance;
                    foreach (Object tempO in RevitVersionFuncs.GetGeometryObjectArray(geoIns.GetInstanceGeometry()))
                    {
                        Solid tempSolid = tempO as Solid;
                        GetLineEdgesInSolid(tempSolid, ref lineList);
                    }
                }
                else if (geoObj is Solid)
                {
                    Solid tempSolid = geoObj as Solid;
                    GetLineEdgesInSolid(tempSolid, ref lineList);
                }
            }
            Autodesk.Revit.DB.Line selLine = null;
            Autodesk.Revit.DB.Line line = null;
            // The starting limit of 100000 means only edges closer than that can be chosen. If
            // none qualify, null is returned.
            double pDistance = 100000;
            for (int i = 0; i < lineList.Count; i++)
            {
                double dd = lineList.ElementAt(i).Distance(checkPt);
                if (dd < pDistance)
                {
                    pDistance = dd;
                    selLine = lineList.ElementAt(i);
                    XYZ temp1 = selLine.get_EndPoint(0);
                    XYZ temp2 = selLine.get_EndPoint(1);
                    // The chosen edge is rebuilt at the level elevation, so later projections onto
                    // the wall side work in plan.
                    line = Autodesk.Revit.DB.Line.get_Bound(new XYZ(temp1.X, temp1.Y, levelZ), new XYZ(temp2.X, temp2.Y, levelZ));
                }
            }
            return line;
        }

        /// <summary>
        /// Adds the solid's straight, horizontal edges to arEdges. A null solid, which occurs when
        /// a geometry object isn't a Solid, adds nothing.
        /// </summary>
        private void GetLineEdgesInSolid(Solid solid, ref List<Autodesk.Revit.DB.Line> arEdges)
        {
            if (solid != null)
            {
                EdgeArray edgeArray = solid.Edges;
                for (int ii = 0; ii < edgeArray.Size; ii++)
                {
                    Edge edge = edgeArray[ii];
                    IList<XYZ> edgePts = edge.Tessellate();
                    // A tessellation with exactly two points marks a straight edge. The Z check
                    // that follows keeps only edges whose ends have exactly equal heights.
                    if (edgePts.Count == 2)
                    {
                        Autodesk.Revit.DB.Line line = edge.AsCurve() as Autodesk.Revit.DB.Line;
                        if (line != null && line.get_EndPoint(0).Z.Equals(line.get_EndPoint(1).Z))
                            arEdges.Add(line);
                    }
                }
            }
        }

        private List<FamilyInstance> SelectMoveColumns()
        {
            List<FamilyInstance> fiList = new List<FamilyInstance>();
            IList<Element> selElements = null;

            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                selElements = sel.PickElementsByRectangle("框选需要对齐的柱子：");
            }
            catch (Exception)
            {
                return fiList;
            }
            foreach (Element ele in selElements)
            {
                FamilyInstance fi = ele as FamilyInstance;
                if (fi != null)
                {
                    Category cat = fi.Category;
                    // Both architectural and structural column categories are accepted. A family
                    // instance with no category would fail here.
                    if ((int)BuiltInCategory.OST_Columns == cat.Id.IntegerValue || (int)BuiltInCategory.OST_StructuralColumns == cat.Id.IntegerValue)
                        fiList.Add(fi);
                }
            }
            return fiList;
        }

        //点取柱上需要对齐的点
        protected bool SelectOneColumn(ref FamilyInstance refInstance, ref XYZ refPoint)
        {
            // Returns false only when the pick is cancelled, which ends the caller's loop. Any
            // other pick returns true, with refInstance set to null unless the element is a
            // column.
            Reference pickRef = null;
            Selection sel = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                pickRef = sel.PickObject(ObjectType.PointOnElement, "点取柱上需要对齐到墙的点：");
            }
            catch (Exception)
            {
                refInstance = null;
                return false; 
            }
            Element tempE = m_Revit.Application.ActiveUIDocument.Document.GetElement(pickRef);
            FamilyInstance selCol = tempE as FamilyInstance;
            Category cat = selCol != null ? selCol.Category : null;
            if (cat == null || ((int)BuiltInCategory.OST_Columns != cat.Id.IntegerValue && (int)BuiltInCategory.OST_StructuralColumns != cat.Id.IntegerValue))
            {
                refInstance = null;
                return true;
            }
            else
            {
                refInstance = selCol;
                // refPoint is updated only for column picks, so a skipped pick leaves the previous
                // point in place.
                refPoint = pickRef.GlobalPoint;
                return true;
            }
        }
    }
}
