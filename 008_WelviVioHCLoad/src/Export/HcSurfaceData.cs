using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.HCLoad.Export
{
    /// <summary>
    /// One plane face of a space's closed shell and the element it lies on: a wall for an upright
    /// face, a floor (below) or a roof or floor (above) for a level face.
    /// </summary>
    public class HcSurfaceData
    {
        /// <summary>How far, in feet, a face may lie from its host's side or level.</summary>
        private const double dTolerance = 0.01;

        private PlanarFace m_face;
        private Space m_space;
        private Element m_host;

        public HcSurfaceData(PlanarFace face, Space space)
        {
            m_face = face;
            m_space = space;
        }

        public PlanarFace Face { get { return m_face; } }
        public Space Space { get { return m_space; } }
        public Element Host { get { return m_host; } }

        /// <summary>Finds the host of the face among the document's walls, roofs and floors.</summary>
        public bool ObtainHost()
        {
            m_host = null;
            Document doc = m_space.Document;
            bool bUpright = Math.Abs(m_face.Normal.Z) < dTolerance;
            foreach (Element elem in new FilteredElementCollector(doc).WhereElementIsNotElementType())
            {
                if (bUpright ? IsOnWall(elem as Wall) : IsOnLevelHost(elem))
                {
                    m_host = elem;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The wall stands on the space's level, the face is parallel to the wall's line, within half
        /// the wall's width of it, and lies along the wall just past its first corner (along its
        /// lower edge, anticlockwise seen from above).
        /// </summary>
        private bool IsOnWall(Wall wall)
        {
            Line line = (wall?.Location as LocationCurve)?.Curve as Line;
            if (line == null || wall.LevelId != m_space.LevelId) return false;
            XYZ start = line.get_EndPoint(0), end = line.get_EndPoint(1);
            XYZ direction = new XYZ(end.X - start.X, end.Y - start.Y, 0).Normalize();
            if (Math.Abs(direction.DotProduct(m_face.Normal)) > dTolerance) return false;
            XYZ probe = m_face.Origin + XYZ.BasisZ.CrossProduct(m_face.Normal) * (10 * dTolerance);
            XYZ offset = new XYZ(probe.X - start.X, probe.Y - start.Y, 0);
            double dAlong = offset.DotProduct(direction);
            double dLength = new XYZ(end.X - start.X, end.Y - start.Y, 0).GetLength();
            double dAcross = Math.Abs(offset.DotProduct(m_face.Normal));
            return dAlong > 0 && dAlong < dLength && dAcross < dTolerance + wall.Width / 2;
        }

        /// <summary>A floor or roof on the level at the face's height.</summary>
        private bool IsOnLevelHost(Element elem)
        {
            if (!(elem is Floor) && !(elem is RoofBase)) return false;
            Level level = elem.Document.GetElement(elem.LevelId) as Level;
            return level != null && Math.Abs(level.Elevation - m_face.Origin.Z) < dTolerance;
        }
    }
}
