/*
 * Parses an exported structural XML file into element records and appends them to lists owned by
 * the caller. The constructor stores the caller's eight lists, and ReadStructureInfo then walks
 * the TSZStructData root in a fixed order: beams, columns, walls and slabs, each required,
 * followed by an optional deletion section whose Rac_ID values go into the four id lists. Each
 * section reader skips its count element, builds one record per remaining child and adds it to the
 * shared list; wall holes and slab holes are first collected into per-element lists. Coordinates
 * and most lengths pass through Common.MMtoIntch before they are stored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using CydaRio.ImportStructureProject.ImportObjects;
using DBService;

namespace CydaRio.ImportStructureProject
{
    public class ReadStructureXMLFile
    {
        /// <summary>
        /// Receive the Rac_ID of each child listed under the optional deletion section, one list
        /// per element kind; an empty Rac_ID adds null.
        /// </summary>
        private List<ElementId> m_OldColumnsId;
        private List<ElementId> m_OldBeamsId;
        private List<ElementId> m_OldWallsId;
        private List<ElementId> m_OldFloorsId;
        /// <summary>
        /// Receive one record per element read from the four required sections, in document order.
        /// </summary>
        private List<BeamInfos> m_BeamStructureData;
        private List<ColumnInfos> m_ColumnStructureData;
        private List<WallInfos> m_WallStructureData;
        private List<FloorInfos> m_FloorStructureData;

        /// <summary>
        /// Keeps references to the caller's lists rather than copies, so every record added during
        /// ReadStructureInfo is visible to the caller afterwards; the lists must be non-null before
        /// reading starts.
        /// </summary>
        public ReadStructureXMLFile(ref List<ElementId> oldColumnsId,
                                    ref List<ElementId> oldBeamsId,
                                    ref List<ElementId> oldWallsId,
                                    ref List<ElementId> oldFloorsId,
                                    ref List<BeamInfos> beamStructureData,
                                    ref List<ColumnInfos> columnStructureData,
                                    ref List<WallInfos> wallStructureData,
                                    ref List<FloorInfos> floorStructureData)
        {
            m_OldColumnsId = oldColumnsId;
            m_OldBeamsId = oldBeamsId;
            m_OldWallsId = oldWallsId;
            m_OldFloorsId = oldFloorsId;

            m_BeamStructureData = beamStructureData;
            m_ColumnStructureData = columnStructureData;
            m_WallStructureData = wallStructureData;
            m_FloorStructureData = floorStructureData;
        }

        /// <summary>
        /// Returns false with errMessage set when the extension is not XML, the root is wrong or a
        /// required section is missing; other failures, such as a non-numeric coordinate, surface
        /// as exceptions. Records from sections read before the missing one stay appended to the
        /// caller's lists.
        /// </summary>
        public bool ReadStructureInfo(string structureInfoFilePath, ref string errMessage)
        {
            //解析结构生成的数据
            String suffixName = structureInfoFilePath.Substring(structureInfoFilePath.Length - 3);
            // Only the last three characters are checked, case-insensitively: "plan.xml" yields
            // "XML" and passes, while "plan.txt" returns false before the file is opened.
            suffixName = suffixName.ToUpper();
            if (suffixName.CompareTo("XML") != 0)
            {
                errMessage = "不是合法的结构输出文件！";
                return false;
            }

            XmlDocument doc = new XmlDocument();
            // Load errors such as a missing file or malformed XML propagate as exceptions from
            // XmlDocument.Load.
            doc.Load(structureInfoFilePath);

            // The document element must be named TSZStructData; otherwise the method fails with a
            // format message.
            XmlNode root = doc.SelectSingleNode("TSZStructData");
            if (root == null)
            {
                errMessage = "结构输出文件格式不符！";
                return false;
            }

            // Each required section is checked and read before the next is looked up, so the error
            // message names only the first missing section.
            XmlNode nodeBeam = root.SelectSingleNode("梁信息");
            if (nodeBeam == null)
            {
                errMessage = "结构输出文件缺少梁数据！";
                return false;
            }
            if (!ReadStructureBeamInfo(nodeBeam, ref errMessage))
                return false;

            XmlNode nodeColumn = root.SelectSingleNode("结构柱信息");
            if (nodeColumn == null)
            {
                errMessage = "结构输出文件缺少柱数据！";
                return false;
            }
            if (!ReadStructureColumnInfo(nodeColumn, ref errMessage))
                return false;

            XmlNode nodeWall = root.SelectSingleNode("剪力墙信息");
            if (nodeWall == null)
            {
                errMessage = "结构输出文件缺少墙数据！";
                return false;
            }
            if (!ReadStructureWallInfo(nodeWall, ref errMessage))
                return false;

            XmlNode nodeFloor = root.SelectSingleNode("板信息");
            if (nodeFloor == null)
            {
                errMessage = "结构输出文件缺少楼板数据！";
                return false;
            }
            if (!ReadStructureFloorInfo(nodeFloor, ref errMessage))
                return false;

            // The deletion section is optional; its absence still returns true.
            XmlNode nodeDeleteComponent = root.SelectSingleNode("删除构件");
            if (nodeDeleteComponent != null)
            {
                if (!ReadDeleteComponentInfo(nodeDeleteComponent, ref errMessage))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one BeamInfos per child of the beam section and appends it to
        /// m_BeamStructureData; it only returns true, with problems in a child surfacing as
        /// exceptions.
        /// </summary>
        private bool ReadStructureBeamInfo(XmlNode nodeBeam, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeBeam.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                // The count element is only skipped, never compared with the number of beams
                // actually read; every child must be an element, as a comment node would fail the
                // cast above.
                if (xe.LocalName.CompareTo("梁数量") != 0)
                {
                    // Rac_ID must exist in each child even when empty, since its InnerText is read
                    // unconditionally.
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    // An empty Rac_ID leaves id null; otherwise the text must parse as an Int32,
                    // e.g. "1234" becomes new ElementId(1234).
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    XmlNode nodeStartPoint = node.SelectSingleNode("起点");
                    XYZ startPoint = GetPointInfoByString(nodeStartPoint.InnerText);

                    XmlNode nodeEndPoint = node.SelectSingleNode("终点");
                    XYZ endPoint = GetPointInfoByString(nodeEndPoint.InnerText);

                    XmlNode nodeBulge = node.SelectSingleNode("凸度");
                    // The beam bulge goes through MMtoIntch like the lengths, unlike slab edge
                    // bulges, which are stored as read.
                    double bulge = Common.MMtoIntch(Convert.ToDouble(nodeBulge.InnerText));

                    //读取梁的形状信息
                    XmlNode nodeSectionStyle = node.SelectSingleNode("截面类型");
                    // The integer is cast straight to PoleSectionStyle; the cast itself accepts
                    // any Int32.
                    PoleSectionStyle sectionStyle = (PoleSectionStyle)Convert.ToInt32(nodeSectionStyle.InnerText);

                    XmlNode nodeSectionPara1 = node.SelectSingleNode("截面参数1");
                    // Parameter 1 becomes the beam width and parameter 2 its height, following the
                    // BeamInfos constructor order.
                    double para1 = Common.MMtoIntch(Convert.ToDouble(nodeSectionPara1.InnerText));

                    XmlNode nodeSectionPara2 = node.SelectSingleNode("截面参数2");
                    double para2 = Common.MMtoIntch(Convert.ToDouble(nodeSectionPara2.InnerText));

                    //创建梁的定位化信息
                    BeamInfos beam = new BeamInfos(id, startPoint, endPoint, bulge, sectionStyle, para1, para2);
                    //加入全局梁集合
                    m_BeamStructureData.Add(beam);
                }
            }

            return true;
        }

        /// <summary>
        /// Same pattern as the beam reader, producing ColumnInfos records for
        /// m_ColumnStructureData.
        /// </summary>
        private bool ReadStructureColumnInfo(XmlNode nodeColumn, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeColumn.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                if (xe.LocalName.CompareTo("结构柱数量") != 0)
                {
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    XmlNode nodeLocationPoint = node.SelectSingleNode("定位点");
                    XYZ locationPoint = GetPointInfoByString(nodeLocationPoint.InnerText);

                    XmlNode nodeAngle = node.SelectSingleNode("角度");
                    // The angle is stored as read, with no MMtoIntch conversion, unlike the height
                    // and section sizes.
                    double angle = Convert.ToDouble(nodeAngle.InnerText);

                    XmlNode nodeHeight = node.SelectSingleNode("柱高");
                    double height = Common.MMtoIntch(Convert.ToDouble(nodeHeight.InnerText));

                    XmlNode nodeSectionStyle = node.SelectSingleNode("截面类型");
                    PoleSectionStyle sectionStyle = (PoleSectionStyle)Convert.ToInt32(nodeSectionStyle.InnerText);

                    XmlNode nodeSectionPara1 = node.SelectSingleNode("截面参数1");
                    // Parameters 1 and 2 become the column's B and H in that order.
                    double para1 = Common.MMtoIntch(Convert.ToDouble(nodeSectionPara1.InnerText));

                    XmlNode nodeSectionPara2 = node.SelectSingleNode("截面参数2");
                    double para2 = Common.MMtoIntch(Convert.ToDouble(nodeSectionPara2.InnerText));

                    //创建柱的定位化信息
                    ColumnInfos column = new ColumnInfos(id, locationPoint, angle, height, sectionStyle, para1, para2);
                    //加入全局柱集合
                    m_ColumnStructureData.Add(column);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads each wall's axis, height, thickness and optional openings into a WallInfos and
        /// appends it to m_WallStructureData.
        /// </summary>
        private bool ReadStructureWallInfo(XmlNode nodeWall, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeWall.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                if (xe.LocalName.CompareTo("剪力墙数量") != 0)
                {
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    XmlNode nodeStartPoint = node.SelectSingleNode("起点");
                    XYZ startPoint = GetPointInfoByString(nodeStartPoint.InnerText);

                    XmlNode nodeEndPoint = node.SelectSingleNode("终点");
                    XYZ endPoint = GetPointInfoByString(nodeEndPoint.InnerText);

                    XmlNode nodeBulge = node.SelectSingleNode("凸度");
                    double bulge = Common.MMtoIntch(Convert.ToDouble(nodeBulge.InnerText));

                    XmlNode nodeWalLHeight = node.SelectSingleNode("墙高");
                    // Wall height and thickness are converted through MMtoIntch before being
                    // passed to WallInfos, as is the bulge above.
                    double wallHeight = Common.MMtoIntch(Convert.ToDouble(nodeWalLHeight.InnerText));

                    XmlNode nodeWalLWidth = node.SelectSingleNode("墙厚");
                    double wallWidth = Common.MMtoIntch(Convert.ToDouble(nodeWalLWidth.InnerText));

                    XmlNode nodeWallHoles = node.SelectSingleNode("墙洞");
                    List<WallHoleInfos> wallHoles = new List<WallHoleInfos>();
                    // Without a hole node the wall still gets an empty, non-null hole list.
                    if (nodeWallHoles != null)
                    {
                        //解析剪力墙上的门洞信息
                        ReadStructureWallHoleInfo(nodeWallHoles, ref wallHoles, ref errMessage);
                    }

                    //创建墙的定位化信息
                    WallInfos wall = new WallInfos(id, startPoint, endPoint, bulge, wallHeight, wallWidth, wallHoles);
                    //加入全局墙集合
                    m_WallStructureData.Add(wall);
                }
            }

            return true;
        }

        /// <summary>
        /// Appends one WallHoleInfos per non-count child to the list passed in; both corner points
        /// are converted by GetPointInfoByString.
        /// </summary>
        private bool ReadStructureWallHoleInfo(XmlNode nodeWallHole, ref List<WallHoleInfos> wallHoles, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeWallHole.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                if (xe.LocalName.CompareTo("墙洞数量") != 0)
                {
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    XmlNode nodePoint1 = node.SelectSingleNode("点1");
                    XYZ point1 = GetPointInfoByString(nodePoint1.InnerText);

                    XmlNode nodePoint2 = node.SelectSingleNode("点2");
                    XYZ point2 = GetPointInfoByString(nodePoint2.InnerText);

                    WallHoleInfos wallHole = new WallHoleInfos(id, point1, point2);
                    wallHoles.Add(wallHole);
                }
            }

            return true;
        }

        /// <summary>
        /// Each slab needs a thickness and an edge node; the edge node's children are read in
        /// order, skipping the edge-count element, and the optional hole node adds FloorHoleInfos
        /// records.
        /// </summary>
        private bool ReadStructureFloorInfo(XmlNode nodeFloor, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeFloor.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                if (xe.LocalName.CompareTo("板数量") != 0)
                {
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    XmlNode nodeFloorThickness = node.SelectSingleNode("板厚");
                    // Thickness is converted through MMtoIntch; no separate slab elevation is read
                    // here, as the edge points carry their own Z.
                    double floorThickness = Common.MMtoIntch(Convert.ToDouble(nodeFloorThickness.InnerText));

                    //读取edge信息
                    List<EdgeInfos> edges = new List<EdgeInfos>();
                    XmlNode nodeEdges = node.SelectSingleNode("板边");
                    // Enumerating an XmlNode walks its child nodes, so this loop sees the same
                    // children as ChildNodes would; the edge node must be present, since a null
                    // node cannot be enumerated.
                    foreach (XmlNode nodeEdge in nodeEdges)
                    {
                        XmlElement xe1 = (XmlElement)nodeEdge;
                        if (xe1.LocalName.CompareTo("板边数量") != 0)
                        {
                            XmlNode nodeStartPoint = nodeEdge.SelectSingleNode("起点");
                            XYZ startPoint = GetPointInfoByString(nodeStartPoint.InnerText);

                            XmlNode nodeEndPoint = nodeEdge.SelectSingleNode("终点");
                            XYZ endPoint = GetPointInfoByString(nodeEndPoint.InnerText);

                            //凸度不考虑单位
                            XmlNode nodeBulge = nodeEdge.SelectSingleNode("凸度");
                            // Unlike beam and wall bulges, this value bypasses MMtoIntch, so 0.5
                            // in the file stays 0.5.
                            double bulge = Convert.ToDouble(nodeBulge.InnerText);

                            EdgeInfos edgeInfos = new EdgeInfos(startPoint, endPoint, bulge);
                            edges.Add(edgeInfos);
                        }
                    }

                    //读取floorhole信息
                    XmlNode nodeFloorHoles = node.SelectSingleNode("板洞口");
                    List<FloorHoleInfos> floorHoles = new List<FloorHoleInfos>();
                    if (nodeFloorHoles != null)
                    {
                        ReadStructureFloorHoleInfo(nodeFloorHoles, ref floorHoles, ref errMessage);
                    }

                    // Edges keep their document order, which is the order FloorInfos receives them
                    // in.
                    FloorInfos floorInfo = new FloorInfos(id, edges, floorHoles, floorThickness);
                    m_FloorStructureData.Add(floorInfo);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds each slab opening from its own edge list in the same way as slab outlines,
        /// including the unconverted bulge, and appends it to the caller's list.
        /// </summary>
        private bool ReadStructureFloorHoleInfo(XmlNode nodeFloorHoles, ref List<FloorHoleInfos> floorHoles, ref string errMessage)
        {
            XmlNodeList childNodeList = nodeFloorHoles.ChildNodes;
            foreach (XmlNode node in childNodeList)
            {
                XmlElement xe = (XmlElement)node;
                if (xe.LocalName.CompareTo("板洞口数量") != 0)
                {
                    XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                    ElementId id = null;
                    if (nodeId.InnerText.CompareTo("") != 0)
                    {
                        int nId = Convert.ToInt32(nodeId.InnerText);
                        id = new ElementId(nId);
                    }

                    //读取floorhole边信息
                    List<EdgeInfos> edges = new List<EdgeInfos>();
                    XmlNode nodeEdges = node.SelectSingleNode("板洞口边");
                    foreach (XmlNode nodeEdge in nodeEdges)
                    {
                        XmlElement xe1 = (XmlElement)nodeEdge;
                        if (xe1.LocalName.CompareTo("板洞口边数量") != 0)
                        {
                            XmlNode nodeStartPoint = nodeEdge.SelectSingleNode("起点");
                            XYZ startPoint = GetPointInfoByString(nodeStartPoint.InnerText);

                            XmlNode nodeEndPoint = nodeEdge.SelectSingleNode("终点");
                            XYZ endPoint = GetPointInfoByString(nodeEndPoint.InnerText);

                            //凸度不考虑单位
                            XmlNode nodeBulge = nodeEdge.SelectSingleNode("凸度");
                            double bulge = Convert.ToDouble(nodeBulge.InnerText);

                            EdgeInfos edgeInfos = new EdgeInfos(startPoint, endPoint, bulge);
                            edges.Add(edgeInfos);
                        }
                    }

                    // An opening with an empty Rac_ID is still added, with a null id.
                    FloorHoleInfos floorHoole = new FloorHoleInfos(id, edges);
                    floorHoles.Add(floorHoole);
                }
            }

            return true;
        }

        /// <summary>
        /// Each of the four deletion sub-nodes is optional; every id found is appended to the
        /// matching old-id list, and an empty Rac_ID appends null rather than being skipped.
        /// </summary>
        private bool ReadDeleteComponentInfo(XmlNode nodeDeleteComponent, ref string errMessage)
        {
            XmlNode deleteBeamNode = nodeDeleteComponent.SelectSingleNode("梁");
            if (deleteBeamNode != null)
            {
                XmlNodeList childNodeList = deleteBeamNode.ChildNodes;
                foreach (XmlNode node in childNodeList)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.LocalName.CompareTo("梁数量") != 0)
                    {
                        XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                        ElementId id = null;
                        if (nodeId.InnerText.CompareTo("") != 0)
                        {
                            int nId = Convert.ToInt32(nodeId.InnerText);
                            id = new ElementId(nId);
                        }

                        // The null from an empty Rac_ID is kept, so m_OldBeamsId can contain null
                        // entries.
                        m_OldBeamsId.Add(id);
                    }
                }
            }

            XmlNode deleteColumnNode = nodeDeleteComponent.SelectSingleNode("结构柱");
            if (deleteColumnNode != null)
            {
                XmlNodeList childNodeList = deleteColumnNode.ChildNodes;
                foreach (XmlNode node in childNodeList)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.LocalName.CompareTo("结构柱数量") != 0)
                    {
                        XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                        ElementId id = null;
                        if (nodeId.InnerText.CompareTo("") != 0)
                        {
                            int nId = Convert.ToInt32(nodeId.InnerText);
                            id = new ElementId(nId);
                        }

                        m_OldColumnsId.Add(id);
                    }
                }
            }

            XmlNode deleteWallNode = nodeDeleteComponent.SelectSingleNode("剪力墙");
            if (deleteWallNode != null)
            {
                XmlNodeList childNodeList = deleteWallNode.ChildNodes;
                foreach (XmlNode node in childNodeList)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.LocalName.CompareTo("剪力墙数量") != 0)
                    {
                        XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                        ElementId id = null;
                        if (nodeId.InnerText.CompareTo("") != 0)
                        {
                            int nId = Convert.ToInt32(nodeId.InnerText);
                            id = new ElementId(nId);
                        }

                        m_OldWallsId.Add(id);
                    }
                }
            }

            XmlNode deleteFloorNode = nodeDeleteComponent.SelectSingleNode("板");
            if (deleteFloorNode != null)
            {
                XmlNodeList childNodeList = deleteFloorNode.ChildNodes;
                foreach (XmlNode node in childNodeList)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.LocalName.CompareTo("板数量") != 0)
                    {
                        XmlNode nodeId = node.SelectSingleNode("Rac_ID");
                        ElementId id = null;
                        if (nodeId.InnerText.CompareTo("") != 0)
                        {
                            int nId = Convert.ToInt32(nodeId.InnerText);
                            id = new ElementId(nId);
                        }

                        m_OldFloorsId.Add(id);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Parses "x,y,z" by splitting at the first two commas: "1000,2500,-300" gives strx "1000",
        /// then the remainder "2500,-300" gives stry "2500" and strz "-300".
        /// </summary>
        private XYZ GetPointInfoByString(string strXYZ)
        {
            int lastIndex = strXYZ.IndexOf(",");
            string strx = strXYZ.Substring(0, lastIndex);
            strXYZ = strXYZ.Substring(lastIndex + 1, strXYZ.Length - lastIndex - 1);
            lastIndex = strXYZ.IndexOf(",");
            string stry = strXYZ.Substring(0, lastIndex);
            string strz = strXYZ.Substring(lastIndex + 1, strXYZ.Length - lastIndex - 1);
            double x = Convert.ToDouble(strx);
            double y = Convert.ToDouble(stry);
            double z = Convert.ToDouble(strz);
            // Every coordinate is converted here, so callers receive points already passed through
            // MMtoIntch and must not convert them again.
            return new XYZ(Common.MMtoIntch(x), Common.MMtoIntch(y), Common.MMtoIntch(z));
        }
    }
}
