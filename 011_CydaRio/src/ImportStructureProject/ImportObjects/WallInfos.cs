/*
 * Data holders for imported structural objects: walls with their holes, floors with their outline
 * and holes, and section mappings for rectangular and circular profiles. Each Infos class stores
 * its id in the inherited m_OldElementId and exposes read-only properties, some derived on read
 * from the stored edges. Copy constructors assign the source's lists by reference, so a list
 * changed through one instance also changes for the other. The mapping classes treat an index of
 * -1 as not set.
 */
using System.Collections.Generic;

using Autodesk.Revit;
using Autodesk.Revit.DB;

namespace CydaRio.ImportStructureProject.ImportObjects
{
    public class WallInfos : ObjectInfos
    {
        /// <summary>
        /// Holds the wall's start, end and bulge. StartPoint, EndPoint, Bulge, IsArc and
        /// BottomElevation all read through it.
        /// </summary>
        private EdgeInfos m_EdgeInfos;
        private double m_Height;
        private double m_Thickness;
        /// <summary>
        /// The initializer runs first, but both constructors overwrite it, so Holes is whatever
        /// list the caller passed, null included.
        /// </summary>
        private List<WallHoleInfos> m_Holes = new List<WallHoleInfos>();

        public XYZ StartPoint
        {
            get
            {
                return m_EdgeInfos.StartPoint;
            }
        }

        public XYZ EndPoint
        {
            get
            {
                return m_EdgeInfos.EndPoint;
            }
        }

        public double Bulge
        {
            get
            {
                return m_EdgeInfos.Bulge;
            }
        }

        #region member properties

        public double Height
        {
            get { return m_Height; }
        }

        public double Thickness
        {
            get { return m_Thickness; }
        }

        public double BottomElevation
        {
            get
            {
                // Taken from the start point alone, so a wall whose end point is at a different Z
                // still reports the start's Z.
                return StartPoint.Z;
            }
        }

        public bool IsArc
        {
            get
            {
                return m_EdgeInfos.IsArc;
            }
        }

        public List<WallHoleInfos> Holes
        {
            get
            {
                return m_Holes;
            }
        }
        #endregion

        public WallInfos(WallInfos rhs)
        {
            m_OldElementId = rhs.m_OldElementId;
            m_EdgeInfos = rhs.m_EdgeInfos;
            m_Height = rhs.m_Height;
            m_Thickness = rhs.m_Thickness;
            // Assigns the same list object, so adding a hole through the copy also adds it to rhs.
            m_Holes = rhs.Holes;
        }

        public WallInfos(ElementId oldElementId, XYZ startPoint, XYZ endPoint, double bulge,  double height, double thickness, List<WallHoleInfos> holes)
        {
            m_OldElementId = oldElementId;
            // The three edge values are wrapped into one EdgeInfos here instead of being stored as
            // separate fields.
            m_EdgeInfos = new EdgeInfos(startPoint, endPoint, bulge);
            m_Height = height;
            m_Thickness = thickness;
            m_Holes = holes;
        }
    }

    public class FloorHoleInfos : ObjectInfos
    {
        /// <summary>
        /// Replaced by the list passed to either constructor; the empty initial list is never used.
        /// </summary>
        private List<EdgeInfos> m_LoopEdges = new List<EdgeInfos>();

        #region member properties
        public List<EdgeInfos> LoopEdges
        {
            get { return m_LoopEdges; }
        }
        #endregion

        public FloorHoleInfos(FloorHoleInfos rhs)
        {
            m_OldElementId = rhs.m_OldElementId;
            m_LoopEdges = rhs.m_LoopEdges;
        }

        public FloorHoleInfos(ElementId oldElementId, List<EdgeInfos> loopEdges)
        {
            m_OldElementId = oldElementId;
            m_LoopEdges = loopEdges;
        }
    }

    public class FloorInfos : ObjectInfos
    {
        /// <summary>
        /// Overwritten in both constructors, so LoopEdges is the caller's list, null included.
        /// </summary>
        private List<EdgeInfos> m_LoopEdges = new List<EdgeInfos>();
        private double m_Thickness;
        private List<FloorHoleInfos> m_Holes = new List<FloorHoleInfos>();

        #region member properties
        public List<EdgeInfos> LoopEdges
        {
            get { return m_LoopEdges; }
        }

        public double Thickness
        {
            get { return m_Thickness; }
        }

        public double TopElevation
        {
            get
            {
                // Adds Thickness to the first edge's start Z: Z 3.0 with thickness 0.2 gives 3.2.
                // An empty loop list throws ArgumentOutOfRangeException here.
                return m_LoopEdges[0].StartPoint.Z + Thickness;
            }
        }

        public List<FloorHoleInfos> Holes
        {
            get
            {
                return m_Holes;
            }
        }
        #endregion

        public FloorInfos(FloorInfos rhs)
        {
            m_OldElementId = rhs.m_OldElementId;
            // Both lists are shared with rhs, not duplicated.
            m_LoopEdges = rhs.m_LoopEdges;
            m_Holes = rhs.m_Holes;
            m_Thickness = rhs.m_Thickness;
        }

        public FloorInfos(ElementId oldElementId, List<EdgeInfos> loopEdges, List<FloorHoleInfos> holes, double thickness)
        {
            m_OldElementId = oldElementId;
            m_LoopEdges = loopEdges;
            m_Holes = holes;
            m_Thickness = thickness;
        }
    }

    /// <summary>
    /// Holds a family name, a list of size property names, and width and height indices. The
    /// indices have public setters, so they can change after construction.
    /// </summary>
    public class RectSectionMapping
    {
        private string m_FamilyName;
        private List<string> m_SizeProperties = new List<string>();
        /// <summary>
        /// -1 marks an index as not set, which is the value IsSet checks for.
        /// </summary>
        private int m_WidthNameIndex = -1;
        private int m_HeightNameIndex = -1;

        public string FamilyName
        {
            get { return m_FamilyName; }
        }

        public List<string> SizeProperties
        {
            get { return m_SizeProperties; }
        }

        public int WidthNameIndex
        {
            get { return m_WidthNameIndex; }
            set { m_WidthNameIndex = value; }
        }

        public int HeightNameIndex
        {
            get { return m_HeightNameIndex; }
            set { m_HeightNameIndex = value; }
        }

        public bool IsSet
        {
            // True only when both indices differ from -1: width 0 with height -1 gives false. The
            // indices are not checked against the length of SizeProperties.
            get { return m_HeightNameIndex != -1 && m_WidthNameIndex != -1; }
        }

        public RectSectionMapping(RectSectionMapping rhs)
        {
            m_FamilyName = rhs.m_FamilyName;
            // Shares rhs's list, so edits to SizeProperties show up in both mappings.
            m_SizeProperties = rhs.m_SizeProperties;
            m_WidthNameIndex = rhs.m_WidthNameIndex;
            m_HeightNameIndex = rhs.m_HeightNameIndex;
        }

        public RectSectionMapping(string familyName, List<string> sizeProperties, int widthNameIndex, int heightNameIndex)
        {
            m_FamilyName = familyName;
            m_SizeProperties = sizeProperties;
            m_WidthNameIndex = widthNameIndex;
            m_HeightNameIndex = heightNameIndex;
        }
    }

    /// <summary>
    /// The circular counterpart of RectSectionMapping, with one diameter index in place of the
    /// width and height pair.
    /// </summary>
    public class CircleSectionMapping
    {
        private string m_FamilyName;
        private List<string> m_SizeProperties = new List<string>();
        private int m_DiameterNameIndex = -1;

        public string FamilyName
        {
            get { return m_FamilyName; }
        }

        public List<string> SizeProperties
        {
            get { return m_SizeProperties; }
        }

        public int DiameterNameIndex
        {
            get { return m_DiameterNameIndex; }
            set { m_DiameterNameIndex = value; }
        }

        public bool IsSet
        {
            // Only the diameter index is checked, so any value other than -1, even one past the
            // end of SizeProperties, counts as set.
            get { return m_DiameterNameIndex != -1; }
        }

        public CircleSectionMapping(CircleSectionMapping rhs)
        {
            m_FamilyName = rhs.m_FamilyName;
            // Assigned by reference, like the rectangular mapping's copy.
            m_SizeProperties = rhs.m_SizeProperties;
            m_DiameterNameIndex = rhs.m_DiameterNameIndex;
        }

        public CircleSectionMapping(string familyName, List<string> sizeProperties, int diameterNameIndex)
        {
            m_FamilyName = familyName;
            m_SizeProperties = sizeProperties;
            m_DiameterNameIndex = diameterNameIndex;
        }
    }
}
