/*
 * Wraps a Wall and, once in the constructor, derives its azimuth, width and height from its
 * location curve and level parameters. The adjacent-space and opening sets start empty, and
 * GetSurfaceTypeStr classifies the wall by the adjacent-space count.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Utils;
using WelviVio.Revit;

namespace WelviVio.HCLoad.Export
{
    public class HcWallData
    {
        private Wall m_wall;
        private HashSet<ElementId> m_setAdjacentSpaceId;
        private HashSet<Opening> m_setOpening;
        private double m_dAzimuth;//方位角
        private double m_dHeight;
        private double m_dWidth;

        public Wall Wall
        {
            get => m_wall;
        }

        public ElementId Id
        {
            get => m_wall.Id;
        }

        public string Name
        {
            get => m_wall.Name;
        }

        public HashSet<ElementId> AdjacentSpaceIds
        {
            get => m_setAdjacentSpaceId;
        }

        public HashSet<Opening> Openings
        {
            get => m_setOpening;
        }

        public double Azimuth
        {
            get => m_dAzimuth;
        }

        public double Height
        {
            get => m_dHeight;
        }

        public double Width
        {
            get => m_dWidth;
        }

        public HcWallData(Wall wall)
        {
            m_wall = wall;
            m_setAdjacentSpaceId = new HashSet<ElementId>();
            m_setOpening =new     HashSet<Opening>();
            GetWallInfo();
        }

        public string GetSurfaceTypeStr()
        {
            string sType = "ExteriorWall";
            // One or no adjacent space gives ExteriorWall; two or more give InteriorWall.
            if (m_setAdjacentSpaceId != null && m_setAdjacentSpaceId.Count > 1)
            {
                sType = "InteriorWall";
            }

            return sType;
        }

        public string GetConstructionIdRefStr()
        {
            return "";
        }

        private bool GetWallInfo()
        {
            // The cast throws InvalidCastException for a wall whose Location is not a
            // LocationCurve.
            LocationCurve lc = (LocationCurve) m_wall.Location;
            XYZ begin = lc.Curve.get_EndPoint(0);
            XYZ end = lc.Curve.get_EndPoint(1);
            UV northUv = new UV(1,0);
            UV HCUv= new UV(end.X - begin.X, end.Y-begin.Y);
            // northUv has angle 0, so the azimuth is the negated angle of the wall direction from
            // +X, wrapped into 0 to 2π below. A wall along +Y gives -π/2, then 3π/2; one along -Y
            // gives π/2.
            m_dAzimuth = System.Math.Atan2(northUv.V, northUv.U) - System.Math.Atan2(HCUv.V, HCUv.U);
            if (m_dAzimuth < 0) m_dAzimuth += 2 * System.Math.PI;
            // Width is the XY distance between the curve's two endpoints, ignoring Z: endpoints
            // (0,0) and (3,4) give 5 before LengthConverFromAPI.
            m_dWidth = (m_wall.Document.LengthConverFromAPI(HCUv.GetLength()));

            ElementId idBaseLevel = m_wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT).AsElementId();
            // Read as the top level. A wall with an unconnected top has none here, and its height
            // is its unconnected height.
            ElementId idTopLevel = m_wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId();
            // A missing element stays null. With top elevation 10, top offset 0, base elevation 0
            // and base offset 1, the height below is 10 + 0 - 0 - 1 = 9 before conversion.
            Level lvBase = (Level)m_wall.Document.GetElementById(idBaseLevel);
            Level lvTop = (Level)m_wall.Document.GetElementById(idTopLevel);
            // Stops after azimuth and width are set; the constructor ignores the result, so Height
            // stays 0.
            if (lvBase == null)
            {
                return false;
            }

            // With a top level, the height runs from the base level plus the base offset to the top
            // level plus the top offset.
            m_dHeight = (m_wall.Document.LengthConverFromAPI(lvTop == null
                ? m_wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble()
                : lvTop.Elevation + m_wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble()
                    - lvBase.Elevation - m_wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble()));
            return true;
        }
    }
}
