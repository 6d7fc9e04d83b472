/*
 * Filters a list of Revit spaces by name and area using a bit mask of enabled checks, and also
 * holds surface ids per space and orders levels by elevation. GetSpaces turns FilterOptions into
 * one boolean per check and keeps a space only when every check passes. A disabled check passes,
 * so a mask of zero returns all non-null spaces. The name, name filter type and area range must be
 * set through the properties before GetSpaces runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WelviVio.HCLoad;
using WelviVio.HCLoad.XmlData;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Export
{
    public class HcSpaceDataFilter
    {
        // filters
        private int m_nFilterOptions;

        //name
        private StringFilterType m_eNameFilterType;
        private string m_sName;

        //area
        private RangeFilterType m_eAreaFilterType;
        private HcValueRange m_areaRange;

        /// <summary>
        /// filter options
        /// </summary>
        public int FilterOptions
        {
            get { return m_nFilterOptions; }
            set { m_nFilterOptions = value; }
        }
        public StringFilterType NameFilterType
        {
            get { return m_eNameFilterType; }
            set { m_eNameFilterType = value; }
        }
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }
        public RangeFilterType AreaFilterType
        {
            get { return m_eAreaFilterType; }
            set { m_eAreaFilterType = value; }
        }
        public HcValueRange AreaRange
        {
            get { return m_areaRange; }
            set { m_areaRange = value; }
        }

        public HcSpaceDataFilter() { }
        public List<Space> GetSpaces(List<Space> Spaces)
        {
            int FILTER_OPTION_BASE = 1;

            #region check options
            // Each EnumFilterChecker value is a bit position: a value of 2 gives a mask of 4.
            int ForName = FILTER_OPTION_BASE << Convert.ToInt32(EnumFilterChecker.eName);
            int ForArea = FILTER_OPTION_BASE << Convert.ToInt32(EnumFilterChecker.eArea);
            int ForNumber = FILTER_OPTION_BASE << Convert.ToInt32(EnumFilterChecker.eNumber);

            // A check is on only when its bit is set: with options 3 (binary 11) and masks 1 and
            // 2, the name bit and the area bit are both on.
            bool bCheckName = (ForName == (ForName & this.m_nFilterOptions));
            // bCheckSystem carries the eArea bit into CheckArea, and bCheckArea carries the
            // eNumber bit into CheckNumber.
            bool bCheckSystem = (ForArea == (ForArea & this.m_nFilterOptions));
            bool bCheckArea = (ForNumber == (ForNumber & this.m_nFilterOptions));
            #endregion

            List<Space> hsLoadSpaces = new List<Space>();
            int nCount = Spaces.Count;
            Space space;
            for (int i = 0; i < nCount; i++)
            {
                space = Spaces[i];
                // Null entries are skipped and never returned.
                if (space == null)
                { continue; }//if

                // && short-circuits, so later checks are not evaluated once an earlier one fails.
                if (CheckName(bCheckName, space)
                   && CheckArea(bCheckSystem, space)
                   && CheckNumber(bCheckArea, space))
                {
                    hsLoadSpaces.Add(space);
                }
            }//for

            return hsLoadSpaces;
        }//GetSpacesArray

        public bool CheckArea(bool bCheck, Space space)
        {
            if (!bCheck) { return true; }

            // The test is delegated to HcValueRange.InRange using Space.Area as Revit reports it.
            return this.m_areaRange.InRange(space.Area);
        }//IsSuitabArea
        public bool CheckNumber(bool bCheck, Space space)
        {
            // Returns true whatever bCheck is, so the number bit never excludes a space.
            return true;
        }
        public bool CheckName(bool bCheck, Space space)
        {
            // Both sides are upper-cased, so matching ignores case: filter "office" with eInclude
            // matches "Main Office".
            if (!bCheck) { return true; }

            string str = space.Name;
            str = str.ToUpper();

            string strFilter = this.m_sName;
            strFilter = strFilter.ToUpper();

            bool bRetValue = true;
            switch (this.m_eNameFilterType)
            {
                // An unlisted filter type leaves bRetValue true, so the name check passes.
                default:
                    break;
                case StringFilterType.eEqual:
                    bRetValue = str.Equals(strFilter);
                    break;
                case StringFilterType.eInclude:
                    bRetValue = str.Contains(strFilter);
                    break;
                case StringFilterType.eExclude:
                    bRetValue = !str.Contains(strFilter);
                    break;
            }
            return bRetValue;
        }
    }

    /// <summary>
    /// SurfaceIds stays null until the first AddSurfaceIdRef call, so readers must handle null.
    /// </summary>
    public class HcSpaceData
    {
        Space m_Space = null;
        List<String> m_surfaceIds = null;
        public Space Space { get { return m_Space; } }
        public List<string> SurfaceIds { get { return m_surfaceIds; } }
        public HcSpaceData(Space space) { m_Space = space; }
        /// <summary>
        /// Appends without checking for duplicates or null, and always returns true.
        /// </summary>
        public bool AddSurfaceIdRef(string sSurfaceId)
        {
            if (m_surfaceIds == null)
            {
                m_surfaceIds = new List<string>();
            }

            m_surfaceIds.Add(sSurfaceId);

            return true;
        }
    }
    
    /// <summary>
    /// Orders levels by ascending Elevation.
    /// </summary>
    class SortLevel : IComparer<Level>
    {
        int IComparer<Level>.Compare(Level L1, Level L2)
        {
            if (L1.Elevation < L2.Elevation)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }//Compare
    }//SortLevel
}
