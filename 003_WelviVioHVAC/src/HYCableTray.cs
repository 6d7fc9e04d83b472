/*
 * Wraps one Revit cable tray and works on the straight segment between its two End connector
 * origins. It answers geometric questions about that segment: whether a point lies on it or on its
 * extension, projections onto it, intersection with another tray, parallelism, distance and axis
 * alignment. Editing methods run inside SubTransactions on the tray's document. Separate splits
 * the tray at a point into two copies and moves end and side connections onto them; Combine
 * stretches this tray over a collinear neighbour and deletes that neighbour. After the wrapped
 * element or its curve changes, ChangeCableTray re-reads the connectors so the cached origins
 * match the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Each SubTransaction started here needs an already open Transaction on the document, so
    /// callers of Separate, Combine and the two parameter copiers must open one first.
    /// </summary>
    public class HYCableTray
    {
        /// <summary>
        /// 要操作的桥架
        /// </summary>
        private CableTray cableTray;

        /// <summary>
        /// 桥架起始端
        /// </summary>
        private HYConnector customConnectorStart;

        /// <summary>
        /// 桥架末端
        /// </summary>
        private HYConnector customConnectorEnd;

        /// <summary>
        /// 桥架传入的是否是切分好的桥架
        /// </summary>
        private bool isSeparate;

        /// <summary>
        /// 点击的全局点
        /// </summary>
        private XYZ globalPoint;

        /// <summary>
        /// 桥架侧面的连接头
        /// </summary>
        private IList<Connector> sideConnector;

        /// <summary>
        /// Snapshots of the end connector origins taken in InitCustomConnector; the public setters
        /// can change them without touching the connectors, and only Rotate90 reads them.
        /// </summary>
        private XYZ startXYZ;
        private XYZ endXYZ;
        /// <summary>
        /// 利用桥架元素初始化HYCableTray类
        /// </summary>
        /// <param name="cableTray"></param>
        public HYCableTray(CableTray cableTray)
        {
            this.cableTray = cableTray;
            // Stays false until a Separate call commits; no other code sets it back.
            isSeparate = false;
            InitCustomConnector(cableTray);
        }

        /// <summary>
        /// 利用桥架元素和全局点初始化HYCableTray类
        /// </summary>
        /// <param name="cableTray"></param>
        /// <param name="globalPoint"></param>
        public HYCableTray(CableTray cableTray, XYZ globalPoint)
        {
            this.cableTray = cableTray;
            isSeparate = false;
            // The one-argument constructor leaves this null, and then GetAppropriateConnector(XYZ)
            // falls back to the nearest-end rule.
            this.globalPoint = globalPoint;
            InitCustomConnector(cableTray);
        }

        /// <summary>
        ///初始化HYCableTray类的起始端和末端连接件，以及侧面连接头
        /// </summary>
        /// <param name="cableTray"></param>
        private void InitCustomConnector(CableTray cableTray)
        {
            // Recreated on every call so that ChangeCableTray does not add the new tray's side
            // connectors to the old tray's list.
            sideConnector = new List<Connector>();
            IList<HYConnector> connectorList = new List<HYConnector>();
            foreach (Connector connector in cableTray.ConnectorManager.Connectors)
            {
                if (ConnectorType.End == connector.ConnectorType)
                {
                    connectorList.Add(new HYConnector(connector));
                }
                else if (ConnectorType.Curve == connector.ConnectorType)
                {
                    sideConnector.Add(connector);
                }
            }
            // Needs at least two End connectors, otherwise ElementAt throws
            // ArgumentOutOfRangeException; "start" and "end" follow the ConnectorManager's
            // enumeration order, not necessarily the direction of the location curve.
            this.customConnectorStart = connectorList.ElementAt(0);
            this.customConnectorEnd = connectorList.ElementAt(1);
            startXYZ = customConnectorStart.Origin;
            endXYZ = customConnectorEnd.Origin;
        }

        /// <summary>
        /// 利用全局点获取到桥架中心线的投影点
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public XYZ GetProject(XYZ point, bool unBound)
        {
            // The line is made unbound before projecting, so a point beyond either end still
            // projects onto the line through the two origins rather than being clamped to the
            // segment.
            HYLine line = new HYLine(customConnectorStart.Origin, customConnectorEnd.Origin);
            line.MakeUnBound();
            return line.GetProject(point);
        }

        /// <summary>
        /// 获取交点在单条线上的垂点
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public XYZ GetLineProject(XYZ point)
        {
            // Same unbound projection as GetProject; GetGlobalOnCenterLinePoint instead projects
            // onto the bounded location curve.
            HYLine line = new HYLine(customConnectorStart.Origin, customConnectorEnd.Origin);
            line.MakeUnBound();
            return line.GetProject(point);
        }

        /// <summary>
        /// 利用交点获取适合的连接头
        /// </summary>
        /// <param name="xyzIntersection"></param>
        /// <returns></returns>
        public Connector GetAppropriateConnector(XYZ xyzIntersection)
        {
            Connector connector = null;
            // The extension test runs first, so a point lying exactly at an end, which passes both
            // tests, takes this nearest-end branch. Example: start (0,0,0), end (10,0,0), point
            // (12,0,0) gives |12−2| = 10, the tray length, so it is on the extension and the end
            // connector, 2 away, is returned.
            if (IsPointOnCableTrayCurveExtension(xyzIntersection))
            {
                connector = xyzIntersection.DistanceTo(customConnectorStart.Origin) < xyzIntersection.DistanceTo(customConnectorEnd.Origin) ? customConnectorStart.Connector : customConnectorEnd.Connector;
            }
            else if (IsPointOnCableTrayCurve(xyzIntersection))
            {
                // For a point inside the segment the clicked point picks the side. Each value is
                // zero when the click lies between the point and that end. Example: start (0,0,0),
                // end (10,0,0), point (5,0,0), click (2,0,0): start = |3+2−5| = 0 and end =
                // |3+8−5| = 6, so start > end is false and the end connector, on the side away
                // from the click, is returned.
                if (globalPoint != null)
                {
                    double start = Math.Abs(globalPoint.DistanceTo(xyzIntersection) + globalPoint.DistanceTo(customConnectorStart.Origin) - xyzIntersection.DistanceTo(customConnectorStart.Origin));
                    double end = Math.Abs(globalPoint.DistanceTo(xyzIntersection) + globalPoint.DistanceTo(customConnectorEnd.Origin) - xyzIntersection.DistanceTo(customConnectorEnd.Origin));
                    connector = start > end ? customConnectorStart.Connector : customConnectorEnd.Connector;
                }
                else
                {
                    connector = xyzIntersection.DistanceTo(customConnectorStart.Origin) < xyzIntersection.DistanceTo(customConnectorEnd.Origin) ? customConnectorStart.Connector : customConnectorEnd.Connector;
                }
            }
            // Null when the point is neither on the segment nor on its extension within 0.0001.
            return connector;
        }

        /// <summary>
        /// 获取两根桥架相邻的连接头
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public IList<Connector> GetAppropriateConnector(CableTray otherCableTray)
        {
            // Finds the pair of end connectors that face each other, this tray's first. The first
            // comparison picks which end of the other tray is nearer this start; the second picks
            // which of this tray's ends is nearer that end. Example: this 0..10 and other 12..20
            // on the X axis: 12 < 20 takes the first branch, then 12 > 2 picks this end and the
            // other start. A list of two is always returned.
            IList<Connector> connectorList = new List<Connector>();
            HYCableTray hYCableTray = new HYCableTray(otherCableTray);
            if (customConnectorStart.Origin.DistanceTo(hYCableTray.CustomConnectorStart.Origin) < customConnectorStart.Origin.DistanceTo(hYCableTray.CustomConnectorEnd.Origin))
            {
                if (customConnectorStart.Origin.DistanceTo(hYCableTray.CustomConnectorStart.Origin) < customConnectorEnd.Origin.DistanceTo(hYCableTray.CustomConnectorStart.Origin))
                {

                    connectorList.Add(customConnectorStart.Connector);
                    connectorList.Add(hYCableTray.CustomConnectorStart.Connector);
                }
                else
                {
                    connectorList.Add(customConnectorEnd.Connector);
                    connectorList.Add(hYCableTray.CustomConnectorStart.Connector);
                }
            }
            else
            {
                if (customConnectorStart.Origin.DistanceTo(hYCableTray.CustomConnectorEnd.Origin) < customConnectorEnd.Origin.DistanceTo(hYCableTray.CustomConnectorEnd.Origin))
                {
                    connectorList.Add(customConnectorStart.Connector);
                    connectorList.Add(hYCableTray.CustomConnectorEnd.Connector);
                }
                else
                {
                    connectorList.Add(customConnectorEnd.Connector);
                    connectorList.Add(hYCableTray.CustomConnectorEnd.Connector);
                }
            }

            return connectorList;
        }

        /// <summary>
        /// 判断点是否在桥架曲线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnDuctCurve(XYZ xyz)
        {
            // Uses the same test as IsPointOnCableTrayCurve. The sum of distances to both ends
            // equals the length only on the segment, ends included. Example: with ends (0,0,0) and
            // (10,0,0), the point (4,0,0) gives 4+6−10 = 0 and passes, while (4,1,0) gives about
            // 0.206 and fails. The tolerance is 0.0001 in Revit internal units, which are feet.
            bool ret = false;
            if (Math.Abs(xyz.DistanceTo(customConnectorStart.Origin) + xyz.DistanceTo(customConnectorEnd.Origin) - customConnectorStart.Origin.DistanceTo(customConnectorEnd.Origin)) < 0.0001)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断桥架是否在该桥架的连线上
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public bool IsCableTrayOnLine(CableTray otherCableTray)
        {
            bool ret = false;
            HYCableTray hYCableTray = new HYCableTray(otherCableTray);
            // True only when both ends of the other tray lie on this tray's infinite line, that
            // is, when the two trays are collinear within tolerance; overlap is not required.
            if (this.IsPointOnCableTrayLine(hYCableTray.CustomConnectorStart.Origin) && this.IsPointOnCableTrayLine(hYCableTray.CustomConnectorEnd.Origin))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断点是否在桥架线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnCableTrayLine(XYZ xyz)
        {
            bool ret = false;
            if (IsPointOnCableTrayCurve(xyz) || IsPointOnCableTrayCurveExtension(xyz))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断点是否在桥架曲线的延长线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnCableTrayCurveExtension(XYZ xyz)
        {
            bool ret = false;
            // The difference of the distances to the two ends equals the length only on the line
            // outside the segment. Example: (12,0,0) on a 0..10 tray gives |12−2| = 10 and passes.
            // The end points themselves also pass, because |0−10| = 10.
            if (Math.Abs(Math.Abs(xyz.DistanceTo(customConnectorStart.Origin) - xyz.DistanceTo(customConnectorEnd.Origin)) - customConnectorStart.Origin.DistanceTo(customConnectorEnd.Origin)) < 0.0001)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断点是否在桥架曲线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnCableTrayCurve(XYZ xyz)
        {
            bool ret = false;
            if (Math.Abs(xyz.DistanceTo(customConnectorStart.Origin) + xyz.DistanceTo(customConnectorEnd.Origin) - customConnectorStart.Origin.DistanceTo(customConnectorEnd.Origin)) < 0.0001)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断点是否在桥架曲线上，但是包含一定误差
        /// </summary>
        /// <param name="xyz"></param>
        /// <param name="deviation"></param>
        /// <returns></returns>
        public bool IsPointOnCableTrayCurve(XYZ xyz, double deviation)
        {
            bool ret = false;
            // Also rejects points within the given deviation of either end. Example: a 0..10 tray
            // with deviation 1 accepts only on-line points strictly between 1 and 9 from the
            // start.
            if (Math.Abs(xyz.DistanceTo(customConnectorStart.Origin) + xyz.DistanceTo(customConnectorEnd.Origin) - customConnectorStart.Origin.DistanceTo(customConnectorEnd.Origin)) < 0.0001
                && xyz.DistanceTo(customConnectorStart.Origin) > deviation && xyz.DistanceTo(customConnectorEnd.Origin) > deviation)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断是否相交
        /// </summary>
        /// <param name="cableTrayOther"></param>
        /// <returns></returns>
        public bool IsIntersection(CableTray cableTrayOther)
        {
            bool ret = false;
            // True whenever the unbounded lines meet, even far outside both trays.
            if (IntersectionPoint(cableTrayOther) != null)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 相交的话，获取桥架曲线的交点
        /// </summary>
        /// <param name="cableTrayOther"></param>
        /// <returns></returns>
        public XYZ IntersectionPoint(CableTray cableTrayOther)
        {
            XYZ pt = null;
            LocationCurve localCurve = this.cableTray.Location as LocationCurve;
            LocationCurve otherLocalCurve = cableTrayOther.Location as LocationCurve;
            IntersectionResultArray refArry = new IntersectionResultArray();
            SetComparisonResult result;

            // Each location curve is rebuilt as a straight line through its endpoints and then
            // unbound, so this finds where the two infinite lines cross. Parallel or skew lines
            // give Disjoint, and the result is null.
            Curve ductCurve = Line.get_Bound(localCurve.Curve.get_EndPoint(0), localCurve.Curve.get_EndPoint(1));//桥架连线
            Curve otherDuctCurve = Line.get_Bound(otherLocalCurve.Curve.get_EndPoint(0), otherLocalCurve.Curve.get_EndPoint(1));//另一根桥架连线

            ductCurve.MakeUnbound();
            otherDuctCurve.MakeUnbound();
            result = ductCurve.Intersect(otherDuctCurve, out refArry);

            if (result != SetComparisonResult.Disjoint)
            {
                // When Intersect returns a non-Disjoint result but no points, for example for
                // coincident lines, the method also returns null.
                if (refArry != null && !refArry.IsEmpty)
                {
                    pt = refArry[0].XYZPoint;
                }
            }

            return pt;
        }

        /// <summary>
        /// 获取桥架的世界坐标点
        /// </summary>
        public XYZ GlobalPoint
        {
            get { return globalPoint; }
            set { globalPoint = value; }
        }

        /// <summary>
        /// 获取自定义的起始端连接头
        /// </summary>
        public HYConnector CustomConnectorStart
        {
            get { return customConnectorStart; }
        }


        /// <summary>
        /// 获取自定义的末端连接头
        /// </summary>
        public HYConnector CustomConnectorEnd
        {
            get { return customConnectorEnd; }
        }

        /// <summary>
        /// 传入的桥架是否是分割后的
        /// </summary>
        public bool IsSeparate
        {
            get { return isSeparate; }
        }

        public XYZ StartXYZ
        {
            get { return startXYZ; }
            set { startXYZ = value; }
        }

        public XYZ EndXYZ
        {
            get { return endXYZ; }
            set { endXYZ = value; }
        }

        /// <summary>
        /// 桥架替换
        /// </summary>
        /// <param name="newCableTray"></param>
        private void ChangeCableTray(CableTray newCableTray)
        {
            // Needed whenever the wrapped element or its curve changes, because the cached
            // HYConnector origins and side connectors otherwise describe the old geometry.
            // globalPoint and isSeparate are left as they were.
            cableTray = newCableTray;
            InitCustomConnector(cableTray);
        }

        /// <summary>
        /// 利用一个点打断桥架
        /// </summary>
        /// <param name="xyz"></param>
        public IList<CableTray> Separate(XYZ xyz)
        {
            IList<CableTray> newluduanList = new List<CableTray>();
            // Returns null, not an empty list, when the point is off the segment; the check uses
            // the original tray's cached end origins.
            if (!IsPointOnCableTrayCurve(xyz)) { return null; }//不在桥架中心线上，直接跳出
            Document document = cableTray.Document;
            SubTransaction transaction = new SubTransaction(document);
            try
            {
                transaction.Start();
                //复制2份桥架
                var ids1 = ElementTransformUtils.CopyElement(document, cableTray.Id, new XYZ(0, 0, 0));
                document.Regenerate();
                var ids2 = ElementTransformUtils.CopyElement(document, cableTray.Id, new XYZ(0, 0, 0));
                document.Regenerate();
                CableTray newCableTray1 = null; CableTray newCableTray2 = null;
                // Each loop keeps the last element of the id collection returned by CopyElement.
                foreach (var elementId in ids1)
                {
                    newCableTray1 = document.GetElementById(elementId) as CableTray;
                }
                foreach (var elementId in ids2)
                {
                    newCableTray2 = document.GetElementById(elementId) as CableTray;
                }
                //从新修改两份桥架的曲线
                var line1 = Line.get_Bound(customConnectorStart.Origin, xyz);
                var line2 = Line.get_Bound(xyz, customConnectorEnd.Origin);
                LocationCurve lc = newCableTray1.Location as LocationCurve;
                LocationCurve otherLc = newCableTray2.Location as LocationCurve;
                lc.Curve = line1;
                otherLc.Curve = line2;

                // These calls must run before the original is deleted: they move the original's
                // end neighbours onto whichever piece end coincides with them, and they recreate
                // side fittings on the piece that contains each side connector.
                ConnectorChange(newCableTray1);
                ConnectorChange(newCableTray2);

                //删除掉侧面的连接头
                foreach (var connector in sideConnector)
                {
                    document.Delete(GetConnectConnector(connector).Owner);
                }

                // This wrapper switches to piece 1 before the original is deleted, so later calls
                // on it read a live element; the wrapper now covers only the first half.
                var cableTrayDel = this.cableTray;
                this.ChangeCableTray(newCableTray1);
                document.Delete(cableTrayDel);
                document.Regenerate();
                newluduanList.Add(newCableTray1);
                newluduanList.Add(newCableTray2);
                transaction.Commit();

                return newluduanList;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs after the return as well. A commit that was not reached, because an
                // exception was thrown, is rolled back; a committed split sets isSeparate.
                if (transaction.GetStatus() != TransactionStatus.Committed)
                {
                    transaction.RollBack();
                }
                else
                {
                    this.isSeparate = true;
                }
            }
        }

        /// <summary>
        /// 连接头更换
        /// </summary>
        private void ConnectorChange(CableTray newCableTray)
        {
            // For each connector of the new piece whose origin matches the original start or end,
            // the neighbour connected there is moved to that connector. The loop stops after the
            // first move, since a piece shares at most one end with the original; the shared end
            // stays unconnected when the original had no neighbour there.
            Connector otherStartConnector = null;
            ConnectorSet cable1Connectors = newCableTray.ConnectorManager.Connectors;
            ConnectorSetIterator cable1ConnectorsIterator = cable1Connectors.ForwardIterator();
            while (cable1ConnectorsIterator.MoveNext())
            {
                Connector cable1Connector = cable1ConnectorsIterator.Current as Connector;
                if (cable1Connector != null)
                {
                    if (cable1Connector.Origin.IsAlmostEqualTo(customConnectorStart.Origin))
                    {
                        otherStartConnector = GetConnectConnector(customConnectorStart.Connector);
                        if (otherStartConnector != null)
                        {
                            // Disconnecting first keeps the neighbour from being joined to both
                            // the original and the piece.
                            customConnectorStart.Connector.DisconnectFrom(otherStartConnector);
                            cable1Connector.ConnectTo(otherStartConnector);
                            break;
                        }
                    }
                    else if (cable1Connector.Origin.IsAlmostEqualTo(customConnectorEnd.Origin))
                    {
                        otherStartConnector = GetConnectConnector(customConnectorEnd.Connector);
                        if (otherStartConnector != null)
                        {
                            customConnectorEnd.Connector.DisconnectFrom(otherStartConnector);
                            cable1Connector.ConnectTo(otherStartConnector);
                            break;
                        }
                    }
                }
            }
            SideConnectorChange(newCableTray);
        }

        /// <summary>
        /// 桥架侧面接头更换
        /// </summary>
        /// <param name="newCableTray"></param>
        private void SideConnectorChange(CableTray newCableTray)
        {
            Document document = newCableTray.Document;
            // A fresh wrapper around the piece is used only to test which of the original side
            // connectors lie on it.
            HYCableTray hYCableTray = new HYCableTray(newCableTray);
            foreach (var connector in this.sideConnector)
            {
                if (hYCableTray.IsPointOnCableTrayCurve(connector.Origin))
                {
                    try
                    {
                        // GetSideConnectConnector returns the branch element's connector beyond
                        // the old fitting. NewTakeoffFitting joins that connector to the new
                        // piece, and the new fitting then gets the old fitting's symbol and
                        // parameter values. The old fitting is deleted later by Separate.
                        Connector sideConnector = GetSideConnectConnector(connector);
                        if (sideConnector != null)
                        {
                            var newfi = document.Create.NewTakeoffFitting(sideConnector, newCableTray);
                            newfi.Symbol = (GetConnectConnector(connector).Owner as FamilyInstance).Symbol;
                            this.FamilyInstanceParameterConvert(GetConnectConnector(connector).Owner as FamilyInstance, newfi, document);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Walks from a tray side connector to the fitting attached to it, then to that fitting's
        /// other connector (the one at a different origin), and returns whatever is connected
        /// there. Returns null when the owner is not a FamilyInstance or when no such connection
        /// exists.
        /// </summary>
        private Connector GetSideConnectConnector(Connector connector)
        {
            Connector result = null;
            Connector fiConnector = GetConnectConnector(connector);
            Element e = fiConnector.Owner;
            if (e is FamilyInstance)
            {
                FamilyInstance fi = e as FamilyInstance;
                foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
                {
                    if (c != null && c.Owner.UniqueId == fiConnector.Owner.UniqueId && !c.Origin.IsAlmostEqualTo(fiConnector.Origin))
                    {
                        result = GetConnectConnector(c);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 连接头查找
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        private Connector GetConnectConnector(Connector connector)
        {
            Connector connectorResult = null;
            if (connector.IsConnected)
            {
                // AllRefs can list connectors of the same element, so those are skipped. Only End,
                // Curve or Physical connectors of another element count, and the first match is
                // returned; an unconnected connector gives null.
                var connectSet = connector.AllRefs;
                ConnectorSetIterator iteratorCable1 = connectSet.ForwardIterator();
                while (iteratorCable1.MoveNext())
                {
                    var conn1 = iteratorCable1.Current as Connector;
                    if (conn1 != null && conn1.Owner.UniqueId != connector.Owner.UniqueId)
                    {
                        if (conn1.ConnectorType == ConnectorType.End
                            || conn1.ConnectorType == ConnectorType.Curve
                            || conn1.ConnectorType == ConnectorType.Physical)
                        {
                            connectorResult = conn1;
                            break;
                        }
                    }
                }
            }
            return connectorResult;
        }

        /// <summary>
        /// 参数转换
        /// </summary>
        /// <param name="sourceCableTray"></param>
        /// <param name="newCableTray"></param>
        /// <param name="document"></param>
        public void ParameterConvert(CableTray sourceCableTray, CableTray newCableTray, Document document)
        {
            // Copies each writable parameter of the new tray from the parameter of the source tray
            // with the same Definition, by storage type. Double parameters named as offsets are
            // skipped here, and strings are copied only when the parameter is shared.
            SubTransaction transaction = new SubTransaction(document);
            transaction.Start();
            foreach (Parameter para in newCableTray.Parameters)
            {
                switch (para.StorageType)
                {
                    case StorageType.Double:
                        if (!para.IsReadOnly && para.Definition.Name != "偏移量" && para.Definition.Name != "OffSet")
                        {
                            para.Set(sourceCableTray.get_Parameter(para.Definition).AsDouble());
                        }
                        break;
                    case StorageType.ElementId:
                        if (!para.IsReadOnly)
                        {
                            para.Set(sourceCableTray.get_Parameter(para.Definition).AsElementId());
                        }
                        break;
                    case StorageType.Integer:
                        if (!para.IsReadOnly)
                        {
                            para.Set(sourceCableTray.get_Parameter(para.Definition).AsInteger());
                        }
                        break;
                    case StorageType.String:
                        if (!para.IsReadOnly && para.IsShared)
                        {
                            para.Set(sourceCableTray.get_Parameter(para.Definition).AsString());
                        }
                        break;
                }
            }
            //存高度
            HYCableTray hYCableTray = new HYCableTray(newCableTray);
            if (!hYCableTray.IsZAxis())
            {
                Parameter pOffSet = newCableTray.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM);
                pOffSet.Set(sourceCableTray.get_Parameter(pOffSet.Definition).AsDouble());
            }
            // A commit that reports Error is rolled back, so the copy is undone as a whole.
            if (transaction.Commit() == TransactionStatus.Error)
            {
                transaction.RollBack();
            }
        }

        /// <summary>
        /// 参数转换
        /// </summary>
        /// <param name="sourcefi"></param>
        /// <param name="newfi"></param>
        /// <param name="document"></param>
        public void FamilyInstanceParameterConvert(FamilyInstance sourcefi, FamilyInstance newfi, Document document)
        {
            // Same copying scheme for a fitting, without the offset-name exclusion. The free-host
            // offset is set explicitly afterwards, and any exception rolls back the
            // sub-transaction before being rethrown.
            SubTransaction transaction = new SubTransaction(document);
            transaction.Start();
            try
            {
            foreach (Parameter para in newfi.Parameters)
            {
                switch (para.StorageType)
                {
                    case StorageType.Double:
                        if (!para.IsReadOnly)
                        {
                            para.Set(sourcefi.get_Parameter(para.Definition).AsDouble());
                        }
                        break;
                    case StorageType.ElementId:
                        var elementId = para.AsElementId();
                        if (!para.IsReadOnly)
                        {
                            para.Set(sourcefi.get_Parameter(para.Definition).AsElementId());
                        }
                        break;
                    case StorageType.Integer:
                        if (!para.IsReadOnly)
                        {
                            para.Set(sourcefi.get_Parameter(para.Definition).AsInteger());
                        }
                        break;
                    case StorageType.String:
                        if (!para.IsReadOnly && para.IsShared)
                        {
                            para.Set(sourcefi.get_Parameter(para.Definition).AsString());
                        }
                        break;
                }
            }
            //存高度
            Parameter pOffSet = newfi.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);
            pOffSet.Set(sourcefi.get_Parameter(pOffSet.Definition).AsDouble());
            }
            catch
            {
                transaction.RollBack();
                throw;
            }

            if (transaction.Commit() == TransactionStatus.Error)
            {
                transaction.RollBack();
            }
        }

        /// <summary>
        /// 获取桥架
        /// </summary>
        public CableTray CableTray
        {
            get { return cableTray; }
        }

        /// <summary>
        /// Returns the raw location curve, whose direction can differ from the start/end order of
        /// the cached connectors.
        /// </summary>
        public Curve GetLocationCurve()
        {
            return ((cableTray.Location) as LocationCurve).Curve;
        }

        /// <summary>
        /// 判断桥架是否平行
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public bool IsParallel(CableTray otherCableTray)
        {
            bool result = false;
            var otherHYDuct = new HYCableTray(otherCableTray);
            var vector1 = customConnectorEnd.Origin - customConnectorStart.Origin;
            var vector2 = otherHYDuct.CustomConnectorEnd.Origin - otherHYDuct.CustomConnectorStart.Origin;
            // AngleTo gives an angle from 0 to π, so both near 0 and near π are accepted. This way
            // trays drawn in opposite directions, such as (1,0,0) and (−1,0,0), count as parallel.
            double angle = vector1.AngleTo(vector2);
            if (Math.Abs(angle - Math.PI) < 0.0001 || angle < 0.0001)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 判断桥架是否XY平行
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public bool IsXYParallel(CableTray otherCableTray)
        {
            bool result = false;
            var otherHYDuct = new HYCableTray(otherCableTray);
            // Z is dropped so that only the plan directions are compared; a sloped tray can be
            // XY-parallel to a level one.
            var vector1 = new XYZ(customConnectorEnd.Origin.X, customConnectorEnd.Origin.Y, 0) - new XYZ(customConnectorStart.Origin.X, customConnectorStart.Origin.Y, 0);
            var vector2 = new XYZ(otherHYDuct.CustomConnectorEnd.Origin.X, otherHYDuct.CustomConnectorEnd.Origin.Y, 0) - new XYZ(otherHYDuct.CustomConnectorStart.Origin.X, otherHYDuct.CustomConnectorStart.Origin.Y, 0);
            double angle = vector1.AngleTo(vector2);
            if (Math.Abs(angle - Math.PI) < 0.0001 || angle < 0.0001)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 获取桥架的距离（平行）
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public double GetDistance(CableTray otherCableTray)
        {
            // -1 marks non-parallel trays. Otherwise the result is the perpendicular distance from
            // this tray's start origin to the other tray's infinite line. Example: the other tray
            // runs along X at y = 3 and this start is (0,0,0), so the result is 3.
            double distance = -1;
            if (IsParallel(otherCableTray))
            {
                HYCableTray hYCableTray = new HYCableTray(otherCableTray);
                Line otherLocalLine = Line.get_Bound(hYCableTray.CustomConnectorStart.Origin, hYCableTray.CustomConnectorEnd.Origin);
                otherLocalLine.MakeUnbound();
                distance = otherLocalLine.Distance(customConnectorStart.Origin);
            }
            return distance;
        }

        /// <summary>
        /// 根据全局点获得边缘线
        /// </summary>
        /// <returns></returns>
        public Curve GetGlobalEdge()
        {
            // Looks for a solid edge that passes within 0.0001 of globalPoint, among the geometry
            // objects HYElement returns. The break leaves only the edge loop, so a match in a
            // later solid replaces an earlier one. Null when no edge matches.
            Curve result = null;
            Options options = new Options();
            options.ComputeReferences = true;
            WelviVio.Revit.HYElement hyCableTray = new Revit.HYElement(cableTray);
            var geometryObjects = hyCableTray.GetGeometry(options);
            foreach (var geometryObject in geometryObjects)
            {
                if (geometryObject is Solid)
                {
                    Solid solid = geometryObject as Solid;
                    var edges = solid.Edges;
                    foreach (Edge edge in edges)
                    {
                        if (edge.AsCurve().Distance(globalPoint) < 0.0001)
                        {
                            result = edge.AsCurve();
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获得中心线的全局点到中线点的点
        /// </summary>
        /// <param name="gPoint"></param>
        /// <returns></returns>
        public XYZ GetGlobalOnCenterLinePoint(XYZ gPoint)
        {
            // Curve.Project on the bounded location curve returns the closest point on the curve,
            // so points beyond the ends give an end point; a null input gives null.
            XYZ result = null;
            if (gPoint != null)
            {
                Curve localCurve = GetLocationCurve();//获取桥架中心线
                IntersectionResult ret = new IntersectionResult();
                ret = localCurve.Project(gPoint);
                result = ret.XYZPoint;
            }
            return result;
        }

        /// <summary>
        /// 旋转90度
        /// </summary>
        public void Rotate90()
        {
            Document document = this.cableTray.Document;
            // The axis comes from startXYZ and endXYZ, not from the connectors, so values set
            // through StartXYZ or EndXYZ change the rotation axis.
            Line axis = Line.get_Bound(startXYZ, endXYZ);
            ElementTransformUtils.RotateElement(document, cableTray.Id, axis, HYDoubleConvert.AngleToRadian(90));
        }

        /// <summary>
        /// 获取桥架中心线
        /// </summary>
        /// <returns></returns>
        public Line GetCableTrayAxis()
        {
            // Bounded and in connector order, unlike the unbound lines used for projection and
            // intersection.
            return Line.get_Bound(customConnectorStart.Origin, customConnectorEnd.Origin);
        }


        /// <summary>
        /// 判断桥架是否为X轴向的线
        /// </summary>
        /// <returns></returns>
        public bool IsXAxis()
        {
            bool ret = false;
            // The normalized direction from end to start is compared with +X and −X within the
            // default tolerance of IsAlmostEqualTo, so a slight slope or skew gives false.
            if ((customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(1, 0, 0))
                  || (customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(-1, 0, 0)))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断桥架是否为Y轴向的线
        /// </summary>
        /// <returns></returns>
        public bool IsYAxis()
        {
            bool ret = false;
            if ((customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(0, 1, 0))
               || (customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(0, -1, 0)))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 判断桥架是否为Z轴向的线
        /// </summary>
        /// <returns></returns>
        public bool IsZAxis()
        {
            bool ret = false;
            if ((customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(0, 0, 1))
               || (customConnectorStart.Origin - customConnectorEnd.Origin).Normalize().IsAlmostEqualTo(new XYZ(0, 0, -1)))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 返回系统的elementId
        /// </summary>
        /// <returns></returns>
        public ElementId GetSystemElementId()
        {
            // Returns whatever the RBS_SYSTEM_CLASSIFICATION_PARAM parameter holds, read as an
            // ElementId.
            Parameter pSystem = cableTray.get_Parameter(BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM);
            return pSystem.AsElementId();
        }

        /// <summary>
        /// 是否为同一高度
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public bool IsSamePlan(CableTray otherCableTray)
        {
            bool ret = false;
            LocationCurve otherlocationCurve = otherCableTray.Location as LocationCurve;
            Curve otherCurve = otherlocationCurve.Curve;
            // Three checks: this tray is level, its height equals the other tray's first endpoint
            // height, and the other tray is level. Example: Z values 3 and 3 here, with 3 and 3 on
            // the other tray, give true; the other at 3 and 4 gives false.
            if (Math.Abs(customConnectorStart.Origin.Z - customConnectorEnd.Origin.Z) < 0.0001 &&
                      Math.Abs(customConnectorStart.Origin.Z - otherCurve.get_EndPoint(0).Z) < 0.0001 &&
                      Math.Abs(otherCurve.get_EndPoint(0).Z - otherCurve.get_EndPoint(1).Z) < 0.0001)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public bool Combine(CableTray otherCableTray)
        {
            SubTransaction transaction = null;
            Document document;

            try
            {
                #region 检查相邻的两个连接头是否已连接
                IList<Connector> connectors;
                document = cableTray.Document;
                connectors = new List<Connector>();
                connectors = GetAppropriateConnector(otherCableTray);
                // The facing ends must both be free. Otherwise the exception is thrown before any
                // sub-transaction is created, so the finally block has nothing to roll back.
                if (connectors.Count > 1)
                {
                    if (connectors[0].IsConnected || connectors[1].IsConnected)
                    {
                        throw new Exception("接头已经连接");
                    }
                }
                #endregion

                transaction = new SubTransaction(document);
                transaction.Start();
                // isChange is set to true only once the other tray has been merged and deleted.
                bool isChange = false; XYZ endPoint = null; XYZ startPoint = null;

                #region 先断开要删除的构件的连接 然后重新绘制之后再连接
                // Picks this tray's far end and the other tray's far end. Their external
                // neighbours are disconnected and remembered here, before the curve changes, so
                // they can be reattached to the stretched tray.
                var distanceConnectors = GetDistanceConnector(otherCableTray);
                IList<Connector> deletedConns = new List<Connector>();
                foreach (Connector connector in distanceConnectors)
                {
                    if (connector != null && connector.IsConnected)
                    {
                        Connector deletedConn = GetConnectConnector(connector);
                        deletedConns.Add(deletedConn);
                        connector.DisconnectFrom(deletedConn);
                    }
                }
                #endregion

                if (distanceConnectors != null && distanceConnectors.Count > 1)
                {
                    // The new curve runs from this tray's far end to the other tray's far end.
                    // Example: this 0..10 and other 12..20 on the X axis: 12 < 20 picks the other
                    // end, and 20 > 10 keeps this start, so the line runs from 0 to 20.
                    endPoint = distanceConnectors[0].Origin;
                    startPoint = distanceConnectors[1].Origin;
                }

                if (endPoint != null && startPoint != null)
                {
                    Line line = Line.get_Bound(endPoint, startPoint);
                    LocationCurve localCurve = cableTray.Location as LocationCurve;
                    localCurve.Curve = line;
                    document.Regenerate();
                    // Same element, but its curve has changed, so the cached connectors must be
                    // re-read before reconnecting.
                    ChangeCableTray(cableTray);
                    #region 重新连接
                    foreach (Connector delCon in deletedConns)
                    {
                        if (delCon != null)
                        {
                            // A remembered neighbour is reattached only when its origin matches
                            // one of the new end origins; both far ends are expected to match
                            // because the new line runs between them.
                            if (delCon.Origin.IsAlmostEqualTo(customConnectorStart.Origin))
                            {
                                customConnectorStart.Connector.ConnectTo(delCon);
                            }
                            else if (delCon.Origin.IsAlmostEqualTo(customConnectorEnd.Origin))
                            {
                                customConnectorEnd.Connector.ConnectTo(delCon);
                            }
                        }
                    }
                    #endregion
                    #region 删除另一构件
                    // The other tray is deleted after reconnection. Its far connector was already
                    // disconnected, so deleting it does not take the remembered neighbour with it.
                    // The method returns true only after this point.
                    document.Delete(otherCableTray);
                    document.Regenerate();
                    isChange = true;
                    #endregion
                }
                transaction.Commit();
                return isChange;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (transaction != null && transaction.GetStatus() != TransactionStatus.Committed)
                {
                    transaction.RollBack();
                }
            }
        }

        /// <summary>
        /// 获取最远距离的连接头
        /// </summary>
        /// <param name="otherCableTray"></param>
        /// <returns></returns>
        public IList<Connector> GetDistanceConnector(CableTray otherCableTray)
        {
            // The mirror of GetAppropriateConnector(CableTray), using > instead of <. It picks the
            // other tray's end farther from this start, then this tray's end farther from that
            // end, and returns them in the order [this tray's connector, other tray's connector].
            var otherHYDuct = new HYCableTray(otherCableTray);
            IList<Connector> connectors = new List<Connector>();
            Connector reservedConnector = null;
            Connector deleteConnector = null;
            if (customConnectorStart.Origin.DistanceTo(otherHYDuct.CustomConnectorStart.Origin) >
                customConnectorStart.Origin.DistanceTo(otherHYDuct.CustomConnectorEnd.Origin))
            {
                if (customConnectorStart.Origin.DistanceTo(otherHYDuct.CustomConnectorStart.Origin) >
                    customConnectorEnd.Origin.DistanceTo(otherHYDuct.CustomConnectorStart.Origin))
                {
                    reservedConnector = customConnectorStart.Connector;
                    deleteConnector = otherHYDuct.CustomConnectorStart.Connector;
                }
                else
                {
                    reservedConnector = customConnectorEnd.Connector;
                    deleteConnector = otherHYDuct.CustomConnectorStart.Connector;
                }
            }
            else
            {
                if (customConnectorStart.Origin.DistanceTo(otherHYDuct.CustomConnectorEnd.Origin) >
                    customConnectorEnd.Origin.DistanceTo(otherHYDuct.CustomConnectorEnd.Origin))
                {
                    reservedConnector = customConnectorStart.Connector;
                    deleteConnector = otherHYDuct.CustomConnectorEnd.Connector;
                }
                else
                {
                    reservedConnector = customConnectorEnd.Connector;
                    deleteConnector = otherHYDuct.CustomConnectorEnd.Connector;
                }
            }

            if (reservedConnector != null && deleteConnector != null)
            {
                connectors.Add(reservedConnector);
                connectors.Add(deleteConnector);
            }
            return connectors;
        }

        /// <summary>
        /// 获取桥架中心线与X轴的偏角
        /// </summary>
        /// <returns></returns>
        public double GetXAxisAngle()
        {
            XYZ cableTrayLine = null;
            // The direction vector is oriented so its Y component is negative, which makes the
            // result independent of connector order. Example: start (0,0,0), end (1,1,0) gives
            // start − end = (−1,−1,0) and an angle of 3π/4. Level-in-Y trays return 0, and the
            // vector keeps any Z component.
            if (Math.Abs(customConnectorStart.Origin.Y - customConnectorEnd.Origin.Y) > 0.0001)
            {
                if (customConnectorStart.Origin.Y > customConnectorEnd.Origin.Y)
                {
                    cableTrayLine = customConnectorEnd.Origin - customConnectorStart.Origin;
                }
                else
                {
                    cableTrayLine = customConnectorStart.Origin - customConnectorEnd.Origin;
                }
            }
            else
            {
                cableTrayLine = new XYZ(1, 0, 0);
            }
            return cableTrayLine.AngleTo(new XYZ(1, 0, 0));
        }

        /// <summary>
        /// 旋转
        /// </summary>
        public void Rotate(double angle)
        {
            // Trays whose ends are at the same height are left unchanged. For others the axis
            // points from the lower end to the higher end and is unbound, so a given angle turns
            // the tray the same way whichever connector is the start.
            if (Math.Abs(customConnectorStart.Origin.Z - customConnectorEnd.Origin.Z) > 0.0001)
            {
                Document document = this.cableTray.Document;
                Line line = null;
                if (customConnectorStart.Origin.Z < customConnectorEnd.Origin.Z)
                {
                    line = Line.get_Bound(customConnectorStart.Origin, customConnectorEnd.Origin);
                }
                else
                {
                    line = Line.get_Bound(customConnectorEnd.Origin, customConnectorStart.Origin);
                }
                line.MakeUnbound();
                ElementTransformUtils.RotateElement(document, cableTray.Id, line, angle);
            }
        }
    }
}
