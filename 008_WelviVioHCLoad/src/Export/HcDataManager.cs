/*
 * Scans a Revit document for levels, spaces and zones, groups the spaces and zones by level, and
 * writes a filtered set of them to an XML file. The constructor runs Initialize, which fills the
 * level list and the two per-level dictionaries, and then reads the active view's phase.
 * SetSpaceFilter must be called before Export. Export wraps the filtered spaces as HcSpaceData,
 * builds one HcSurfaceData for each planar face of each collected space's shell and resolves its
 * host. It then hands this manager to HcXmlRoot to fill the hcXML root before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using WelviVio.HCLoad.Properties;
using WelviVio.HCLoad.Utils;
using WelviVio.Revit;

namespace WelviVio.HCLoad.Export
{
    public class HcDataManager
    {
        //data's document instance
        private Document m_document;

        //The collection of exported elements
        private List<Level> m_levels;

        //List of Space associated each levels.
        private Dictionary<ElementId, List<Space>> m_spaceDictionary;
        //List of Zone associated each levels.
        private Dictionary<ElementId, List<Zone>> m_zoneDictionary;
        //Current default phase
        private Phase m_defaultPhase;

        //Custom Space filter 
        private HcSpaceDataFilter m_spaceDataFilter;

        /// <summary>
        /// Null until the first Export, which clears and refills it from the space filter;
        /// AddSpaceAdjacentSurface searches it.
        /// </summary>
        private List<HcSpaceData> m_hcSpaces;
        /// <summary>
        /// Replaced with a new list on each Export, holding one entry per planar face of each
        /// collected space's closed shell.
        /// </summary>
        private List<HcSurfaceData> m_hcSurfaces;

        /// <summary>
        /// Get elements of levels.
        /// </summary>
        public List<Level> Levels
        {
            get => m_levels;
        }

        /// <summary>
        /// Space Data of each levels
        /// </summary>
        public Dictionary<ElementId, List<Space>> SpaceDictionary
        {
            get => m_spaceDictionary;
        }

        /// <summary>
        /// Zone Data of each levels
        /// </summary>
        public Dictionary<ElementId, List<Zone>> ZoneDictionary
        {
            get => m_zoneDictionary;
        }

        /// <summary>
        /// To be Exported
        /// </summary>
        public List<HcSpaceData> HcSpaces
        {
            get => m_hcSpaces;
        }

        public List<HcSurfaceData> HcSurfaces
        {
            get => m_hcSurfaces;
        }

        /// <summary>
        /// 当前活动文档
        /// </summary>
        public Document Document
        {
            get { return m_document; }
        }

        /// <summary>
        /// container of the converted elements
        /// </summary>
        public HcDataManager(Document doc)
        {
            // m_document must be set before Initialize, which builds its collectors from it.
            m_document = doc;
            Initialize();
            // The phase comes from the active view's VIEW_PHASE parameter; the as-cast leaves
            // m_defaultPhase null when the element found is not a Phase.
            var _viewParameter =
                doc.ActiveView.get_Parameter(BuiltInParameter.VIEW_PHASE);
            ElementId pId = _viewParameter.AsElementId();
            HYDocument rvtDoc = new HYDocument(doc);
            m_defaultPhase = rvtDoc.GetElement(pId) as Phase;
        }

        /// <summary>
        /// Stores the filter that ApplySpaceFilter uses during Export, and always returns true.
        /// </summary>
        public bool SetSpaceFilter(HcSpaceDataFilter spaceFilter)
        {
            m_spaceDataFilter = spaceFilter;
            return true;
        }

        /// <summary>
        /// Initial the export, scan the level and space data in current document.
        /// </summary>
        private void Initialize()
        {
            m_levels = new List<Level>();
            m_spaceDictionary = new Dictionary<ElementId, List<Space>>();
            m_zoneDictionary = new  Dictionary<ElementId, List<Zone>>();

            //To collect the elements we need
            FilteredElementIterator itLevel = new FilteredElementCollector(m_document)
                .OfClass(typeof(Level)).GetElementIterator();
            FilteredElementIterator itSpace = new FilteredElementCollector(m_document).WherePasses(new
                    SpaceFilter())
                .GetElementIterator();
            FilteredElementIterator itZone = new FilteredElementCollector(m_document).OfClass(typeof(Zone))
                .GetElementIterator();

            //Initial the Level and space dictionary
            itLevel.Reset();
            // Every level gets an empty list in both dictionaries. Spaces and zones can then be
            // added by level id below, and GetSpaces and GetZones work for every collected level
            // even when it has none.
            while (itLevel.MoveNext())
            {
                if (itLevel.Current is Level level)
                {
                    m_levels.Add(level);
                    m_spaceDictionary.Add(level.Id, new List<Space>());
                    m_zoneDictionary.Add(level.Id, new List<Zone>());
                }
            }

            // The sorted order decides the order in which ApplySpaceFilter and ObtainAllSurfaces
            // walk the levels.
            m_levels.Sort(new SortLevel());

            //Collect Space and associate them
            itSpace.Reset();
            while (itSpace.MoveNext())
            {
                // A space is kept only when its area is not zero per IsZero, it has a ClosedShell,
                // and that shell yields at least one geometry object; the surface pass later reads
                // this shell.
                if (itSpace.Current is Space _space && 
                    !_space.Area.IsZero() &&
                    null != _space.ClosedShell &&
                    global::Assist.RevitVersionFuncs.GetGeometryObjectArray(_space.ClosedShell).Size>0)
                {
                    m_spaceDictionary[_space.Level.Id].Add(_space);
                }
            }

            //Collect Zone and associate them
            itZone.Reset();
            while (itZone.MoveNext())
            {
                // Zones without a level are skipped, since they have no key to be filed under.
                if (itZone.Current is Zone _zone && _zone.Level != null )
                {
                    m_zoneDictionary[_zone.Level.Id].Add(_zone);
                }
            }
        }

        /// <summary>
        /// Obtain space data with the specified level from entire export elements.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public List<Space> GetSpaces(Level level)
        {
            // This is a dictionary indexer, so a level not collected by Initialize throws
            // KeyNotFoundException rather than returning null.
            return m_spaceDictionary[level.Id];
        }

        public List<Zone> GetZones(Level level)
        {
            return m_zoneDictionary[level.Id];
        }
        /// <summary>
        /// Disposal with Revit data and storage the convert XML data in a local file.
        /// </summary>
        /// <returns></returns>
        public bool Export(string sFileName)
        {
            // These two run before the try block, so their exceptions reach the caller instead of
            // the dialog; ApplySpaceFilter needs the filter from SetSpaceFilter.
            ApplySpaceFilter();
            ObtainAllSurfaces();
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode node = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(node);
                XmlElement root = doc.CreateElement(@"hcXML");

                //Export hcXML root node
                HcXmlRoot xmlRoot = new HcXmlRoot(this);
                // HcXmlRoot receives this manager and fills root through the ref argument; root is
                // appended to the document only afterwards.
                xmlRoot.WriteElementData(ref root);

                doc.AppendChild(root);
                doc.Save(sFileName);
                return true;

            }
            catch (Exception ex)
            {
                // Any failure while building or saving the XML is shown in a dialog, and Export
                // returns false.
                TaskDialog.Show(Resources.MSGBOX_TITLE, ex.Message);
            }

            return false;

        }

        /// <summary>
        /// Walks every space collected by Initialize, level by level, not the filtered m_hcSpaces.
        /// A space whose shell is one solid with six planar faces adds six surfaces.
        /// </summary>
        private bool ObtainAllSurfaces()
        {
            m_hcSurfaces = new List<HcSurfaceData>();
            foreach (var level in m_levels)
            { 
                List<Space> listSpace = GetSpaces(level);
                if (listSpace == null || listSpace.Count == 0) continue;
                foreach (var space in listSpace)
                {
                    if (null == space || null == space.ClosedShell) continue;
                    GeometryObjectArray aryGeom = global::Assist.RevitVersionFuncs.GetGeometryObjectArray(space.ClosedShell);
                    //计算三维立体形状
                    foreach (var geom in aryGeom)
                    {
                        // Geometry that is not a Solid, and faces that are not PlanarFace, add
                        // nothing.
                        Solid solid = geom as Solid;
                        if (null == solid) continue;
                        FaceArray faces = solid.Faces;
                        foreach (var face in faces)
                        {
                            if (!(face is PlanarFace)) continue;
                            HcSurfaceData hcSurface = new HcSurfaceData((PlanarFace) face, space);
                            m_hcSurfaces.Add(hcSurface);
                        }
                    }
                }
            }

            ObtainSurfaceData();
            return true;
        }

        /// <summary>
        /// For each surface whose ObtainHost succeeds, the host is tested as Wall, then RoofBase,
        /// then Floor, and the first match picks the handler. Other hosts, and surfaces whose
        /// ObtainHost fails, are skipped, and the method always returns true.
        /// </summary>
        private bool ObtainSurfaceData()
        {

            foreach (var surface in m_hcSurfaces)
            {
                if (surface.ObtainHost())
                {
                    Wall _wall = surface.Host as Wall;
                    if (_wall != null)
                    {
                        GetWallType(_wall);
                    }
                    else
                    {
                        RoofBase _roof = surface.Host as RoofBase;
                        if (_roof != null)
                        {
                            GetRoofType(_roof);
                        }
                        else
                        {
                            Floor _floor = surface.Host as Floor;
                            if(_floor != null) GetFloorType(_floor);
                        }
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// 获取墙信息
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        private bool GetWallType(Wall wall)
        {
            WallType type = wall.WallType;
            string t = type.Kind.ToString() + ": " + type.Name;
            return false;
        }

        /// <summary>
        /// 获取顶棚信息
        /// </summary>
        /// <param name="roof"></param>
        /// <returns></returns>
        private bool GetRoofType(RoofBase roof)
        {
            RoofType type = roof.RoofType;
            return false;
        }

        /// <summary>
        /// 获取楼板信息
        /// </summary>
        /// <param name="floor"></param>
        /// <returns></returns>
        private bool GetFloorType(Floor floor)
        {
            return false;
        }

        private bool ObtainOpenings()
        {
            return false;
        }


        /// <summary>
        /// Clears and refills m_hcSpaces, walking levels in sorted order and wrapping each space
        /// the filter returns. The list follows level order, then the filter's order within each
        /// level.
        /// </summary>
        private bool ApplySpaceFilter()
        {
            if (m_hcSpaces == null)
                m_hcSpaces = new List<HcSpaceData>();
            else
                m_hcSpaces.Clear();
            foreach (var lvl in Levels)
            {
                var spaces = GetSpaces(lvl);
                var spacesFiltered = m_spaceDataFilter.GetSpaces(spaces);
                foreach (var spc in spacesFiltered)
                {
                    HcSpaceData hcSpace = new HcSpaceData(spc);
                    m_hcSpaces.Add(hcSpace);
                }
            }

            return true;
        }

        private bool SetSurfaceAdjacent(ref HcSurfaceData f1, ref HcSurfaceData f2)
        {
            return true;
        }

        /// <summary>
        /// Adds the surface id to the first HcSpaceData whose space id matches; with no match
        /// nothing changes, and it returns true either way. m_hcSpaces must first be built by
        /// ApplySpaceFilter.
        /// </summary>
        private bool AddSpaceAdjacentSurface(ElementId spaceId, string sSurfaceId)
        {
            foreach (var space in m_hcSpaces)
            {
                if (space.Space.Id == spaceId)
                {
                    space.AddSurfaceIdRef(sSurfaceId);
                    break;
                }
            }

            return true;
        }
    }
}
