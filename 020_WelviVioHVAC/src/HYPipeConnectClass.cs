/*
 * Joins Revit water pipes with fittings. It creates cross fittings at the point where two pipe
 * runs intersect. It also classifies pairs of pipes by relative position and connects each pair
 * with a transition, elbows, tees, a cross or short bridging pipes. The public entry points check
 * how many pipes there are and order them with helpers elsewhere in the partial class.
 * PipesConnect then walks the ordered list two at a time, and each bool entry point hands the
 * resulting pipes back through the caller's list. It also has private readers for pipe diameter
 * and duct width and height, and a routine that copies writable parameter values from one pipe to
 * another inside its own sub-transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using System.Windows.Forms;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Attributes;
using RDB = Autodesk.Revit.DB;
using RDBPlumbing = Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.ApplicationServices;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {

        /// <summary>
        /// 添加四通
        /// </summary>
        /// <param name="pipes">前4根是拾取到的水管</param>
        /// <returns></returns>
        public bool NewCrossFitting(ref IList<Pipe> pipes)
        {
            // Stays false unless every check passes and the cross fitting is actually created.
            bool IsNewSuccess = false;
            // Declared outside the try so the finally block can roll it back when an exception
            // leaves it uncommitted.
            Autodesk.Revit.DB.SubTransaction trans = null;
            try
            {
                // The first four pipes are the picked ones, so fewer than four is rejected at
                // once; the catch turns this into a false result.
                if (pipes.Count < 4)
                {
                    throw new System.ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;
                IList<Pipe> eightPipes = new List<Pipe>();
                // OrderPipePosition arranges the picked pipes into the slot order used below:
                // slots 0 and 1 are one run, and slots 2 and 3 are the run crossing it.
                eightPipes = OrderPipePosition(pipes);
                HYPiping<Pipe> hyPipe1 = new HYPiping<Pipe>(eightPipes[0]);
                HYPiping<Pipe> hyPipe2 = new HYPiping<Pipe>(eightPipes[1]);
                HYPiping<Pipe> hyPipe3 = new HYPiping<Pipe>(eightPipes[2]);
                HYPiping<Pipe> hyPipe4 = new HYPiping<Pipe>(eightPipes[3]);
                HYPiping<Pipe> newPipe1 = null;
                HYPiping<Pipe> newPipe2 = null;

                // Splitting pipes and placing the fitting happen inside one sub-transaction, so a
                // failure part-way rolls back every change made here.
                trans = new Autodesk.Revit.DB.SubTransaction(doc);
                trans.Start();

                // The crossing point of the two runs, found with a tolerance of 0.03 (looser than
                // the 0.001 used by the pick-point overload); when there is none, nothing is
                // changed, the transaction still commits and the result is false.
                XYZ insPoint = hyPipe1.IntersectionPoint(hyPipe3.Piping, 0.03);
                if (insPoint != null)
                {
                    // Both slots hold the same pipe, as when PipesConnect passes one pipe twice,
                    // so that pipe is cut at the crossing point and the second piece becomes the
                    // opposite leg of the cross.
                    if (hyPipe1.Piping.UniqueId == hyPipe2.Piping.UniqueId)
                    {
                        IList<Pipe> splitPipes = new List<Pipe>();
                        splitPipes = hyPipe1.Separate(insPoint);
                        // After Separate, the original wrapper keeps the first piece and index 1
                        // is taken as the newly created remainder.
                        newPipe1 = new HYPiping<Pipe>(splitPipes[1]);
                    }
                    else if (hyPipe1.IsPipingOnLine(hyPipe2.Piping))
                    {
                        newPipe1 = new HYPiping<Pipe>(hyPipe2.Piping);
                    }
                    // Same split-or-collinear choice as above, applied to the crossing run in
                    // slots 2 and 3.
                    if (hyPipe3.Piping.UniqueId == hyPipe4.Piping.UniqueId)
                    {
                        IList<Pipe> splitPipes = new List<Pipe>();
                        splitPipes = hyPipe3.Separate(insPoint);
                        newPipe2 = new HYPiping<Pipe>(splitPipes[1]);
                    }
                    else if (hyPipe3.IsPipingOnLine(hyPipe4.Piping))
                    {
                        newPipe2 = new HYPiping<Pipe>(hyPipe4.Piping);
                    }
                    if (newPipe1 != null && newPipe2 != null)
                    {
                        // Each of the four pipes must offer its own open connector at the crossing
                        // point; a null connector or one that is already connected blocks the
                        // fitting.
                        Connector connector1 = hyPipe1.GetAppropriateConnector(insPoint);
                        Connector connector2 = newPipe1.GetAppropriateConnector(insPoint);
                        Connector connector3 = hyPipe3.GetAppropriateConnector(insPoint);
                        Connector connector4 = newPipe2.GetAppropriateConnector(insPoint);
                        if (connector1 != null && !connector1.IsConnected && connector2 != null && !connector2.IsConnected && connector3 != null && !connector3.IsConnected && connector4 != null && !connector4.IsConnected)
                        {
                            doc.Create.NewCrossFitting(connector1, connector2, connector3, connector4);
                            IsNewSuccess = true;
                        }
                    }
                    // The caller's list is rewritten with the four legs in the order hyPipe1,
                    // newPipe1, hyPipe3, newPipe2, so callers such as PipesConnect can pick up
                    // pipes created by the split.
                    pipes.Clear();
                    pipes.Add(hyPipe1.Piping);
                    pipes.Add(newPipe1.Piping);
                    pipes.Add(hyPipe3.Piping);
                    pipes.Add(newPipe2.Piping);
                }
                // Regenerating before the commit brings the geometry of the split pipes and the
                // new fitting up to date.
                doc.Regenerate();
                trans.Commit();
                return IsNewSuccess;
            }
            catch (Exception e)
            {
                // Every exception is swallowed and reported as false; the finally block still runs
                // and rolls back the uncommitted sub-transaction.
                IsNewSuccess = false;
                return IsNewSuccess;
            }
            finally
            {
                // Runs on every exit path, but only rolls back when Commit was never reached, that
                // is, after an exception.
                if (null != trans && TransactionStatus.Committed != trans.GetStatus())
                {
                    trans.RollBack();
                }
            }
        }

        /// <summary>
        /// 指定连接点,添加四通
        /// </summary>
        /// <param name="pipe"></param>
        /// <returns></returns>
        public FamilyInstance NewCrossFitting(IList<Pipe> pipes, IList<XYZ> xyzs)
        {
            // Stays null when the two runs do not intersect; in that case the sub-transaction
            // still commits and null is returned without an exception.
            FamilyInstance fi = null;

            Autodesk.Revit.DB.SubTransaction trans = null;
            try
            {
                // Both lists are indexed 0 to 3 in parallel, so each pipe's pick point must be at
                // the same index in xyzs as the pipe is in pipes.
                if (pipes.Count < 4)
                {
                    throw new System.ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;

                // The caller's order is used as given, with no reordering; each wrapper also
                // carries the point where its pipe was picked.
                HYPiping<Pipe> hyPipe1 = new HYPiping<Pipe>(pipes[0], xyzs[0]);
                HYPiping<Pipe> hyPipe2 = new HYPiping<Pipe>(pipes[1], xyzs[1]);
                HYPiping<Pipe> hyPipe3 = new HYPiping<Pipe>(pipes[2], xyzs[2]);
                HYPiping<Pipe> hyPipe4 = new HYPiping<Pipe>(pipes[3], xyzs[3]);
                HYPiping<Pipe> newPipe1 = null;
                HYPiping<Pipe> newPipe2 = null;

                trans = new Autodesk.Revit.DB.SubTransaction(doc);
                trans.Start();

                // This overload requires a tighter crossing tolerance of 0.001.
                XYZ insPoint = hyPipe1.IntersectionPoint(hyPipe3.Piping, 0.001);
                if (insPoint != null)
                {
                    if (hyPipe1.Piping.UniqueId == hyPipe2.Piping.UniqueId)
                    {
                        IList<Pipe> splitPipes = new List<Pipe>();
                        splitPipes = hyPipe1.Separate(insPoint);
                        // The remainder piece is paired with the second pick point, xyzs[1], so
                        // its connector is chosen relative to where the user clicked that leg.
                        newPipe1 = new HYPiping<Pipe>(splitPipes[1], xyzs[1]);
                    }
                    else if (hyPipe1.IsPipingOnLine(hyPipe2.Piping))
                    {
                        newPipe1 = new HYPiping<Pipe>(hyPipe2.Piping, xyzs[1]);
                    }
                    if (hyPipe3.Piping.UniqueId == hyPipe4.Piping.UniqueId)
                    {
                        IList<Pipe> splitPipes = new List<Pipe>();
                        splitPipes = hyPipe3.Separate(insPoint);
                        // Same split rule for the crossing run; the remainder takes the fourth
                        // pick point, xyzs[3].
                        newPipe2 = new HYPiping<Pipe>(splitPipes[1], xyzs[3]);
                    }
                    else if (hyPipe3.IsPipingOnLine(hyPipe4.Piping))
                    {
                        newPipe2 = new HYPiping<Pipe>(hyPipe4.Piping, xyzs[3]);
                    }
                    if (newPipe1 != null && newPipe2 != null)
                    {
                        Connector connector1 = hyPipe1.GetAppropriateConnector(insPoint);
                        Connector connector2 = newPipe1.GetAppropriateConnector(insPoint);
                        Connector connector3 = hyPipe3.GetAppropriateConnector(insPoint);
                        Connector connector4 = newPipe2.GetAppropriateConnector(insPoint);
                        // Unlike the bool overload, failures here are raised as exceptions with
                        // messages for the user, and the catch below rethrows them.
                        if (connector1 != null && !connector1.IsConnected && connector2 != null && !connector2.IsConnected && connector3 != null && !connector3.IsConnected && connector4 != null && !connector4.IsConnected)
                        {
                            fi = doc.Create.NewCrossFitting(connector1, connector2, connector3, connector4);
                        }
                        else
                        {
                            // Raised when any of the four connectors at the crossing is missing or
                            // already connected.
                            throw new Exception("水管已经连接");
                        }
                    }

                    else
                    {
                        // Raised when one of the runs could not be matched to a second leg, either
                        // a split piece or a collinear pipe.
                        throw new Exception("请检查水管位置是否正确");
                    }

                }

                trans.Commit();
                return fi;
            }
            catch (Exception e)
            {
                // The exception is passed on to the caller after the finally block has rolled back
                // the sub-transaction.
                fi = null;
                throw e;
            }
            finally
            {
                if (null != trans && TransactionStatus.Committed != trans.GetStatus())
                {
                    trans.RollBack();
                }
            }

        }

        /// <summary>
        /// 管道连接
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public bool NewBeatchFitting(ref IList<Pipe> pipes)
        {
            // Connects every selected pipe in pairs; the caller's list is replaced with the pipes
            // that take part in the new connections.
            bool IsNewSuccess = false;
            try
            {
                // A null list or fewer than two pipes is rejected; like every other exception
                // here, it ends as a false result rather than escaping.
                if (pipes == null || pipes.Count < 2)
                {
                    throw new System.ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;
                IList<HYPiping<Pipe>> orderPipes = new List<HYPiping<Pipe>>();
                // PipesOrderByType arranges the pipes into consecutive pairs whose order
                // PipesConnect depends on.
                orderPipes = PipesOrderByType(pipes);
                IsNewSuccess = PipesConnect(orderPipes, doc, ref pipes);
                return IsNewSuccess;

            }
            catch (Exception e)
            {
                IsNewSuccess = false;
                return IsNewSuccess;

            }
        }

        /// <summary>
        /// 选择部位部分管道连接
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public bool NewSomeConnect(IList<Pipe> pipes)
        {
            // Starts true, so if ordering leaves fewer than two pipes the method returns true
            // without connecting anything.
            bool IsNewSuccess = true;
            try
            {
                if (pipes == null || pipes.Count < 2)
                {
                    // Unlike NewBeatchFitting, input errors here reach the caller as exceptions
                    // carrying a message.
                    throw new System.Exception("最少选择2根水管");
                }
                Document doc = pipes[0].Document;
                IList<HYPiping<Pipe>> orderPipes = new List<HYPiping<Pipe>>();
                // SomePipesOrderBy may return null or a short list; both cases skip PipesConnect.
                orderPipes = SomePipesOrderBy(pipes);
                if (orderPipes != null && orderPipes.Count > 1)
                {
                    // pipes is passed by ref, so PipesConnect clears it and refills it with the
                    // connected pipes.
                    IsNewSuccess = PipesConnect(orderPipes, doc, ref pipes);
                }
                return IsNewSuccess;
            }
            catch (Exception e)
            {
                IsNewSuccess = false;
                throw e;
            }
        }

        #region 管道管件方法
        /// <summary>
        /// 类型21,求补弯所需的点
        /// </summary>
        /// <param name="hyPipes"></param>
        /// <returns></returns>
        private IList<XYZ> GetPoint21(IList<HYPiping<Pipe>> hyPipes)
        {
            // Returns either three points (two projections and a corner point) or an empty list
            // when the pipes do not offer two facing connectors.
            IList<XYZ> points = new List<XYZ>();
            // One connector from each pipe, the pair facing each other; index 0 belongs to
            // hyPipes[0] and index 1 to hyPipes[1].
            IList<Connector> connArry = hyPipes[0].GetAppropriateConnector(hyPipes[1].Piping);
            //管道连接点
            XYZ connectPoint = null;
            XYZ newPoint = null;
            if (connArry != null && connArry.Count > 1)
            {
                // Checks whether the first pipe is vertical, that is, its end connectors share X
                // and Y within 0.0001; for example, ends (2,3,0) and (2,3,10) give differences of
                // 0 and take this branch.
                if (Math.Abs(hyPipes[0].StartConnector.Origin.X - hyPipes[0].EndConnector.Origin.X) < 0.0001 && Math.Abs(hyPipes[0].StartConnector.Origin.Y - hyPipes[0].EndConnector.Origin.Y) < 0.0001)
                {
                    // Mixes the coordinates of the two connectors: connectors at (1,2,3) and
                    // (4,5,7) give the point (1,5,5), using X from the first, Y from the second
                    // and the Z midway between them.
                    connectPoint = new XYZ(connArry[0].Origin.X, connArry[1].Origin.Y, (connArry[0].Origin.Z + connArry[1].Origin.Z) / 2.0);
                    XYZ projectPoint1 = hyPipes[0].GetProject(connectPoint, true);
                    XYZ projectPoint2 = hyPipes[1].GetProject(connectPoint, true);
                    points.Add(projectPoint1);
                    points.Add(projectPoint2);
                    // The order is the projection on the first pipe, the projection on the second
                    // pipe, then the corner point; case 21 reads indices 0, 1 and 2 in that order.
                    points.Add(connectPoint);

                }
                else
                {
                    // The meeting point is the midpoint of both connectors when both are free;
                    // otherwise it is taken from the connector returned by GetDistanceConnector
                    // for the connected pipe's occupied connector.
                    if (!connArry[0].IsConnected && !connArry[1].IsConnected)
                    {
                        connectPoint = (connArry[0].Origin + connArry[1].Origin) / 2.0;
                    }
                    else if (connArry[0].IsConnected)
                    {
                        connectPoint = hyPipes[0].GetDistanceConnector(connArry[0].Origin).Origin;
                    }
                    else
                    {
                        connectPoint = hyPipes[1].GetDistanceConnector(connArry[1].Origin).Origin;
                    }
                    XYZ projectPoint1 = hyPipes[0].GetProject(connectPoint, true);
                    XYZ projectPoint2 = hyPipes[1].GetProject(connectPoint, true);
                    // The corner takes X and Y from the projection on the second pipe and Z from
                    // the projection on the first, so one new leg runs level with the first pipe
                    // and the other runs straight from the second pipe's projection.
                    newPoint = new XYZ(projectPoint2.X, projectPoint2.Y, projectPoint1.Z);
                    points.Add(projectPoint1);
                    points.Add(projectPoint2);
                    points.Add(newPoint);
                }

            }
            return points;
        }
        #endregion

        #region 管道连接方法
        /// <summary>
        /// 管道连接
        /// </summary>
        /// <param name="orderPipes"></param>
        /// <param name="doc"></param> 
        private bool PipesConnect(IList<HYPiping<Pipe>> orderPipes, Document doc, ref IList<Pipe> pipes)
        {
            // Set to true after the loop has started and handled each pair, whichever case ran,
            // including a type code no case matches.
            bool IsNewSuccess = false;
            // The ref list is cleared first and becomes the output; the entry points pass the
            // caller's input list here, so after the call it holds only the pipes involved in the
            // new fittings.
            pipes.Clear();
            IList<HYPiping<Pipe>> orderPipingPairs = orderPipes;
            if (orderPipingPairs.Count > 1)
            {
                IList<Pipe> newPiping = new List<Pipe>();
                // Reads the list in consecutive pairs (0,1), (2,3) and so on, so the ordering
                // helpers must supply an even number of wrappers.
                for (int i = 0; i < orderPipingPairs.Count; i = i + 2)
                {
                    // Fresh wrappers are built from the underlying pipes so this pair starts
                    // without state left on the ordering wrappers.
                    HYPiping<Pipe> hyPipe1 = new HYPiping<Pipe>(orderPipingPairs[i].Piping);
                    HYPiping<Pipe> hyPipe2 = new HYPiping<Pipe>(orderPipingPairs[i + 1].Piping);
                    // newPiping is a single scratch list reused for every fitting call, so it is
                    // cleared before each new group of pipes is built.
                    newPiping.Clear();
                    IList<HYPiping<Pipe>> currenPipe = new List<HYPiping<Pipe>>();
                    currenPipe.Add(hyPipe1);
                    currenPipe.Add(hyPipe2);
                    List<HYPiping<Pipe>> OrderPipeAll = null;
                    // CheckPipingsPosition returns a code for how the two pipes lie relative to
                    // each other; the case chosen below decides which fittings and bridging pipes
                    // are created.
                    int type = hyPipe1.CheckPipingsPosition(hyPipe2.Piping);    //判断管件类型
                    switch (type)
                    {
                        case 10:
                            // Equal diameters let the two pipes be merged into one; different
                            // diameters get a transition fitting between them instead.
                            if (hyPipe1.Piping.Diameter == hyPipe2.Piping.Diameter)
                            {
                                hyPipe1.Combine(hyPipe2.Piping);
                                pipes.Add(hyPipe1.Piping);
                            }
                            else
                            {
                                newPiping.Add(hyPipe1.Piping);
                                newPiping.Add(hyPipe2.Piping);
                                NewTransitionFitting(newPiping);
                                doc.Regenerate();
                                foreach (var pipings in newPiping)
                                {
                                    pipes.Add(pipings);
                                }
                            }
                            break;
                        case 11:
                            // When two points come back, a bridging pipe is drawn between them;
                            // when there are none, the fallback below joins the pipes with two
                            // elbows.
                            IList<XYZ> Op1points = hyPipe1.GetAppAndEndPoint(hyPipe2.Piping);
                            if (Op1points != null && Op1points.Count > 0)
                            {
                                Pipe newPipeA = null;
                                // If the second point lies on hyPipe1, the bridge takes hyPipe2's
                                // type, meets hyPipe2 with an elbow and meets hyPipe1 with a tee;
                                // the else branch swaps the roles of the two pipes.
                                if (hyPipe1.IsPointOnPipingCurve(Op1points[1]))
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe2.Piping, Op1points[0], Op1points[1]);
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe2.Piping);
                                    NewElbowFitting(newPiping);
                                    pipes.Add(hyPipe2.Piping);
                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    // The pipe the bridge tees into is listed twice, the same way
                                    // NewCrossFitting is given each crossed pipe twice; the list
                                    // is passed by ref and read back afterwards to report the
                                    // pipes.
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(hyPipe1.Piping);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                                else
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe1.Piping, Op1points[0], Op1points[1]);

                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe1.Piping);
                                    NewElbowFitting(newPiping);
                                    pipes.Add(hyPipe1.Piping);

                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(hyPipe2.Piping);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                            }
                            else
                            {
                                IList<Connector> conns = hyPipe1.GetAppropriateConnector(hyPipe2.Piping);
                                if (conns != null && conns.Count > 1)
                                {
                                    // The midpoint of the two facing connectors is projected onto
                                    // each pipe, and a new pipe between the two projections is
                                    // joined to each original pipe by an elbow.
                                    XYZ originPoint = (conns[0].Origin + conns[1].Origin) / 2.0;
                                    XYZ projectPt1 = hyPipe1.GetProject(originPoint, true);
                                    XYZ projectPt2 = hyPipe2.GetProject(originPoint, true);
                                    Pipe newPt = HYRevitTools.NewPipe(hyPipe1.Piping, projectPt1, projectPt2);
                                    HYPiping<Pipe> piping = new HYPiping<Pipe>(newPt);
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(piping.Piping);
                                    NewElbowFitting(newPiping);
                                    // Regenerating after the first elbow updates the connectors
                                    // before the bridging pipe is used again for the second elbow.
                                    doc.Regenerate();
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                    newPiping.Clear();
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(piping.Piping);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(hyPipe2.Piping);
                                }
                            }
                            break;
                        case 12:
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(hyPipe2.Piping);
                            // The two pipes are joined directly with one elbow and no new pipe.
                            NewElbowFitting(newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            break;
                        case 13:
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(hyPipe2.Piping);
                            // GetPointOnPipe may return a third pipe for the tee; when it returns
                            // null, the tee call receives only the two original pipes.
                            Pipe newPipe3 = GetPointOnPipe(newPiping);
                            if (newPipe3 != null)
                            {
                                newPiping.Add(newPipe3);
                            }
                            NewTeeFitting(ref newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            break;
                        case 14:
                            // Each pipe is listed twice so NewCrossFitting finds matching
                            // UniqueIds in slots 0/1 and 2/3 and cuts both pipes at their crossing
                            // point.
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(hyPipe2.Piping);
                            newPiping.Add(hyPipe2.Piping);
                            // The bool result is not read; the four legs that NewCrossFitting
                            // writes back into newPiping are what get reported.
                            NewCrossFitting(ref newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            break;
                        case 20:
                            // Same build as case 11, except the two points come from
                            // GetEndAndInsPoint on the pair rather than from GetAppAndEndPoint.
                            IList<XYZ> Op2points = GetEndAndInsPoint(currenPipe);
                            if (Op2points != null && Op2points.Count > 0)
                            {
                                Pipe newPipeA = null;
                                if (hyPipe1.IsPointOnPipingCurve(Op2points[1]))
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe2.Piping, Op2points[0], Op2points[1]);
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe2.Piping);
                                    NewElbowFitting(newPiping);
                                    pipes.Add(hyPipe2.Piping);
                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(hyPipe1.Piping);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                                else
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe1.Piping, Op2points[0], Op2points[1]);
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe1.Piping);
                                    NewElbowFitting(newPiping);
                                    pipes.Add(hyPipe1.Piping);
                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(hyPipe2.Piping);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                            }
                            else
                            {
                                // Fallback with two elbows and a bridging pipe, as in case 11;
                                // here hyPipe1 is reported alone and the second elbow's list is
                                // reported whole.
                                IList<Connector> conns = hyPipe1.GetAppropriateConnector(hyPipe2.Piping);
                                if (conns != null && conns.Count > 1)
                                {
                                    XYZ originPoint = (conns[0].Origin + conns[1].Origin) / 2.0;
                                    XYZ projectPt1 = hyPipe1.GetProject(originPoint, true);
                                    XYZ projectPt2 = hyPipe2.GetProject(originPoint, true);
                                    Pipe newPt = HYRevitTools.NewPipe(hyPipe1.Piping, projectPt1, projectPt2);
                                    HYPiping<Pipe> piping = new HYPiping<Pipe>(newPt);
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(piping.Piping);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(hyPipe1.Piping);

                                    newPiping.Clear();
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(piping.Piping);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                            }
                            break;
                        case 21:
                            IList<XYZ> Op3points = hyPipe1.GetAppAndEndPoint(hyPipe2.Piping);
                            if (Op3points != null && Op3points.Count > 0)
                            {
                                // A corner point with X and Y from the second point and Z from the
                                // first; new pipe A runs from the first point to the corner and
                                // new pipe B from the second point to the corner.
                                XYZ point = new XYZ(Op3points[1].X, Op3points[1].Y, Op3points[0].Z);
                                Pipe newPipeA = null;
                                Pipe newPipeB = null;
                                if (hyPipe1.IsPointOnPipingCurve(Op3points[1]))
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe2.Piping, Op3points[0], point);
                                    newPipeB = HYRevitTools.NewPipe(hyPipe2.Piping, Op3points[1], point);
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(newPipeA);
                                    // The chain is an elbow from the outer pipe to A, an elbow
                                    // from A to B, then a tee where B meets the other pipe; each
                                    // regenerate updates the connectors before the next fitting
                                    // uses them.
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(hyPipe2.Piping);

                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(newPipeB);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(newPipeB);

                                    newPiping.Clear();
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(newPipeB);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                                else
                                {
                                    newPipeA = HYRevitTools.NewPipe(hyPipe1.Piping, Op3points[0], point);
                                    newPipeB = HYRevitTools.NewPipe(hyPipe1.Piping, Op3points[1], point);
                                    newPiping.Add(hyPipe1.Piping);
                                    newPiping.Add(newPipeA);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(hyPipe1.Piping);

                                    newPiping.Clear();
                                    newPiping.Add(newPipeA);
                                    newPiping.Add(newPipeB);
                                    NewElbowFitting(newPiping);
                                    doc.Regenerate();
                                    pipes.Add(newPipeB);

                                    newPiping.Clear();
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(hyPipe2.Piping);
                                    newPiping.Add(newPipeB);
                                    NewTeeFitting(ref newPiping);
                                    foreach (var pipings in newPiping)
                                    {
                                        pipes.Add(pipings);
                                    }
                                }
                            }
                            else
                            {
                                // When GetAppAndEndPoint gives no points, GetPoint21 supplies two
                                // projections and a corner, and the pair is joined by three elbows
                                // through two new pipes.
                                IList<XYZ> Op2ponts = GetPoint21(currenPipe);
                                if (Op2ponts != null && Op2ponts.Count > 0)
                                {
                                    Pipe newPipeA = HYRevitTools.NewPipe(hyPipe1.Piping, Op2ponts[0], Op2ponts[2]);
                                    Pipe newPipeB = HYRevitTools.NewPipe(hyPipe1.Piping, Op2ponts[1], Op2ponts[2]);
                                    // Decides which new pipe starts at hyPipe1: A when the first
                                    // projection lies on hyPipe1's line, otherwise B, so the elbow
                                    // chain runs hyPipe1, A, B, hyPipe2 or hyPipe1, B, A, hyPipe2.
                                    if (hyPipe1.IsPointOnPipingLine(Op2ponts[0]))
                                    {
                                        newPiping.Add(hyPipe1.Piping);
                                        newPiping.Add(newPipeA);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        pipes.Add(hyPipe1.Piping);

                                        newPiping.Clear();
                                        newPiping.Add(newPipeA);
                                        newPiping.Add(newPipeB);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        pipes.Add(newPipeA);

                                        newPiping.Clear();
                                        newPiping.Add(newPipeB);
                                        newPiping.Add(hyPipe2.Piping);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        foreach (var pipings in newPiping)
                                        {
                                            pipes.Add(pipings);
                                        }
                                    }
                                    else
                                    {
                                        newPiping.Add(hyPipe1.Piping);
                                        newPiping.Add(newPipeB);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        pipes.Add(hyPipe1.Piping);

                                        newPiping.Clear();
                                        newPiping.Add(newPipeA);
                                        newPiping.Add(newPipeB);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        pipes.Add(newPipeB);

                                        newPiping.Clear();
                                        newPiping.Add(newPipeA);
                                        newPiping.Add(hyPipe2.Piping);
                                        NewElbowFitting(newPiping);
                                        doc.Regenerate();
                                        foreach (var pipings in newPiping)
                                        {
                                            pipes.Add(pipings);
                                        }
                                    }
                                }
                            }
                            break;
                        case 22:
                            // GetNewPipe builds two new pipes for the pair; index 0 is joined to
                            // hyPipe1 and index 1 to hyPipe2.
                            OrderPipeAll = GetNewPipe(currenPipe, doc);
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(OrderPipeAll[0].Piping);
                            NewElbowFitting(newPiping);
                            pipes.Add(hyPipe1.Piping);
                            newPiping.Clear();
                            newPiping.Add(hyPipe2.Piping);
                            newPiping.Add(OrderPipeAll[1].Piping);
                            NewElbowFitting(newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            break;
                        case 23:
                            OrderPipeAll = GetNewPipe(currenPipe, doc);
                            // The tee goes on whichever side has new pipe 0 ending on hyPipe1's
                            // curve, and the other side gets an elbow; the else branch puts the
                            // elbow at hyPipe1 and the tee at hyPipe2.
                            if (hyPipe1.IsPointOnPipingCurve(OrderPipeAll[0].StartConnector.Origin) || hyPipe1.IsPointOnPipingCurve(OrderPipeAll[0].EndConnector.Origin))
                            {
                                newPiping.Add(hyPipe1.Piping);
                                newPiping.Add(hyPipe1.Piping);
                                newPiping.Add(OrderPipeAll[0].Piping);
                                NewTeeFitting(ref newPiping);
                                foreach (var pipings in newPiping)
                                {
                                    pipes.Add(pipings);
                                }
                                newPiping.Clear();
                                newPiping.Add(hyPipe2.Piping);
                                newPiping.Add(OrderPipeAll[1].Piping);
                                NewElbowFitting(newPiping);
                            }
                            else
                            {
                                newPiping.Add(hyPipe1.Piping);
                                newPiping.Add(OrderPipeAll[0].Piping);
                                NewElbowFitting(newPiping);
                                newPiping.Clear();
                                newPiping.Add(hyPipe2.Piping);
                                newPiping.Add(hyPipe2.Piping);
                                newPiping.Add(OrderPipeAll[1].Piping);
                                NewTeeFitting(ref newPiping);
                                foreach (var pipings in newPiping)
                                {
                                    pipes.Add(pipings);
                                }
                            }
                            break;
                        case 24:
                            OrderPipeAll = GetNewPipe(currenPipe, doc);
                            // Both original pipes receive a tee, each fed by its own new pipe from
                            // GetNewPipe.
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(hyPipe1.Piping);
                            newPiping.Add(OrderPipeAll[0].Piping);
                            NewTeeFitting(ref newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            newPiping.Clear();
                            newPiping.Add(hyPipe2.Piping);
                            newPiping.Add(hyPipe2.Piping);
                            newPiping.Add(OrderPipeAll[1].Piping);
                            NewTeeFitting(ref newPiping);
                            foreach (var pipings in newPiping)
                            {
                                pipes.Add(pipings);
                            }
                            break;
                    }
                    IsNewSuccess = true;
                }
            }
            else
            {
                // Reached when the ordering left at most one pipe, so no pair could be formed.
                throw new Exception("没有找到适合的管道匹配类型，或者管道已连接。");
            }
            return IsNewSuccess;
        }




        #endregion


        #region 获取管径、风管宽高的方法
        /// <summary>
        /// 获取水管管径
        /// </summary>
        /// <param name="pipe">待获取管径的水管</param>
        private Double getPipeDiameter(Pipe pipe)
        {
            Double pipeDiameter = 0;
            // Reads the built-in diameter parameter as a double in Revit's internal length units,
            // with no conversion.
            pipeDiameter = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble();
            return pipeDiameter;
        }
        /// <summary>
        /// 获取风管的高度
        /// </summary>
        /// <param name="duct">需要获取高度的管道</param>
        private Double getDuctHeight(Duct duct)
        {
            Double ductHeight = 0;
            // The duct is wrapped only so its start connector's shape can be checked.
            HYPiping<Duct> hyduct = new HYPiping<Duct>(duct);
            // Round ducts have no separate height, so their diameter is returned; for example, a
            // round duct of diameter 0.5 reports a height of 0.5.
            if (hyduct.StartConnector.Connector.Shape == ConnectorSharp.Round)
            {
                ductHeight = duct.Diameter;
            }
            else
            {
                ductHeight = duct.Height;
            }
            return ductHeight;
        }
        /// <summary>
        /// 获取风管的宽度
        /// </summary>
        /// <param name="duct">需要获取宽度的管道</param>
        private Double getDuctWidth(Duct duct)
        {
            Double ductWidth = 0;
            HYPiping<Duct> hyduct = new HYPiping<Duct>(duct);
            // Same shape check as getDuctHeight, so a round duct reports the same value for width
            // and height.
            if (hyduct.StartConnector.Connector.Shape == ConnectorSharp.Round)
            {
                ductWidth = duct.Diameter;
            }
            else
            {
                ductWidth = duct.Width;
            }
            return ductWidth;
        }
        #endregion
        #region 利用参数转换复制水管参数

        /// <summary>
        /// 参数转换函数
        /// </summary>
        /// <param name="sourcePipe">参数来源水管</param>
        /// <param name="newPipe">接收参数的水管</param>
        /// <param name="document">所在文档</param>
        private static void ParameterConvert(Pipe sourcePipe, Pipe newPipe, Document document)
        {
            // Runs in its own sub-transaction, so a document transaction must already be open when
            // this is called.
            SubTransaction _subTransaction = new SubTransaction(document);
            _subTransaction.Start();
            // Goes through the target pipe's parameters and looks up each one on the source by the
            // same definition.
            foreach (Parameter np in newPipe.Parameters)
            {
                // A parameter the source pipe does not carry keeps the new pipe's own value.
                if (sourcePipe.get_Parameter(np.Definition) == null)
                {
                    continue;
                }
                switch (np.StorageType)
                {
                    case StorageType.Double:
                        // Doubles are copied unless the parameter is read-only or its id equals
                        // -1114132, which is always left unchanged.
                        if (np.Id.IntegerValue != -1114132 && !np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsDouble());
                        }
                        break;
                    case StorageType.ElementId:
                        np.AsElementId();
                        // Element-id values such as type or system references are copied whenever
                        // the target parameter is writable.
                        if (!np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsElementId());
                        }
                        break;
                    case StorageType.Integer:
                        if (!np.IsReadOnly)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsInteger());
                        }
                        break;
                    case StorageType.String:
                        // Strings are copied only for shared parameters, so built-in and project
                        // text values on the new pipe keep their own values.
                        if (!np.IsReadOnly && np.IsShared)
                        {
                            np.Set(sourcePipe.get_Parameter(np.Definition).AsString());
                        }
                        break;
                }
            }
            // A commit that ends in an error status is followed by a rollback, so none of the
            // partial copies remain.
            if (_subTransaction.Commit() == TransactionStatus.Error)
            {
                _subTransaction.RollBack();
            }
        }
        #endregion
    }
}
