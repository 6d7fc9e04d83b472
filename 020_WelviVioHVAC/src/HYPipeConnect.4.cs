using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        /// <summary>
        /// Returns the first point where the two curves meet, or null when they are disjoint or the
        /// intersection gives no points. Callers pass unbound lines, so a hit past the end of
        /// either segment still counts.
        /// </summary>
        private XYZ GetCurveIntersection(Curve curve1,Curve curve2)
        {
            XYZ endPoint = new XYZ();
            endPoint = null;
            IntersectionResultArray iResultArray = new IntersectionResultArray();
            // The out array is assigned by Intersect, so the empty array created above is
            // replaced.
            SetComparisonResult result = curve1.Intersect(curve2, out iResultArray);
            if (SetComparisonResult.Disjoint != result && !iResultArray.IsEmpty)
            {
                endPoint = iResultArray[0].XYZPoint;
            }
            return endPoint;

        }

        /// <summary>
        /// 水管与喷嘴连通(水管与喷嘴接弯头)
        /// </summary>
        /// <param name="pipe">水管</param>
        /// <param name="sprinklers">喷嘴</param>
        /// <returns></returns>
        public bool PipeConnectHSprinklersElbow(ref Pipe pipe, FamilyInstance sprinklers)
        {
            bool flag = false;
            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                subTran = new SubTransaction(doc);
                subTran.Start();
                //验证能否连通
                IList<XYZ> originPoint = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                // The connector origin and its direction point define the line the branch pipe
                // must follow out of the sprinkler.
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                //首端与喷嘴判断
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                // Both lines are unbound, so the crossing point may lie beyond the pipe's current
                // end. An elbow there means the branch meets the pipe's axis where the pipe would
                // continue.
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();

                XYZ endPoint = GetCurveIntersection(curveS, curvePipe);

                if (endPoint != null)
                {
                    if (!sprinklersconn.IsConnected)
                    {
                        //创建新管，从交点到喷嘴
                        Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                        // The branch takes its size and level from the sprinkler connector, not
                        // from the main pipe's type.
                        PipeSetParameter(sprinklersconn, madePipe);
                        // Regenerate before looking up connectors, so the new pipe's size and end
                        // positions are current when matched to the point.
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        Connector endConn = PipingLink.GetAppropriateConnector(endPoint);
                        Connector endConn2 = newPlPipe.GetAppropriateConnector(endPoint);
                        // An elbow needs two free ends. If the main pipe already has a fitting at
                        // that end, nothing is placed, flag stays false and the branch pipe is
                        // rolled back.
                        if (endConn != null && endConn2 != null && !endConn.IsConnected && !endConn2.IsConnected)
                        {
                                doc.Create.NewElbowFitting(endConn, endConn2);
                                flag = true;
                        }
                     
                    }
                 
                }
                // The commit is reached even when flag is false, so the branch pipe from the
                // success-less path is kept unless the finally block rolls back.
                subTran.Commit();
                return flag;
            }
            catch (Exception ex)
            {
                flag = false;
                return flag;
            }
            finally
            {
                TransactionStatus fStatus = TransactionStatus.Uninitialized;
                fStatus = subTran.GetStatus();
                // Any path that did not commit, including an exception, undoes everything created
                // inside this sub-transaction.
                if (TransactionStatus.Committed != fStatus)
                {
                    subTran.RollBack();
                }
            }

        }
        /// <summary>
        /// 毫米转换为英尺
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static double mmToFeet(double val)
        {
            // Revit stores lengths in feet and 1 ft = 304.8 mm, so 25 mm becomes about 0.082 ft.
            return val / 304.8;
        }
        /// <summary>
        /// 设置新管参数(根据喷嘴接口形状和规格)
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="pipe"></param>

        private void PipeSetParameter(Connector connector, Pipe pipe)
        {
            if (connector.Shape == WelviVio.Revit.ConnectorSharp.Rect)
            {
                double height = connector.Height;
                double width = connector.Width;
                ElementId levelId = null;
                // A family instance may have no Level. In that case the schedule-only level
                // parameter supplies the reference level for the pipe's start level.
                if (connector.Owner.Level != null)
                {
                    levelId = connector.Owner.Level.Id;
                }
                else
                {
                    Parameter hfp = connector.Owner.get_Parameter(BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
                    levelId = hfp.AsElementId();
                }
                Parameter paramH = pipe.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
                paramH.Set(height);
                Parameter paramW = pipe.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
                paramW.Set(width);
                Parameter paramLt = pipe.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM);
                paramLt.Set(levelId);
            }
            else if (connector.Shape == WelviVio.Revit.ConnectorSharp.Round)
            {
                double radius =connector.Radius;
                ElementId levelId = null;
                if (connector.Owner.Level != null)
                {
                    levelId = connector.Owner.Level.Id;
                }
                else
                {
                    Parameter hfp = connector.Owner.get_Parameter(BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
                    levelId = hfp.AsElementId();
                }
                Parameter paramH = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                paramH.Set(radius*2);
          
                Parameter paramLt = pipe.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM);
                paramLt.Set(levelId);
            }

        }

        /// <summary>
        /// 水管与喷嘴接三通
        /// </summary>
        /// <param name="pipe">水管</param>
        /// <param name="sprinklers">喷头</param>
        /// <returns></returns>
        public bool PipeConnectHSprinklersTakeOff(Pipe pipe, FamilyInstance sprinklers)
        {
            bool flag = false;

            //验证能否连通
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                IList<XYZ> originPoint = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                //首端与喷嘴判断
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();

                XYZ endPoint = GetCurveIntersection(curveS, curvePipe);
                if (endPoint != null)
                {
                  
                    //创建新管，从交点到喷嘴
                    Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn, madePipe);
                    doc.Regenerate();
                    var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                    // When the sprinkler axis crosses the pipe axis, one straight branch from the
                    // crossing point is enough, and the tap goes onto the main pipe there.
                    doc.Create.NewTakeoffFitting(newPlPipe.GetAppropriateConnector(endPoint), PipingLink.Piping);
                    flag = true;
                }
                else
                {
                    int connType = 1;
                    // Otherwise the axes are skew or parallel. The helper returns a point on the
                    // pipe and a point on the sprinkler axis, and the route is built as two
                    // segments joined by an elbow.
                    IList<XYZ> endPoints = GetPipeHSprinklersPoint(originPoint[0], originPoint[1], PipingLink, ref connType);
                    // Fewer than two points means the perpendicular line never met the sprinkler
                    // axis. Nothing is created and the result is false.
                    if (endPoints != null && endPoints.Count > 1)
                    {
                        //创建新管，从交点到喷嘴
                        //第一段
                        Pipe madePipe = doc.Create.NewPipe(endPoints[1], sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe);
                        //第二段
                        Pipe spPipe = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints[0], endPoints[1]);
                        PipeSetParameter(sprinklersconn, spPipe);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(spPipe);
                        //弯头
                        doc.Create.NewElbowFitting(newPlPipe.GetAppropriateConnector(endPoints[1]), newPipeLink.GetAppropriateConnector(endPoints[1]));

                        doc.Create.NewTakeoffFitting(newPipeLink.GetAppropriateConnector(endPoints[0]), PipingLink.Piping);
                        flag = true;
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {

                flag = false;
                return flag;
            }

        }

        /// <summary>
        /// 水管与喷嘴接三通(重载是否批量)
        /// </summary>
        /// <param name="pipe">水管</param>
        /// <param name="sprinklers">喷头</param>
        /// <param name="connectBatch">是否批量视图</param>
        /// <returns></returns>
        public Pipe PipeConnectHSprinklersTakeOff(Pipe pipe, FamilyInstance sprinklers, bool connectBatch)
        {
            Pipe subPipe = null;
            //验证能否连通
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                IList<XYZ> originPoint = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                //首端与喷嘴判断
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();

                XYZ endPoint = GetCurveIntersection(curveS, curvePipe);
                if (endPoint != null)
                {
                    //创建新管，从交点到喷嘴
                    Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn, madePipe);
                    doc.Regenerate();
                    var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                    doc.Create.NewTakeoffFitting(newPlPipe.GetAppropriateConnector(endPoint), PipingLink.Piping);
                    // In the single-segment case the branch pipe itself is the one touching the
                    // main pipe.
                    subPipe = newPlPipe.Piping;
                }
                else
                {
                    int connType = 1;
                    IList<XYZ> endPoints = GetPipeHSprinklersPoint(originPoint[0], originPoint[1], PipingLink, ref connType);
                    if (endPoints != null && endPoints.Count > 1)
                    {
                        //创建新管，从交点到喷嘴
                        //第一段
                        Pipe madePipe = doc.Create.NewPipe(endPoints[1], sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe);
                        //第二段
                        Pipe spPipe = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints[0], endPoints[1]);
                        PipeSetParameter(sprinklersconn, spPipe);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(spPipe);
                        //弯头
                        doc.Create.NewElbowFitting(newPlPipe.GetAppropriateConnector(endPoints[1]), newPipeLink.GetAppropriateConnector(endPoints[1]));

                        doc.Create.NewTakeoffFitting(newPipeLink.GetAppropriateConnector(endPoints[0]), PipingLink.Piping);
                        subPipe = newPipeLink.Piping;
                    }
                }
                return subPipe;
            }
            catch (Exception ex)
            {

                subPipe = null;
                return subPipe;
            }
        }

        /// <summary>
        /// 获取水管与喷嘴的连接点
        /// </summary>
        /// <param name="sprinklersOrigin"></param>
        /// <param name="sprinklersLocationPoint"></param>
        /// <param name="hyPipe"></param>
        /// <returns></returns>
        private IList<XYZ> GetPipeHSprinklersPoint(XYZ sprinklersOrigin, XYZ sprinklersLocationPoint, WelviVio.Revit.HYPiping<Pipe> hyPipe, ref int conType)
        {
            IList<XYZ> endPoints = new List<XYZ>();
            // Projecting onto the bounded location curve clamps the point to the pipe's ends. The
            // unbound centerline projection below does not clamp.
            IntersectionResult result = hyPipe.GetLocationCurve().Project(sprinklersLocationPoint);//点 XYZ同时包含index值
            Curve centerLine = Line.get_Bound(hyPipe.StartConnector.Origin, hyPipe.EndConnector.Origin);
            centerLine.MakeUnbound();
            IntersectionResult result2 = centerLine.Project(sprinklersLocationPoint);//点 XYZ同时包含index值
            endPoints.Add(result.XYZPoint);//端点1
            Line slv = centerLine as Line;
            Line lin = Line.get_Bound(sprinklersOrigin, sprinklersLocationPoint);
            // The cross product is perpendicular to both axes, so the line from point 0 runs
            // across to the sprinkler axis. If the two axes are parallel this vector is zero.
            XYZ plRt = slv.Direction.CrossProduct(lin.Direction);
            Line linr = Line.get_Bound(result.XYZPoint, result.XYZPoint + plRt);
            lin.MakeUnbound();
            linr.MakeUnbound();
            IntersectionResultArray iResultArray = new IntersectionResultArray();
            SetComparisonResult resledt = lin.Intersect(linr, out iResultArray);
            if (SetComparisonResult.Disjoint != resledt && !iResultArray.IsEmpty)
            {
                endPoints.Add(iResultArray[0].XYZPoint);//端点2
            }

            XYZ ss = result.XYZPoint;
            // Differing projections mean the foot of the perpendicular falls beyond the pipe's
            // ends and was clamped, so conType becomes 0.
            if (result.XYZPoint.IsAlmostEqualTo(result2.XYZPoint) == true)
            {
                // A point within 0.01 ft (about 3 mm) of either pipe end also counts as being at
                // the end, and likewise gives conType 0.
                if (ss.IsAlmostEqualTo(hyPipe.StartConnector.Origin) || ss.IsAlmostEqualTo(hyPipe.EndConnector.Origin) || ss.DistanceTo(hyPipe.StartConnector.Origin) < 0.01 || ss.DistanceTo(hyPipe.EndConnector.Origin) < 0.01)
                {
                    conType = 0;//配三通
                }
                else
                {
                    conType = 1;//配弯头或三通
                }
            }
            else
            {
                conType = 0;//配三通
            }
            return endPoints;
        }
        /// <summary>
        /// 水管与喷嘴接三通
        /// </summary>
        /// <param name="pipe">水管</param>
        /// <param name="sprinklers">喷头</param>
        /// <returns></returns>
        public bool PipeConnectHSprinklersTee(Pipe pipe, FamilyInstance sprinklers)
        {
            bool flag = false;
            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                subTran = new SubTransaction(doc);
                subTran.Start();
                // The connected check runs only when a connector was found. A null connector fails
                // on the next use, and the sub-transaction is rolled back.
                if (sprinklersconn != null)
                {
                    if (sprinklersconn.IsConnected)
                    {
                        throw new Exception("喷头已经有水管连接");
                    }
                }
                //验证能否连通
                IList<XYZ> originPoint = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();

                XYZ endPoint = GetCurveIntersection(curveS, curvePipe);
                if (endPoint != null)
                {
                    //创建新管
                    Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn, madePipe);
                    var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(madePipe);

                    //将管道截断为两段，再创建三通
                    var pp = PipingLink.Separate(endPoint);
                    // Regenerate so the split halves expose connectors at the split point before
                    // they are matched.
                    doc.Regenerate();
                    if (pp != null)
                    {
                        var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);


                        // The tee takes the two halves as the run and the branch pipe as the side
                        // outlet.
                        doc.Create.NewTeeFitting(PipingLink.GetAppropriateConnector(endPoint), pipeSublink.GetAppropriateConnector(endPoint), newPipeLink.GetAppropriateConnector(endPoint));
                        flag = true;
                    }
                    else
                    {
                        // When the split fails, the branch pipe stays in the document and the
                        // commit below still runs.
                        flag = false;
                    }
                }
                else
                {
                    int connType = 1;
                    IList<XYZ> endPoints = GetPipeHSprinklersPoint(originPoint[0], originPoint[1], PipingLink, ref connType);
                    if (endPoints != null && endPoints.Count > 1)
                    {

                        //第一段
                        Pipe madePipe = doc.Create.NewPipe(endPoints[1], sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe);
                        //第二段
                        Pipe spPipe = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints[0], endPoints[1]);
                        PipeSetParameter(sprinklersconn, spPipe);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(spPipe);
                        //弯头
                        doc.Create.NewElbowFitting(newPlPipe.GetAppropriateConnector(endPoints[1]), newPipeLink.GetAppropriateConnector(endPoints[1]));

                        //三通
                        var pp = PipingLink.Separate(endPoints[0]);
                        doc.Regenerate();
                        if (pp != null)
                        {
                            var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);


                            doc.Create.NewTeeFitting(PipingLink.GetAppropriateConnector(endPoints[0]), pipeSublink.GetAppropriateConnector(endPoints[0]), newPipeLink.GetAppropriateConnector(endPoints[0]));
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                }
                doc.Regenerate();
                subTran.Commit();
                return flag;
            }
            catch (Exception ex)
            {
                flag = false;
                throw ex;
            }
            finally
            {
                TransactionStatus fStatus = TransactionStatus.Uninitialized;
                fStatus = subTran.GetStatus();
                if (null != subTran && TransactionStatus.Committed != fStatus)
                {
                    subTran.RollBack();
                }
            }
        }
        /// <summary>
        /// 水管与喷嘴接三通
        /// </summary>
        /// <param name="pipe">水管</param>
        /// <param name="sprinklers">喷头</param>
        /// <returns></returns>
        public Pipe PipeConnectHSprinklersTee(ref Pipe pipe, FamilyInstance sprinklers, ref XYZ endPoint)
        {
            Pipe madePipe = null;

            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                subTran = new SubTransaction(doc);
                subTran.Start();
                //验证能否连通
                IList<XYZ> originPoint = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();

                XYZ ptEnd = GetCurveIntersection(curveS, curvePipe);
                if (ptEnd != null)
                {
                    //创建新管
                    madePipe = doc.Create.NewPipe(ptEnd, sprinklersconn, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn, madePipe);
                    var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(madePipe);

                    //将管道截断为两段，再创建三通
                    var pp = PipingLink.Separate(ptEnd);
                    doc.Regenerate();
                    if (pp != null)
                    {
                        var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);


                        doc.Create.NewTeeFitting(PipingLink.GetAppropriateConnector(ptEnd), pipeSublink.GetAppropriateConnector(ptEnd), newPipeLink.GetAppropriateConnector(ptEnd));
                        madePipe = newPipeLink.Piping;
                        pipe = CheckPipeEndPoint(PipingLink, pipeSublink, ref endPoint);
                    }
                    else
                    {
                        madePipe = null;
                    }
                }
                else
                {
                    // The initial 1 is overwritten by GetPipeHSprinklersPoint.
                    int connType = 1;
                    IList<XYZ> endPoints = GetPipeHSprinklersPoint(originPoint[0], originPoint[1], PipingLink, ref connType);
                    if (endPoints != null && endPoints.Count > 1)
                    {

                        //第一段
                        Pipe madePipe1 = doc.Create.NewPipe(endPoints[1], sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe1);
                        //第二段
                        Pipe spPipe = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints[0], endPoints[1]);
                        PipeSetParameter(sprinklersconn, spPipe);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe1);
                        var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(spPipe);
                        //弯头
                        doc.Create.NewElbowFitting(newPlPipe.GetAppropriateConnector(endPoints[1]), newPipeLink.GetAppropriateConnector(endPoints[1]));

                        //可缩短距离的三通
                        if (connType == 1)//三通
                        {
                            var pp = PipingLink.Separate(endPoints[0]);
                            doc.Regenerate();
                            if (pp != null)
                            {
                                var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);

                                doc.Create.NewTeeFitting(PipingLink.GetAppropriateConnector(endPoints[0]), pipeSublink.GetAppropriateConnector(endPoints[0]), newPipeLink.GetAppropriateConnector(endPoints[0]));
                                madePipe = newPipeLink.Piping;
                                pipe = CheckPipeEndPoint(PipingLink, pipeSublink, ref endPoint);
                            }
                            else
                            {
                                madePipe = null;
                            }
                        }
                        else if (connType == 0)//弯头
                        {
                            //弯头
                            doc.Create.NewElbowFitting(PipingLink.GetAppropriateConnector(endPoints[0]), newPipeLink.GetAppropriateConnector(endPoints[0]));
                            madePipe = newPipeLink.Piping;
                            // With no split there is only one pipe to check, so the single-pipe
                            // overload of CheckPipeEndPoint is used.
                            pipe = CheckPipeEndPoint(PipingLink, ref endPoint);
                        }

                    }
                }
                doc.Regenerate();
                subTran.Commit();
                return madePipe;
            }
            catch (Exception ex)
            {
                madePipe = null;
                return madePipe;
            }
            finally
            {
                TransactionStatus fStatus = TransactionStatus.Uninitialized;
                fStatus = subTran.GetStatus();
                if (null != subTran && TransactionStatus.Committed != fStatus)
                {
                    subTran.RollBack();
                }
            }
        }

        /// <summary>
        /// Connects two sprinklers to one pipe with a four-way fitting. Both branches must reach
        /// the pipe at the same point, whether directly or through the elbow route. The method
        /// throws if either sprinkler is already connected, rolls back on failure and rethrows.
        /// </summary>
        public bool PipeConnectHSprinklersCross(Pipe pipe, FamilyInstance hSprinklers, FamilyInstance hSprinklers2)
        {
            bool flag = false;
            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(hSprinklers);//第一个喷头
                Connector sprinklersconn2 = GetHSprinklersConnector(hSprinklers2);//第二个
                subTran = new SubTransaction(doc);
                subTran.Start();
                if (sprinklersconn != null && sprinklersconn2 != null)
                {
                    if (sprinklersconn.IsConnected || sprinklersconn2.IsConnected)
                    {
                        throw new Exception("风口已经有风管连接");
                    }
                }
                //验证能否连通
                IList<XYZ> originPoint = new List<XYZ>();
                IList<XYZ> originPoint2 = new List<XYZ>();
                originPoint.Add(sprinklersconn.Origin);
                originPoint.Add(GetConnectorDirectionPoint(sprinklersconn));
                originPoint2.Add(sprinklersconn2.Origin);
                originPoint2.Add(GetConnectorDirectionPoint(sprinklersconn2));
                var PipingLink = new WelviVio.Revit.HYPiping<Pipe>(pipe);
                Curve curveS = Line.get_Bound(originPoint[0], originPoint[1]);
                Curve curvePipe = Line.get_Bound(PipingLink.StartConnector.Origin, PipingLink.EndConnector.Origin);
                Curve curveS2 = Line.get_Bound(originPoint2[0], originPoint2[1]);
                curveS.MakeUnbound();
                curvePipe.MakeUnbound();
                curveS2.MakeUnbound();
                XYZ endPoint = GetCurveIntersection(curveS, curvePipe);
                XYZ endPoint2 = GetCurveIntersection(curveS2, curvePipe);
                // Both axes must hit the pipe axis at the same point, since a cross needs all four
                // pipes to meet there.
                if (endPoint != null && endPoint2 != null && endPoint.IsAlmostEqualTo(endPoint2))
                {
                    Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn, madePipe);
                    Pipe madePipe2 = doc.Create.NewPipe(endPoint, sprinklersconn2, PipingLink.Piping.PipeType);
                    PipeSetParameter(sprinklersconn2, madePipe2);
                    var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                    var newPipeLink2 = new WelviVio.Revit.HYPiping<Pipe>(madePipe2);

                    var pp = PipingLink.Separate(endPoint);
                    doc.Regenerate();
                    if (pp != null)
                    {
                        var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);
                        doc.Create.NewCrossFitting(PipingLink.GetAppropriateConnector(endPoint), pipeSublink.GetAppropriateConnector(endPoint), newPipeLink.GetAppropriateConnector(endPoint), newPipeLink2.GetAppropriateConnector(endPoint));
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (endPoint == null && endPoint2 == null)
                {
                    //其他状况，两方向管均匀出四通
                    int connType = 1;
                    int connType2 = 1;
                    IList<XYZ> endPoints = GetPipeHSprinklersPoint(originPoint[0], originPoint[1], PipingLink, ref connType);
                    IList<XYZ> endPoints2 = GetPipeHSprinklersPoint(originPoint2[0], originPoint2[1], PipingLink, ref connType2);
                    // The two foot points on the pipe must coincide. Otherwise no cross is
                    // possible and nothing is built.
                    if (endPoints != null && endPoints.Count > 1 && endPoints2 != null && endPoints2.Count > 1 && endPoints[0].IsAlmostEqualTo(endPoints2[0]))
                    {
                        //第一段
                        Pipe madePipe = doc.Create.NewPipe(endPoints[1], sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe);
                        //第二段
                        Pipe spPipe1 = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints[0], endPoints[1]);
                        PipeSetParameter(sprinklersconn, spPipe1);

                        Pipe madePipe2 = doc.Create.NewPipe(endPoints2[1], sprinklersconn2, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn2, madePipe2);
                        //第二段
                        Pipe spPipe2 = WelviVio.Revit.HYRevitTools.NewPipe(PipingLink.Piping, endPoints2[0], endPoints2[1]);
                        PipeSetParameter(sprinklersconn2, spPipe2);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        var newPipeLink = new WelviVio.Revit.HYPiping<Pipe>(spPipe1);
                        var newPlPipe2 = new WelviVio.Revit.HYPiping<Pipe>(madePipe2);
                        var newPipeLink2 = new WelviVio.Revit.HYPiping<Pipe>(spPipe2);


                        //弯头
                        doc.Create.NewElbowFitting(newPlPipe.GetAppropriateConnector(endPoints[1]), newPipeLink.GetAppropriateConnector(endPoints[1]));
                        doc.Create.NewElbowFitting(newPlPipe2.GetAppropriateConnector(endPoints2[1]), newPipeLink2.GetAppropriateConnector(endPoints2[1]));

                        // The split happens once at the shared point, and the two second segments
                        // become the cross's side outlets.
                        var pp = PipingLink.Separate(endPoints[0]);
                        doc.Regenerate();
                        if (pp != null)
                        {
                            var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);


                            doc.Create.NewCrossFitting(PipingLink.GetAppropriateConnector(endPoints[0]), pipeSublink.GetAppropriateConnector(endPoints[0]), newPipeLink.GetAppropriateConnector(endPoints[0]), newPipeLink2.GetAppropriateConnector(endPoints[0]));
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                }

                subTran.Commit();
                return flag;
            }
            catch (Exception ex)
            {
                flag = false;
                throw ex;
            }
            finally
            {
                TransactionStatus fStatus = TransactionStatus.Uninitialized;
                fStatus = subTran.GetStatus();
                if (null != subTran && TransactionStatus.Committed != fStatus)
                {
                    subTran.RollBack();
                }
            }
        }
    }
}
