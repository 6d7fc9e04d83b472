/*
 * Moves the nearer end of each picked grid to a picked point by replacing the grid with a new one.
 * For a straight grid the moved end goes to the point's projection on the grid's line. For an arc
 * grid it goes to where the ray from the centre through the point meets the circle. The far end
 * stays put. Each new grid is extended to all levels, gets the old grid's type, and takes the old
 * name once the old grid is deleted. Any exception ends the loop without a message, and control
 * falls to the base HYExcute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using CydaRio.Assist;
using Autodesk.Revit.Attributes;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 轴网排列
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    class CmdGridsAlignment : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            Autodesk.Revit.ApplicationServices.Application app = cmdData.Application.Application;
            try
            {
                var refier = cmdData.Application.ActiveUIDocument.Selection;
                // Both picks throw when the user presses Escape. The empty catch below turns that
                // into a quiet stop before any grid is changed.
                IList<Reference> gridRefe = refier.PickObjects(ObjectType.Element, new GridFilter(), "请选择轴线");
                XYZ newLocation = cmdData.Application.ActiveUIDocument.Selection.PickPoint("请点取新的对齐位置点：");
                foreach (Reference refer in gridRefe)
                {
                    Autodesk.Revit.DB.Grid grid = (RevitVersionFuncs.GetElement(m_doc, refer.ElementId) as Autodesk.Revit.DB.Grid);
                    Parameter para = grid.get_Parameter(BuiltInParameter.DATUM_TEXT);
                    string girdName = para.AsString();
                    XYZ locationStart = grid.Curve.get_EndPoint(0);
                    XYZ locationEnd = grid.Curve.get_EndPoint(1);
                    if (grid.Curve is Line)
                    {
                        // The line is unbound and runs through the start in the grid's direction.
                        // The pick is projected onto this infinite line, so it may land beyond
                        // either current end and lengthen the grid.
                        Line dirctionLine = app.Create.NewLine(locationStart, locationEnd - locationStart, false);
                        double distanceStart = locationStart.DistanceTo(newLocation);
                        double distanceEnd = locationEnd.DistanceTo(newLocation);
                        XYZ startPoint;
                        XYZ endPoint;
                        // The end farther from the pick is kept and the nearer one moves; on a tie
                        // the end moves. Example: grid (0,0) to (10,0), pick (12,3): start is
                        // about 12.4 away and end about 3.6, so the new grid runs from (0,0) to
                        // (12,0).
                        if (distanceStart >= distanceEnd)
                        {
                            endPoint = dirctionLine.Project(newLocation).XYZPoint;
                            startPoint = locationStart;
                        }
                        else
                        {
                            startPoint = dirctionLine.Project(newLocation).XYZPoint;
                            endPoint = locationEnd;
                        }
                        Autodesk.Revit.DB.Grid newGrid = doc.Create.NewGrid(app.Create.NewLineBound(startPoint, endPoint));
                        newGrid.ExtendToAllLevels();
                        newGrid.GridType = grid.GridType;
                        // The old grid is deleted only after the new one exists. The name is
                        // written after the deletion, so the two grids never carry the same name
                        // at once.
                        doc.Delete(grid.Id);
                        Parameter newGridPara = newGrid.get_Parameter(BuiltInParameter.DATUM_TEXT);
                        newGridPara.Set(girdName);
                    }
                    else if (grid.Curve is Arc)
                    {
                        Autodesk.Revit.DB.Arc arc = grid.Curve as Autodesk.Revit.DB.Arc;
                        // The line from the centre through the pick, made unbound, is intersected
                        // with the full circle. The intersection nearer the pick is taken.
                        Line dirctionLine = app.Create.NewLineBound(arc.Center, newLocation);
                        // If the pick coincides with the centre, the bound line above cannot be
                        // built. The exception then stops all remaining grids.
                        dirctionLine.MakeUnbound();
                        Arc arcCurve = app.Create.NewArc(arc.Center, arc.Radius, 0, 2 * Math.PI, XYZ.BasisX, XYZ.BasisY);
                        IntersectionResultArray IntersectionPoints = new IntersectionResultArray();
                        dirctionLine.Intersect(arcCurve, out IntersectionPoints);
                        // Example: centre (0,0), radius 10, pick (0,15). The line is the Y axis
                        // and meets the circle at (0,10) and (0,-10); (0,10) is 5 away against 25,
                        // so it is kept.
                        XYZ intersectionPoint = IntersectionPoints.get_Item(0).XYZPoint;
                        if (IntersectionPoints.Size > 1 && IntersectionPoints.get_Item(1).XYZPoint.DistanceTo(newLocation) < intersectionPoint.DistanceTo(newLocation))
                            intersectionPoint = IntersectionPoints.get_Item(1).XYZPoint;
                        // The new arc passes through the midpoint of its own span, taken in the
                        // old arc's direction.
                        XYZ midPoint = ArcAssistFunc.GetArcMidPoint(arc);
                        double distanceStart = locationStart.DistanceTo(intersectionPoint);
                        double distanceEnd = locationEnd.DistanceTo(intersectionPoint);
                        XYZ startPoint;
                        XYZ endPoint;
                        XYZ midLocation;
                        if (distanceStart >= distanceEnd)
                        {
                            endPoint = intersectionPoint;
                            startPoint = locationStart;
                            midLocation = midPoint;
                        }
                        else
                        {
                            endPoint = locationEnd;
                            startPoint = intersectionPoint;
                            midLocation = midPoint;
                        }
                        midLocation = GetSpanMidPoint(arc, startPoint, endPoint);
                        // NewArc takes the two ends and one point on the arc, so the span midpoint
                        // alone decides which way round the circle the new grid runs.
                        Autodesk.Revit.DB.Grid newGrid = doc.Create.NewGrid(app.Create.NewArc(endPoint, startPoint, midLocation));
                        newGrid.ExtendToAllLevels();
                        newGrid.GridType = grid.GridType;
                        doc.Delete(grid.Id);
                        Parameter newGridPara = newGrid.get_Parameter(BuiltInParameter.DATUM_TEXT);
                        newGridPara.Set(girdName);
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return base.HYExcute(cmdData, ref message, elements);
        }

        /// <summary>
        /// Returns the point halfway along the circle when going from start to end in the positive
        /// sense of the arc's XDirection–YDirection frame. Both angles come from Atan2 in that
        /// frame. The sweep is raised by full turns until positive, so equal angles give a full
        /// turn and a midpoint opposite them. Example: start at 0, end at -π/2: the sweep -π/2
        /// becomes 3π/2, so the midpoint sits at 3π/4.
        /// </summary>
        private static XYZ GetSpanMidPoint(Arc arc, XYZ start, XYZ end)
        {
            XYZ c = arc.Center;
            double a0 = Math.Atan2(start.Subtract(c).DotProduct(arc.YDirection), start.Subtract(c).DotProduct(arc.XDirection));
            double a1 = Math.Atan2(end.Subtract(c).DotProduct(arc.YDirection), end.Subtract(c).DotProduct(arc.XDirection));
            double sweep = a1 - a0;
            while (sweep <= 0)
                sweep += 2 * Math.PI;
            double mid = a0 + sweep / 2;
            return c.Add(arc.XDirection.Multiply(arc.Radius * Math.Cos(mid))).Add(arc.YDirection.Multiply(arc.Radius * Math.Sin(mid)));
        }
    }
}
