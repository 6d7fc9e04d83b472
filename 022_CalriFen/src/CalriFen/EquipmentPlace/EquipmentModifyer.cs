/*
 * Moves picked switches so each one sits a set distance from the nearest door edge in its wall.
 * ButtressMoveSwitch opens one transaction, lets the user pick switches and routes each one by its
 * host: wall-hosted switches go to MoveSwitchByWall, and switches hosted by a link instance go to
 * MoveSwitchByLinkFile. For a link instance, the host wall is first found in the linked document
 * through that link's rooms and transform. Both movers collect door boundary points, choose the
 * one nearest the switch, step dButtWidth along the wall's line or arc, move the switch
 * horizontally and restore its host offset.
 */
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Assist;
using System;
using WelviVio.Revit;
using System.Linq;
namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// Works only against the document that was active when it was constructed, and against the
    /// files linked into that document.
    /// </summary>
    class EquipmentModifyer
    {
        //门垛宽度
        public double dButtWidth = 0;

        /// <summary>
        /// These fields are set once in the constructor and never reassigned, so every later call
        /// uses that same document.
        /// </summary>
        protected UIApplication m_uiApplication = null;
        protected UIDocument m_uiDocument = null;
        protected Autodesk.Revit.ApplicationServices.Application m_application = null;
        protected Document m_document = null;
        protected Autodesk.Revit.Creation.Application m_appCreator = null;
        protected Autodesk.Revit.Creation.Document m_docCreator = null;

        

        /// <summary>
        /// Requires an active UI document; the creation objects are taken from the same application
        /// and document.
        /// </summary>
        public EquipmentModifyer(UIApplication application)
        {
            m_uiApplication = application;
            m_uiDocument = application.ActiveUIDocument;
            m_application = application.Application;
            m_document = m_uiDocument.Document;
            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;
        }
        #region "链接文件门垛定位"
        /// <summary>
        /// 得到链接路径
        /// </summary>
        public static string GetLinkPath(List<string> listPath, string strKey)
        {
            // Returns the first path that contains strKey anywhere, so a key that occurs in
            // several file names matches whichever path is listed first; an empty string means
            // nothing matched.
            foreach (string path in listPath)
            {
                if (path.Contains(strKey))
                {
                    return path;
                }
            }

            return "";
        }


        /// <summary>
        /// 获得链接文件路径列表
        /// </summary>
        public static System.Collections.Generic.List<string> GetLinkFilePaths(Autodesk.Revit.DB.Document doc)
        {
            System.Collections.Generic.List<string> strList_0 = new System.Collections.Generic.List<string>();
            // Keeps only external references of type RevitLink and stores each one as a
            // user-visible absolute path, so callers can match link names against it as plain
            // text.
            foreach (Autodesk.Revit.DB.ElementId current in Autodesk.Revit.DB.ExternalFileUtils.GetAllExternalFileReferences(doc))
            {
                if (doc.GetElementById(current).IsExternalFileReference())
                {
                    Autodesk.Revit.DB.ExternalFileReference externalFileReference = doc.GetElementById(current).GetExternalFileReference();
                    if (Autodesk.Revit.DB.ExternalFileReferenceType.RevitLink == externalFileReference.ExternalFileReferenceType)
                    {
                        strList_0.Add(Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(externalFileReference.GetAbsolutePath()));
                    }
                }
            }
            return strList_0;
        }

        /// <summary>
        /// 根据链接关系得到链接文档
        /// </summary>
        public Document GetLinkFileDoc(Instance linkFile)
        {
            //遍历链接文件


            FilteredElementCollector fec = new FilteredElementCollector(m_document);
            // OfClass(Instance) combined with the links category yields the placed link instances,
            // not the link types.
            fec.OfClass(typeof(Instance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_RvtLinks);


            List<string> pathList = GetLinkFilePaths(m_document);
            Document linkDoc = null;

            foreach (Autodesk.Revit.DB.Element curLk in fec)
            {
                Instance curLkInstance = curLk as Instance;

                if (null != curLkInstance)
                {
                    // Link instance names must contain ".rvt": the base name is the text before
                    // it, e.g. "Plan.rvt : 1" gives "Plan". Without ".rvt", IndexOf gives -1 and
                    // Substring throws.
                    string name = curLk.Name.Substring(0, curLk.Name.IndexOf(".rvt"));
                    string path = EquipmentModifyer.GetLinkPath(pathList, name);

                    // A document is opened only for the instance whose Id equals linkFile's; if
                    // none matches, the method returns null.
                    if (linkFile.Id == curLkInstance.Id)
                    {
                        linkDoc = m_uiApplication.Application.OpenDocumentFile(path);

                    }
                }

            }
            return linkDoc;
        }

        /// <summary>
        /// Picks the wall whose location curve comes closest to ptSwtich. No transform is applied,
        /// so ptSwtich must already be in the linked document's coordinates.
        /// </summary>
        public void GetLinkFileHostWall(Instance ins, XYZ ptSwtich, out Wall host)
        {
            //找到插座所在的墙
            Document linkFile = this.GetLinkFileDoc(ins);
            Wall closeWall = null;
            // Any wall with a closest point beats this start value; if no wall yields a point,
            // host comes back null.
            double min = 1000000;
            //得到链接文件中的墙
            IList<Element> walls = Assist.ElementFiltering.FindSpecialElements(linkFile, typeof(Wall), BuiltInCategory.OST_Walls);

            foreach (Autodesk.Revit.DB.Element wall in walls)
            {
                Wall curWall = wall as Wall;
                if (null != curWall)
                {
                    LocationCurve locationCurve = wall.Location as LocationCurve;
                    Autodesk.Revit.DB.Curve curCurve = locationCurve.Curve;

                    //计算点和线的垂足
                    XYZ ptInters = CurveAssistFunc.GetClosestPointTo(m_uiApplication, curCurve, ptSwtich, false);

                    if (null != ptInters)
                    {
                        double distance = ptInters.DistanceTo(ptSwtich);
                        if (distance < min)
                        {
                            min = distance;
                            closeWall = curWall;
                        }
                    }



                }
            }
            host = closeWall;
        }

        /// <summary>
        /// Applies the full transform, with each basis vector scaled by one coordinate and the
        /// origin added. For example, an identity basis with origin (10,0,0) maps (1,2,3) to
        /// (11,2,3). RotateTo passes a rotation about the origin, so there the translation part is
        /// zero.
        /// </summary>
        private XYZ TransformPoint(XYZ point, Transform transform)
        {
            double x = point.X;
            double y = point.Y;
            double z = point.Z;

            XYZ b = transform.get_Basis(0);
            XYZ b2 = transform.get_Basis(1);
            XYZ b3 = transform.get_Basis(2);
            XYZ origin = transform.Origin;
            double x2 = x * b.X + y * b2.X + z * b3.X + origin.X;
            double y2 = x * b.Y + y * b2.Y + z * b3.Y + origin.Y;
            double z2 = x * b.Z + y * b2.Z + z * b3.Z + origin.Z;
            return new XYZ(x2, y2, z2);
        }

        /// <summary>
        /// Appends every wall found on the room's boundary loops and skips boundary segments that
        /// are not walls. A wall shared by several rooms, or lying on several segments, is added
        /// more than once.
        /// </summary>
        private void GetWallPerimeter(Autodesk.Revit.DB.Architecture.Room room, ref List<Wall> wallList)
        {
            if (room.GetBoundarySegments(new SpatialElementBoundaryOptions()) != null)
            {
                IList<IList<BoundarySegment>> list = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
                foreach (List<BoundarySegment> current in list)
                {
                    foreach (BoundarySegment current2 in current)
                    {

                        Wall wall = current2.Element as Wall;
                        if (null != wall)
                        {
                            wallList.Add(wall);
                        }



                    }
                }
            }
        }

        //得到获取范围内所需类型的族库实例
        public static FilteredElementCollector GetElementsOfType(Document doc, Type type, BuiltInCategory bic)
        {
            // The returned collector is filtered by both category and class.
            FilteredElementCollector result = new FilteredElementCollector(doc);
            result.OfCategory(bic);
            result.OfClass(type);
            return result;
        }

        /// <summary>
        /// 获取链接文件中所有房间，以及链接文件到项目文件的变换矩阵
        /// </summary>
        public Dictionary<Autodesk.Revit.DB.Architecture.Room, Transform> GetLinkAllRoom(UIApplication uiApp)
        {
            // Builds a map from every placed room in every linked file to the total transform of
            // the link instance it was loaded through. Writing the type parameter changes the host
            // document, so this must run inside the transaction opened by ButtressMoveSwitch.
            Dictionary<Autodesk.Revit.DB.Architecture.Room, Transform> roomList = new Dictionary<Autodesk.Revit.DB.Architecture.Room, Transform>();
            Document doc = uiApp.ActiveUIDocument.Document;
            //遍历链接文件
            FilteredElementCollector fec = GetElementsOfType(doc, typeof(Instance), Autodesk.Revit.DB.BuiltInCategory.OST_RvtLinks);
            IList<string> pathList = GetLinkFilePaths(doc);


            foreach (Element curLk in fec)
            {
                Instance curLkInstance = curLk as Instance;
                if (null != curLkInstance)
                {
                    //计算两个文件的协调变换
                    Transform linkToProjTransform = curLkInstance.GetTotalTransform();

                    RevitLinkType linkType = doc.GetElement(curLk.GetTypeId()) as RevitLinkType;
                    Parameter p = linkType.get_Parameter(BuiltInParameter.RVT_LINK_INSTANCE_REFERENCETYPE);
                    // Sets the link type's RVT_LINK_INSTANCE_REFERENCETYPE parameter to 1 before
                    // that link's file is opened.
                    p.Set(1);

                    //先得到我们想要的文件路径

                    string name = curLk.Name.Substring(0, curLk.Name.IndexOf(".rvt"));
                    string path = "";
                    // There is no break, so the last path containing the name wins; GetLinkPath
                    // returns the first one instead. The path stays empty if nothing contains the
                    // name.
                    foreach (string curPath in pathList)
                    {
                        if (curPath.Contains(name))
                        {
                            path = curPath;

                        }

                    }


                    Document linkFile = uiApp.Application.OpenDocumentFile(path);
                    //获取链接文件中的房间
                    FilteredElementCollector fec2 = new FilteredElementCollector(linkFile);
                    fec2.OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Rooms);
                    foreach (Autodesk.Revit.DB.Element curRoom in fec2)
                    {
                        Autodesk.Revit.DB.Architecture.Room room = curRoom as Autodesk.Revit.DB.Architecture.Room;
                        // Rooms without a location, such as unplaced rooms, are skipped.
                        if (null != room.Location)
                        {
                            // Callers separate rooms by link instance only by comparing these
                            // transform values.
                            roomList.Add(room, linkToProjTransform);

                        }

                    }
                }
            }

            return roomList;
        }

        /// <summary>
        /// Shifts the line sideways by offset, at right angles to it in the XY plane. The direction
        /// is turned 90 degrees about Z, so a positive offset moves it to the left. Example:
        /// (0,0,0)-(10,0,0) with offset 0.5 becomes (0,0.5,0)-(10,0.5,0).
        /// </summary>
        public Autodesk.Revit.DB.Line OffsetLine(Autodesk.Revit.DB.Line line, double offset)
        {
            XYZ pntStart = line.get_EndPoint(0);
            XYZ pntEnd = line.get_EndPoint(1);
            XYZ dir = line.Direction;

            XYZ vect = RotateTo(dir, System.Math.PI / 2, XYZ.BasisZ) * offset;

            XYZ newStart = pntStart + vect;
            XYZ newEnd = pntEnd + vect;

            return Autodesk.Revit.DB.Line.get_Bound(newStart, newEnd);
        }

        /// <summary>
        /// 得到链接文件中开关所在的墙
        /// </summary>
        Autodesk.Revit.DB.Wall GetWallByLink(Instance ins, Autodesk.Revit.DB.FamilyInstance fi)
        {
            // Finds the wall in the link whose face passes through the switch. It gathers boundary
            // walls from the rooms that belong to this instance and tests each wall's faces within
            // 0.01 against the switch point.
            Autodesk.Revit.DB.Transform transf = ins.GetTotalTransform();
            System.Collections.Generic.List<Wall> walls = new System.Collections.Generic.List<Wall>();


            System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Architecture.Room, Autodesk.Revit.DB.Transform> rooms = new System.Collections.Generic.Dictionary<Autodesk.Revit.DB.Architecture.Room, Autodesk.Revit.DB.Transform>();

            //全部链接文件中的房间
            rooms = this.GetLinkAllRoom(m_uiApplication);

            Autodesk.Revit.DB.LocationPoint lp = fi.Location as Autodesk.Revit.DB.LocationPoint;
            Autodesk.Revit.DB.XYZ ptSwitch = lp.Point;

            foreach (System.Collections.Generic.KeyValuePair<Autodesk.Revit.DB.Architecture.Room, Autodesk.Revit.DB.Transform> k in rooms)
            {

                // Rooms are matched to this instance by an almost-equal transform, so two link
                // instances with the same placement both contribute their rooms.
                if (!transf.AlmostEqual(k.Value))
                {
                    continue;
                }

                this.GetWallPerimeter(k.Key, ref walls);

            }

            // Only rooms of this link instance are used, and its transform is applied to every collected wall.
            XYZ ptSwitchTrans = this.TransformPoint(ptSwitch, transf);

            foreach (Wall wall in walls)
            {
                Wall curWall = wall;
                LocationCurve lc = curWall.Location as LocationCurve;
                Autodesk.Revit.DB.Curve curCurve = lc.Curve;

                // For curved walls, the switch point is mapped back into link coordinates and
                // dropped to the curve's start height. The wall matches when its distance to the
                // centre curve equals half the wall width within 0.01, meaning the point lies on
                // one of its faces.
                if (!(curCurve is Line))
                {
                    XYZ ptLink = transf.Inverse.OfPoint(ptSwitch);
                    ptLink = new XYZ(ptLink.X, ptLink.Y, curCurve.get_EndPoint(0).Z);
                    if (Math.Abs(curCurve.Distance(ptLink) - curWall.Width / 2) < 0.01)
                    {
                        return curWall;
                    }
                    continue;
                }


                // For straight walls, both faces are built by offsetting the centreline by plus
                // and minus half the width. They are mapped into project coordinates and flattened
                // to the switch height. For example, a wall 0.5 wide has faces 0.25 on each side
                // of its centreline.
                Autodesk.Revit.DB.Line curLine = this.OffsetLine(curCurve as Line, curWall.Width / 2);

                XYZ pt1 = this.TransformPoint(curLine.get_EndPoint(0), transf);
                XYZ pt2 = this.TransformPoint(curLine.get_EndPoint(1), transf);
                XYZ pt11 = new XYZ(pt1.X, pt1.Y, ptSwitch.Z);
                XYZ pt22 = new XYZ(pt2.X, pt2.Y, ptSwitch.Z);

                Autodesk.Revit.DB.Curve ck1 = m_uiApplication.Application.Create.NewLine(pt11, pt22, true);

                Autodesk.Revit.DB.Line curLine2 = this.OffsetLine(curCurve as Line, -curWall.Width / 2);

                XYZ pt3 = this.TransformPoint(curLine2.get_EndPoint(0), transf);
                XYZ pt4 = this.TransformPoint(curLine2.get_EndPoint(1), transf);
                XYZ pt33 = new XYZ(pt3.X, pt3.Y, ptSwitch.Z);
                XYZ pt44 = new XYZ(pt4.X, pt4.Y, ptSwitch.Z);

                Autodesk.Revit.DB.Curve ck2 = m_uiApplication.Application.Create.NewLine(pt33, pt44, true);

                // The first wall in list order with either face within 0.01 of the switch is
                // returned.
                if (ck1.Distance(ptSwitch) < 0.01)
                {

                    return curWall;
                }
                else if (ck2.Distance(ptSwitch) < 0.01)
                {
                    return curWall;
                }

            }

            // When no face is close enough, the result is null and MoveSwitchByLinkFile leaves the
            // switch in place.
            return null;

        }

        /// <summary>
        /// 输入向量pt旋转到Z轴正向为零度，angle大小旋转，
        /// axis旋转轴
        /// </summary>
        /// <returns></returns>
        public XYZ RotateTo(XYZ pt, double angle, XYZ axis)
        {
            // Rotates pt about an axis through the origin. For example, (1,0,0) turned by PI/2
            // about Z gives (0,1,0).
            Transform t = Transform.get_Rotation(new XYZ(0, 0, 0), axis, angle);
            return TransformPoint(pt, t);
        }
        /// <summary>
        /// 遍历整个文档，进行开关位置矫正
        /// 链接文件
        /// </summary>
        public void MoveSwitchByLinkFile(Instance ins, ref FamilyInstance fi)
        {
            // GetTransform is the transform used here to bring the link's door points and wall
            // curve into project coordinates.
            Transform transf = ins.GetTransform();

            // The level comes from the current view; its elevation becomes the height for the
            // distance comparison, and without a level nothing moves.
            Level swichLevel = Assist.AssistFunc.GetCurrentViewLevel(m_document);
            if (swichLevel == null)
            {
                 return;
            }

            //得到链接文档中与这个墙实例最接近的墙
            Wall closeWall = this.GetWallByLink(ins, fi);
            if (null == closeWall)
            {
                return;
            }
            //得到链接文档

            Document linkFile = this.GetLinkFileDoc(ins);

            // The doors are looked up in the linked document on the view's level, using the wall
            // found in that document.
            IList<FamilyInstance> linkFileDoors = Assist.WallAssistFunc.GetWallAssoDoorWins(linkFile, closeWall, Autodesk.Revit.DB.BuiltInCategory.OST_Doors, swichLevel);

            XYZ startPt = Assist.WallAssistFunc.GetStartPt(closeWall);
            XYZ endPt = Assist.WallAssistFunc.GetEndPt(closeWall);

            System.Collections.Generic.IList<XYZ> boundList = new List<XYZ>();
            if (null != linkFileDoors)
            {
                for (int i = 0; i < linkFileDoors.Count; i++)
                {

                    FamilyInstance curDoor = linkFileDoors.ElementAt(i);
                    //得到门的右边界点
                    boundList.Add(this.TransformPoint(DoorWinAssistFunc.GetBoundPt(curDoor, closeWall, 0), transf));
                    // Each door contributes the GetBoundPt results for indices 0 and 1, both
                    // mapped through transf, so the list holds two candidate edges per door.
                    boundList.Add(this.TransformPoint(DoorWinAssistFunc.GetBoundPt(curDoor, closeWall, 1), transf));


                }
            }
            else
            {

                // A null door list ends the method with a message, and the switch does not move.
                System.Windows.Forms.MessageBox.Show("开关所在墙没有门！");
                return;
            }



            Autodesk.Revit.DB.LocationPoint lp = fi.Location as Autodesk.Revit.DB.LocationPoint;
            Autodesk.Revit.DB.XYZ pt = lp.Point;
            // Setting Z to the level elevation keeps height differences out of the choice of the
            // nearest door edge.
            XYZ ptSwitch = new XYZ(lp.Point.X, lp.Point.Y, swichLevel.Elevation);
            //查询用户选择的点最接近的边界，将开关的位置的X,Y,Z值分别对应墙边界点的X，Y值，Z值不变
            double shortestDistance = 10000000;
            XYZ shortestPoint = null;
            // A linear scan that keeps the first point at the smallest distance.
            foreach (XYZ boundPt in boundList)
            {
                double distance = (ptSwitch - boundPt).GetLength();

                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                    shortestPoint = boundPt;
                }
            }

            //计算再墙中该点的投影点
            XYZ vec = null;
            if (WallAssistFunc.GetWallCurveType(closeWall) == WallCurveType.eLineWall)
            {
                // The switch is projected onto the transformed wall line, so the normal computed
                // from it runs along the wall, and its angle to wallDir is about 0 or PI.
                ptSwitch = CurveAssistFunc.GetClosestPointTo(m_uiApplication, this.GetWallCurve(closeWall, transf), ptSwitch, true);
                XYZ normal = (ptSwitch - shortestPoint).Normalize();;

                //确定向量方向

                XYZ wallDir = transf.OfVector(WallAssistFunc.GetEndPt(closeWall) - WallAssistFunc.GetStartPt(closeWall)).Normalize();
                //该向量应该使一个DOOR的方向

                //计算DOOR的方向,Door的排除如果Door的yAxis与该方向的夹角为锐角，则使用该方向
                XYZ doorDir = new XYZ();
                // An angle below PI/4 means the switch lies toward the wall's end direction from
                // the door edge. Example: wall (0,0)-(10,0), edge (4,0), switch (6,0): doorDir
                // becomes +X, and if mmToFeet(dButtWidth) is 0.5 the target is (4.5,0).
                if (Math.Abs(normal.AngleTo(wallDir)) < Math.PI / 4)
                {
                    doorDir = wallDir;
                }
                else
                {
                    doorDir = wallDir.Negate();
                }

                vec = shortestPoint + doorDir * AssistFunc.mmToFeet(dButtWidth);
            }
            else if (WallAssistFunc.GetWallCurveType(closeWall) == WallCurveType.eArcWall)
            {
                Arc arc = this.GetWallCurve(closeWall, transf) as Arc;
                ptSwitch = CurveAssistFunc.GetClosestPointTo(m_uiApplication, this.GetWallCurve(closeWall, transf), ptSwitch, false);
                // AngleOnPlaneTo returns 0 to 2PI about the arc normal, so a switch just behind
                // the edge gives nearly 2PI, which is then treated as the negative side.
                double dist1 = (shortestPoint - arc.Center).AngleOnPlaneTo(ptSwitch - arc.Center, arc.Normal);
                // Arc length divided by radius gives the turning angle; for example, a step of 0.5
                // on radius 10 turns 0.05 radians about the centre.
                double angle = AssistFunc.mmToFeet(dButtWidth) / arc.Radius;
                angle = dist1 < Math.PI / 2 ? angle : -angle;
                Transform t = Transform.get_Rotation(arc.Center, arc.Normal, angle);
                vec = t.OfPoint(shortestPoint);

            }


            // The host offset is read before the move and written back after it, so the switch
            // keeps the height it had.
            double Elevation = fi.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM).AsDouble();

            // Only the XY part of the difference is used, so the switch moves horizontally onto
            // the target; the Z of the door edge is ignored.
            XYZ moveVec = new XYZ((vec - pt).X, (vec - pt).Y, 0);
            ElementTransformUtils.MoveElement(m_document, fi.Id, moveVec);

            //设置回标高
            fi.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM).Set(Elevation);

        }

        /// <summary>
        /// Rebuilds the wall's location curve in the transformed space. A non-cyclic curve becomes
        /// a line between its mapped endpoints; a cyclic one becomes an arc through its mapped
        /// first, middle and last tessellation points.
        /// </summary>
        public Curve GetWallCurve(Wall wall, Transform tf)
        {
            LocationCurve lc = wall.Location as LocationCurve;
            Curve cv = lc.Curve;

            Curve c = null;
            if (!cv.IsCyclic)
            {
                c = m_uiApplication.Application.Create.NewLine(this.TransformPoint(cv.get_EndPoint(0), tf), this.TransformPoint(cv.get_EndPoint(1), tf), true);
            }
            else
            {
                IList<XYZ> points = cv.Tessellate();
                // Integer division picks the middle point; for example, 9 points give index 4.
                int j = Convert.ToInt32(points.Count / 2);
                c = m_uiApplication.Application.Create.NewArc(this.TransformPoint(points[0], tf), this.TransformPoint(points[j], tf), this.TransformPoint(points[points.Count - 1], tf));
            }

            return c;
        }

        /// <summary>
        /// 遍历整个文档，进行开关位置矫正
        /// 项目中的文件
        /// </summary>
        public void MoveSwitchByWall(Wall host, ref FamilyInstance fi)
        {
            // Follows the same steps as MoveSwitchByLinkFile, but everything is already in project
            // coordinates, so no transform is applied to the doors or the wall curve.
            Level swichLevel = Assist.AssistFunc.GetCurrentViewLevel(m_document);
            if (swichLevel == null)
            {
                return;
            }
            IList<FamilyInstance> linkFileDoors = Assist.WallAssistFunc.GetWallAssoDoorWins(m_document, host, Autodesk.Revit.DB.BuiltInCategory.OST_Doors, swichLevel);

            XYZ startPt = Assist.WallAssistFunc.GetStartPt(host);
            XYZ endPt = Assist.WallAssistFunc.GetEndPt(host);

            System.Collections.Generic.IList<XYZ> boundList = new List<XYZ>();
            if (null != linkFileDoors)
            {
                for (int i = 0; i < linkFileDoors.Count; i++)
                {

                    FamilyInstance curDoor = linkFileDoors.ElementAt(i);
                    //得到门的右边界点
                    boundList.Add(DoorWinAssistFunc.GetBoundPt(curDoor, host, 0));
                    boundList.Add(DoorWinAssistFunc.GetBoundPt(curDoor, host, 1));


                }
            }
            else
            {

                System.Windows.Forms.MessageBox.Show("开关所在墙没有门！");
                return;
            }



            Autodesk.Revit.DB.LocationPoint lp = fi.Location as Autodesk.Revit.DB.LocationPoint;
            Autodesk.Revit.DB.XYZ pt = lp.Point;
            XYZ ptSwitch = new XYZ(lp.Point.X, lp.Point.Y, swichLevel.Elevation);
            //查询用户选择的点最接近的边界，将开关的位置的X,Y,Z值分别对应墙边界点的X，Y值，Z值不变
            double shortestDistance = 10000000;
            XYZ shortestPoint = null;
            foreach (XYZ boundPt in boundList)
            {
                double distance = (ptSwitch - boundPt).GetLength();

                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                    shortestPoint = boundPt;
                }
            }

            //计算再墙中该点的投影点
            XYZ vec = null;
            if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eLineWall)
            {
                // The switch is projected onto the host wall's line, so the direction from the
                // door edge to it follows the wall.
                ptSwitch = CurveAssistFunc.GetClosestPointTo(m_uiApplication, Assist.WallAssistFunc.GetWallCurve(host), ptSwitch, true);
                XYZ normal = (ptSwitch - shortestPoint).Normalize(); ;

                //确定向量方向

                XYZ wallDir = (WallAssistFunc.GetEndPt(host) - WallAssistFunc.GetStartPt(host)).Normalize();
                //该向量应该使一个DOOR的方向

                //计算DOOR的方向,Door的排除如果Door的yAxis与该方向的夹角为锐角，则使用该方向
                XYZ doorDir = new XYZ();
                // Below PI/4, the step runs from start toward end; otherwise it runs back toward
                // start, always away from the door edge and toward the switch's side.
                if (Math.Abs(normal.AngleTo(wallDir)) < Math.PI / 4)
                {
                    doorDir = wallDir;
                }
                else
                {
                    doorDir = wallDir.Negate();
                }

                vec = shortestPoint + doorDir * AssistFunc.mmToFeet(dButtWidth);
            }
            else if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eArcWall)
            {
                Arc arc = WallAssistFunc.GetWallCurve(host) as Arc;
                // The curved branch rotates the nearest door edge about the arc centre by the step
                // angle, with the sign set by the switch's side as described above.
                ptSwitch = CurveAssistFunc.GetClosestPointTo(m_uiApplication, arc, ptSwitch, false);
                double dist1 = (shortestPoint - arc.Center).AngleOnPlaneTo(ptSwitch - arc.Center, arc.Normal);
                double angle = AssistFunc.mmToFeet(dButtWidth) / arc.Radius;
                angle = dist1 < Math.PI / 2 ? angle : -angle;
                Transform t = Transform.get_Rotation(arc.Center, arc.Normal, angle);
                vec = t.OfPoint(shortestPoint);

            }


            double Elevation = fi.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM).AsDouble();

            // Ignoring Z means the move changes only the plan position; the offset is restored on
            // the next step.
            XYZ moveVec = new XYZ((vec - pt).X, (vec - pt).Y, 0);
            ElementTransformUtils.MoveElement(m_document, fi.Id, moveVec);

            //设置回标高
            fi.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM).Set(Elevation);


        }

        /// <summary>
        /// 移动开关
        /// </summary>
        public Autodesk.Revit.UI.Result ButtressMoveSwitch()
        {
            // One transaction wraps the picking and every move, so any exception rolls back all
            // switches moved so far.
            using (Transaction trans = new Transaction(m_document, "temp"))
            {
                trans.Start();
                try
                {

                    UIDocument uidoc = m_uiApplication.ActiveUIDocument;
                    Selection selection = uidoc.Selection;
                    // The LightingSwitchFilter decides which elements can be picked. Pressing Esc
                    // raises OperationCanceledException, which is handled below by rolling back
                    // and still returning Succeeded.
                    IList<Reference> ir = selection.PickObjects(ObjectType.Element, new WelviVio.Revit.Electric.Common.LightingSwitchFilter(), "请选择要调整位置的开关：");

                    // The pick count is recorded here so the "no switch" message can be shown
                    // after the loop, inside the same transaction.
                    bool b1 = ir.Count > 0;
                    foreach (Reference re in ir)
                    {
                        FamilyInstance fi = m_document.GetElement(re) as FamilyInstance;
                        Element host = fi.Host;
                        Wall wall = host as Wall;
                        // A Wall is not an Instance, so at most one of these two branches runs; a
                        // switch hosted by anything else is left where it is.
                        if (null != wall)
                        {
                            this.MoveSwitchByWall(wall, ref fi);
                        }

                        Instance ins = host as Instance;
                        if (null != ins)
                        {
                            this.MoveSwitchByLinkFile(ins, ref fi);
                        }

                    }


                    if (!b1)
                    {

                        System.Windows.Forms.MessageBox.Show("当前项目中没有开关对象！");
                    }
                    // The commit happens only after every selected switch has been processed.
                    trans.Commit();
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.RollBack();
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                catch (Exception ex)
                {
                    // Any other exception undoes all changes and reports Failed without showing a
                    // message.
                    trans.RollBack();
                    return Autodesk.Revit.UI.Result.Failed;
                }
            }
        }
        #endregion


    }
}
