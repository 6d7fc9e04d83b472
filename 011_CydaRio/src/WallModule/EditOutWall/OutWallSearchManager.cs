using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.WallModule.SearchExternalLoop;
using CydaRio.WallModule.Utils;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// 外墙搜索: the walls' center lines on the outer boundary of the plan are the outer walls. Each
    /// gets its two boundary lines (positive: to the left of its center line) and the side that
    /// faces the inside of the boundary is marked found.
    /// </summary>
    public class OutWallSearchManager
    {
        private ExternalCommandData m_Revit;

        public OutWallSearchManager(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        public void Search(ref List<WallData> outWallDataList)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            List<Wall> walls = new List<Wall>();
            List<Curve> centerCurves = new List<Curve>();
            foreach (Element element in new FilteredElementCollector(doc).OfClass(typeof(Wall)).ToElements())
            {
                Wall wall = element as Wall;
                LocationCurve location = wall?.Location as LocationCurve;
                if (location != null)
                {
                    walls.Add(wall);
                    centerCurves.Add(location.Curve);
                }
            }

            List<bool> forward = new List<bool>();
            List<int> outerEdges = new LoopSearcher(m_Revit).GetOuterEdges(centerCurves, forward);
            for (int i = 0; i < outerEdges.Count; i++)
            {
                Wall wall = walls[outerEdges[i]];
                WallData wallData = CreateWallData(wall, centerCurves[outerEdges[i]]);
                // The boundary runs counter-clockwise, so the inside is on the left of its way.
                wallData.FindedPositive = forward[i];
                wallData.FindedNegative = !forward[i];
                outWallDataList.Add(wallData);
            }
        }

        private static WallData CreateWallData(Wall wall, Curve curve)
        {
            double halfWidth = wall.Width / 2;
            XYZ start = curve.get_EndPoint(0), end = curve.get_EndPoint(1);
            Arc arc = curve as Arc;
            if (arc == null)
            {
                XYZ direction = (end - start).Normalize();
                XYZ left = new XYZ(-direction.Y, direction.X, 0) * halfWidth;
                return new WallData(new EdgeInfo(start + left, end + left, 0.0), new EdgeInfo(start - left, end - left, 0.0),
                    new EdgeInfo(start, end, 0.0), wall.Id);
            }

            // Counter-clockwise about +Z the left side is toward the center.
            bool counterClockwise = arc.Normal.Z > 0;
            double angle = arc.get_EndParameter(1) - arc.get_EndParameter(0);
            double bulge = Math.Tan(angle / 4) * (counterClockwise ? 1 : -1);
            XYZ startIn = (arc.Center - start).Normalize() * (counterClockwise ? halfWidth : -halfWidth);
            XYZ endIn = (arc.Center - end).Normalize() * (counterClockwise ? halfWidth : -halfWidth);
            return new WallData(new EdgeInfo(start + startIn, end + endIn, bulge), new EdgeInfo(start - startIn, end - endIn, bulge),
                new EdgeInfo(start, end, bulge), wall.Id);
        }
    }
}
