/*
 * Builds pipe fittings and routes in a Revit document: take-offs, elbows, transitions, tees and
 * crosses, joins from a pipe to sprinklers or equipment, and raised or lowered runs around an
 * obstacle. Most methods wrap the pipes in HYPiping helpers, find where their centre lines meet
 * and which connector faces that point, then call the Document.Create fitting methods. Many open a
 * SubTransaction that commits on success and is rolled back in a finally block otherwise, so a
 * Transaction must already be running. The batch sprinkler routine chains into the tee, take-off
 * and cross methods, carrying pipe and end point by ref, and pipeConnectType chooses tee or
 * take-off there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using WelviVio.LIB;
using WelviVio.Revit;
using System.Windows.Forms;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Revit = WelviVio.Revit;
using Autodesk.Revit.Attributes;
using Microsoft.Win32;
using System.Drawing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.DataModel;
using Autodesk.Revit.DB.Architecture;
using System.Runtime.CompilerServices;
using WelviVio.HVAC;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 水管连接类
    /// </summary>
    public partial class HYPipeConnect
    {
        /// <summary>
        /// Chooses how the sprinkler loops join a sprinkler to the main: 1 uses the tee methods,
        /// which split the main and let the walk follow the remaining piece; any other value uses
        /// the take-off methods, which leave the main whole. PipeConnectHSprinklersByRectangle
        /// overwrites it from its connectType argument before the loops read it, so the 1 set here
        /// holds only until that method runs.
        /// </summary>
        private int pipeConnectType=1;

        private IList<Pipe> listEquipmentLastPipe = new List<Pipe>();
        
        public HYPipeConnect()
        {

        }

        /// <summary>
        /// Joins two pipes with a take-off. The crossing of their centre lines is found, the pipe
        /// whose own curve holds that point hosts the fitting, and the other pipe gives the
        /// connector that faces the point. Only pipes[0] and pipes[1] are used. The main pipe is
        /// tested first, so when the point lies on both curves pipes[0] is the host. Every
        /// exception, including the count check below, ends in the catch and gives false, so a
        /// false result does not tell which step failed.
        /// </summary>
        public bool NewTakeOffFitting(IList<Pipe> pipes)
        {
           bool outcome = false;
           try
           {
               // Fewer than two pipes raises ArgumentNullException, which the catch at the end
               // turns into false; a null list fails on Count and ends the same way.
               if (pipes.Count < 2)
               { throw new ArgumentNullException("Pipe", "is null"); }

               Document doc = pipes[0].Document;

               HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0]);
               HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1]);

               XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping);

               // A null point means no meeting of the two lines was found; nothing is created and
               // false is returned.
               if (interPoint != null)
               {
                   if (mainPipe.IsPointOnPipingCurve(interPoint))
                   {
                       doc.Create.NewTakeoffFitting(branchPipe.GetAppropriateConnector(interPoint), mainPipe.Piping);
                       outcome = true;
                   }
                   else if (branchPipe.IsPointOnPipingCurve(interPoint))
                   {
                       doc.Create.NewTakeoffFitting(mainPipe.GetAppropriateConnector(interPoint), branchPipe.Piping);
                       outcome = true;
                   }
               }

               return outcome;
           }
           catch (Exception)
           {
               outcome = false;
               return outcome;
           }
            
        }

        /// <summary>
        /// 创建188号三通
        /// </summary>
        /// <param name="pipes"></param>
        /// <param name="xyzs"></param>
        /// <returns></returns>
        public FamilyInstance NewTakeOffFitting(IList<Pipe> pipes,IList<XYZ> xyzs)
        {
            // Same placement as the bool overload, but each pipe is wrapped together with the
            // point picked on it and the created take-off is returned. Host and connector are
            // chosen the same way: the pipe whose curve holds the crossing hosts, the main pipe
            // tested first. Any exception, including fewer than two pipes or points, is caught and
            // the result is null; null also comes back when no crossing point is found.
            FamilyInstance outcome = null;

            try
            {
                if (pipes.Count < 2 || xyzs.Count < 2)
                { throw new ArgumentNullException("Pipe or XYZ", "is null"); }

                Document doc = pipes[0].Document;

                // Each HYPiping is built with the point picked on that pipe, taken from xyzs at
                // the same index; points past index 1 are not read.
                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0], xyzs[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1], xyzs[1]);

                XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping);

                if (interPoint != null)
                {
                    // tempPipe is the host that keeps running through the point and conn the other
                    // pipe's connector facing it; the branch below that matches fills them, the
                    // main pipe tested first.
                    Pipe tempPipe = null;
                    Connector conn = null;

                    if (mainPipe.IsPointOnPipingCurve(interPoint))
                    {
                        tempPipe=mainPipe.Piping;
                        conn=branchPipe.GetAppropriateConnector(interPoint);
                    }
                    else if (branchPipe.IsPointOnPipingCurve(interPoint))
                    {
                        tempPipe=branchPipe.Piping;
                        conn=mainPipe.GetAppropriateConnector(interPoint);
                    }

                    outcome=doc.Create.NewTakeoffFitting(conn, tempPipe);
   
                }

                return outcome;
            }
            catch (Exception)
            {
                outcome = null;
                return outcome;
            }

        }
        /// <summary>
        /// Connects two pipe pieces to the family instances listed in fi, which sit in a gap
        /// between them at intersectionPoint. It gathers the free piping connectors of those
        /// instances, joins each piece's connector facing the point to the free connector nearest
        /// to it, then moves the instances and the second piece a tiny step and straight back.
        /// PipeRoundBeam calls it after cutting the middle out of a raised run and moving the
        /// copied elements to its midpoint. No transaction is opened here and no exception is
        /// caught.
        /// </summary>
        public void NewDuctAccessory(List<HYPiping<Pipe>> pipings, XYZ intersectionPoint, ICollection<ElementId> fi,Document doc)
        {
            // Fewer than two pipings throws at once; with no catch here the exception reaches the
            // caller, where PipeRoundBeam's finally block rolls back.
            if (pipings.Count<2)
            { throw new ArgumentNullException("Duct is null"); }
                HYPiping<Pipe> Pipe1 = pipings[0];
                HYPiping<Pipe> pipe2 = pipings[1];
            ConnectHelper cHelper=new ConnectHelper();
            // GetCloseConnector is asked for each piece's connector nearest the accessory point,
            // the end that faces the gap.
            Connector pipeConnector1 = Pipe1.GetCloseConnector(intersectionPoint);
            Connector pipeConnector2 = pipe2.GetCloseConnector(intersectionPoint);

            ConnectorSetIterator csi = null;

            IList<Connector> freeConnectors = new List<Connector>();
            // With fi empty, freeConnectors stays empty and the nearest-connector search below
            // throws, because it indexes into an empty list.
            if (fi.Count > 0)
            {
                FamilyInstance accessory;
                int count = 0;
                foreach (ElementId eid in fi)
                {
                    // Each id must resolve to a family instance with an MEP model; the cast result
                    // is used without a null check.
                    accessory = doc.GetElementById(eid) as FamilyInstance;
                    csi = accessory.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                    count = 0;
                    while (csi.MoveNext())
                    {
                        count++;
                        Connector connector = csi.Current as Connector;
                        // A connector is kept only if it is free, of the piping domain and not
                        // already collected, so a duct or electrical connector on the accessory is
                        // not offered to a pipe.
                        if (connector != null && !connector.IsConnected && !freeConnectors.Contains(connector) && connector.Domain == Domain.DomainPiping)
                        {
                            freeConnectors.Add(connector);
                        }
                        // count is reset for each accessory, so at most the first 11 connectors of
                        // an instance are looked at; an instance with 12 connectors has its last
                        // one skipped.
                        if (count>10)
                        {
                            break; 
                        }
                    }
                }
            }
            // Each pipe connector is matched with the free accessory connector whose origin is
            // closest to its own origin.
            Connector nearestConnector1 = getthenearstConnector(pipeConnector1, freeConnectors);
            Connector nearestConnector2 = getthenearstConnector(pipeConnector2, freeConnectors);

            XYZ directionvector = null;
            // The unit vector from the second piece's connector to the first's sets the direction
            // of the tiny moves below; its sign does not matter because each move is undone.
            directionvector = (pipeConnector1.Origin - pipeConnector2.Origin).Normalize();
            
            pipeConnector1.ConnectTo(nearestConnector1);
            doc.Regenerate();
            pipeConnector2.ConnectTo(nearestConnector2);
            doc.Regenerate();

            // Each move of 0.000001 ft is followed by the same move reversed, so the accessories
            // and the second piece end where they started; both pairs run after the connections
            // are made and before the final Regenerate.
            ElementTransformUtils.MoveElements(doc, fi, directionvector * 0.000001);
            ElementTransformUtils.MoveElements(doc, fi, -1 * directionvector * 0.000001);
            ElementTransformUtils.MoveElement(doc, pipe2.Piping.Id, directionvector * 0.000001);
            ElementTransformUtils.MoveElement(doc, pipe2.Piping.Id, -1 * directionvector * 0.000001);

            doc.Regenerate();
        }

        /// <summary>
        /// Returns the element of list whose origin lies closest to conn's origin. Distances are
        /// stored in the same order as list and FindIndex returns the first index equal to the
        /// minimum, so ties go to the earlier connector: distances 2.0, 0.5, 0.5 give index 1. The
        /// minimum is recomputed inside the predicate for each element checked. An empty list makes
        /// FindIndex return -1, and ElementAt then throws ArgumentOutOfRangeException.
        /// </summary>
        public Connector getthenearstConnector(Connector conn,IList<Connector> list)
        {
            Connector connector = null;
            List<double> doublelist = new List<double>();
            foreach (Connector tconn in list)
            {
                doublelist.Add(conn.Origin.DistanceTo(tconn.Origin));
            }
            int index = doublelist.FindIndex(a => a == doublelist.Min());
            connector = list.ElementAt(index);
            return connector;
        }

        /// <summary>
        /// Joins two pipes that should meet at a corner with an elbow. Their crossing is looked for
        /// with a 0.03 tolerance argument, each pipe's connector facing that point is taken, and
        /// the elbow is placed only when both connectors exist and are free. The document is
        /// regenerated whether or not an elbow was made. Exceptions are swallowed and give false.
        /// PipeRoundBeam, GetNewPipe and the equipment route builder call this overload and ignore
        /// its result, so a missed elbow there leaves the pipes unjoined without an error.
        /// </summary>
        public bool NewElbowFitting(IList<Pipe> pipes)
        {
            bool outcome = false;

            try
            {
                if (pipes.Count < 2)
                { throw new ArgumentNullException("Pipe", "is null"); }

                Document doc = pipes[0].Document;

                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1]);

                XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping,0.03);

                if (interPoint != null)
                {
                    Connector connector1 = mainPipe.GetAppropriateConnector(interPoint);
                    Connector connector2 = branchPipe.GetAppropriateConnector(interPoint);

                    // An end already joined to something is left as it is, and the method returns
                    // false with nothing placed.
                    if (connector1 != null && connector2 != null
                        && !connector1.IsConnected && !connector2.IsConnected)
                    {
                        doc.Create.NewElbowFitting(connector1, connector2);
                        outcome = true;
                    }
                }
                doc.Regenerate();
                return outcome;
            }
            catch (Exception)
            {
                outcome = false;
                return outcome;
            }
        }


        /// <summary>
        /// No transaction is opened and nothing is caught here, so the caller's transaction holds
        /// the new pipe and sees any exception. pipes needs at least two entries, and pnt should be
        /// a plan point both pipe lines pass over. The new pipe is returned.
        /// </summary>
        public Pipe CreatVertailPipe(IList<Pipe> pipes, XYZ pnt)
        {
            XYZ xyz1 = OnPipeIntersectionPoint(pipes[0], pnt);
            XYZ xyz2 = OnPipeIntersectionPoint(pipes[1], pnt);
            // The new pipe rises from the first pipe's point above or below pnt to the second's,
            // and then takes the first pipe's diameter.
            Pipe newPipe = pipes[0].NewPipe(xyz1, xyz2);

            Parameter para = pipes[0].get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);

            double pipedDia = para.AsDouble();
            para = newPipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            para.Set(pipedDia);
            return newPipe;
        }

        /// <summary>
        /// 通过给定的坡度改变丢失的管道
        /// </summary>
        /// <param name="pipe"></param>
        /// <returns></returns>
        public Pipe GetNewPipe(Pipe pipe, XYZ InterPnt)
        {
            // Moves one end of a pipe to InterPnt, the joint point from the slope calculations,
            // keeps the other end, and hands both ends to ChangePipeSlop. newPipe starts as the
            // given pipe and is passed by ref, so ChangePipeSlop may replace it, and the caller
            // should use the returned pipe. With both ends free at (0,0,0) and (10,0,0) and
            // InterPnt at (8,0,-0.1), the end is 2 ft away and the start 8 ft, so the end moves to
            // InterPnt.
            Pipe newPipe = pipe;
            HYPiping<Pipe> myPipe = new HYPiping<Pipe>(pipe);
            Connector startCon = myPipe.StartConnector.Connector;
            Connector endCon = myPipe.EndConnector.Connector;
            XYZ startPnt = myPipe.StartConnector.Origin;
            XYZ endPnt = myPipe.EndConnector.Origin;


            // With both ends free, the end nearer the intersection moves to it; with one end
            // connected, the opposite end moves so the connected end stays in place. If both ends
            // are connected, the start stays in place and only the end moves.
            if (!startCon.IsConnected && !endCon.IsConnected)
            {
                if (InterPnt.DistanceTo(startPnt) < InterPnt.DistanceTo(endPnt))
                {
                    startPnt = InterPnt;
                }
                else
                {
                    endPnt = InterPnt;
                }
            }
            else
            {
                if (startCon.IsConnected)
                {
                    endPnt = InterPnt;
                }
                else if (endCon.IsConnected)
                {
                    startPnt = InterPnt;
                }
            }


            //有一个端口连接的
            HYRevitTools.ChangePipeSlop(ref newPipe, startPnt, endPnt);
            return newPipe;
        }
        /// <summary>
        /// 对四通的被分割管道进行打断后，在进行连接，其中返回的重建后的管道连接端口
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public IList<Connector> CreatSlopPipe(IList<Pipe> pipes)
        {
            // Frees the given pipes from whatever they are joined to and returns the outside
            // connectors they were joined to, so CreatConnPipe can later attach rebuilt pipes to
            // them. For each connected connector its partner is fetched with GetConnectConnector,
            // the link is broken and the partner stored; the list follows pipe order, then each
            // pipe's connector order. Pipes with no connections add nothing, so an empty list
            // means nothing was joined.
            Connector conn01 = null;
            Connector conn02 = null;

            IList<Connector> conList = new List<Connector>();
            foreach (Pipe pipe in pipes)
            {
                foreach (Connector temConn in pipe.ConnectorManager.Connectors)
                {
                    if (temConn.IsConnected)
                    {
                        conn01 = temConn;
                        conn02 = conn01.GetConnectConnector();
                        conn01.DisconnectFrom(conn02);
                        //管道外部独立的端口
                        conList.Add(conn02);
                    }
                }
            }
            return conList;

        }
        /// <summary>
        /// 添加新的管段段连接
        /// </summary>
        /// <param name="pipeConn"></param>
        /// <param name="pipe"></param>
        public void CreatConnPipe(IList<Connector> listConn, IList<Pipe> pipes)
        {
            // Reattaches the outside connectors saved by CreatSlopPipe to whichever end of the new
            // pipes sits at the same place. A pair is joined when the origins are almost equal, or
            // when the saved origin scaled by 0.99 or 1.001 lands on the pipe end. The scaling is
            // about the model origin, so its reach grows with distance: a saved point at (100,0,0)
            // scaled by 0.99 gives (99,0,0), 1 ft away, while near the model origin the reach is
            // tiny.
            foreach (Pipe pipe in pipes)
            {
                foreach (Connector pipeConn in listConn)
                {
                    foreach (Connector conn in pipe.ConnectorManager.Connectors)
                    {
                        //相同点 
                        if (pipeConn.Origin.IsAlmostEqualTo(conn.Origin))
                        {
                            //创建管道间的连接
                            pipeConn.ConnectTo(conn);
                        }
                        //offset1/offset2
                        if ((pipeConn.Origin * (0.99)).IsAlmostEqualTo(conn.Origin) ||
                            (pipeConn.Origin * (1.001)).IsAlmostEqualTo(conn.Origin))
                        {
                            pipeConn.ConnectTo(conn);
                            continue;
                        }
                    }
                }
            }


        }
        /// <summary>
        /// 翻译完成的管道
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public IList<Pipe> GetSlopElbowPipe(IList<Pipe> pipes, int index)
        {
            // Reshapes two pipes so that they meet in a sloped corner. pipes[index] is the
            // reference and the other of the first two pipes is its partner. The plan crossing is
            // found, its height is set on the reference pipe's slope, and both pipes are rebuilt
            // by ChangePipeSlop from their kept end, element 0 of OrderPipePoint, to that joint.
            // Both rebuilt pipes are returned, reference first; an index other than 0 or 1 gives
            // null with nothing changed. The elbow itself is not placed here.
            IList<Pipe> pipeList = new List<Pipe>();
            if (index != 0 && index != 1)
            {
                return null;
            }
            Document doc = pipes[index].Document;

            IList<XYZ> firstPipePoints = HYRevitTools.GetElementEndPoint(pipes[index]);
            HYLine firstPipelLine = new HYLine(firstPipePoints[0], firstPipePoints[1]);

            int connectIndex = 0;
            // connectIndex is the other of the first two pipes: index 0 pairs with 1 and index 1
            // with 0.
            if (index == 0)
            {
                connectIndex = 1;
            }

            IList<XYZ> secondPipePoints = HYRevitTools.GetElementEndPoint(pipes[connectIndex]);

            // The other pipe raised or lowered to meet this one where they cross in plan.
            Line secondPipeLine = HYRevitTools.getIntersectLine(firstPipelLine.Line, doc.CreatHYLine(secondPipePoints[0], secondPipePoints[1], true));
            XYZ tempPoint = firstPipelLine.IntersectionPoint(secondPipeLine, true);
            IList<XYZ> topPoints = HYRevitTools.OrderPipePoint(pipes[index], tempPoint);
            IList<XYZ> topPoints2 = HYRevitTools.OrderPipePoint(pipes[connectIndex], tempPoint);
            // GetSlopValue gets the reference pipe's two ordered ends and the plan crossing; its
            // result is added to the height of topPoints[0], so the shared joint sits on the
            // reference pipe's slope rather than at the crossing's own height.
            double slopValue = HYRevitTools.GetSlopValue(topPoints[0], topPoints[1], tempPoint);
            tempPoint = new XYZ(tempPoint.X, tempPoint.Y, topPoints[0].Z + slopValue);//准确的坡度连接端口
            
            Pipe firstPipe = pipes[index];
            Pipe secondPipe = pipes[connectIndex];
            // Both pipes are rebuilt to the same joint, so the partner's slope changes to meet the
            // reference pipe; ChangePipeSlop takes each by ref and the pipes it leaves there are
            // what the list returns.
            HYRevitTools.ChangePipeSlop(ref firstPipe, topPoints[0], tempPoint);
            HYRevitTools.ChangePipeSlop(ref secondPipe, topPoints2[0], tempPoint);
            pipeList.Add(firstPipe);
            pipeList.Add(secondPipe);
            return pipeList;
        }

        /// <summary>
        /// 获取三通处新创建的管道
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public IList<Pipe> GetSlopTeePipe(IList<Pipe> pipes)
        {
            // Prepares a sloped tee: it finds where the two pipes cross in plan, decides which
            // pipe runs through that point, lifts the point onto that pipe's slope, rebuilds the
            // other pipe to end there and splits the through pipe at the point. The list holds the
            // rebuilt branch followed by the two pieces of the split pipe. When the point lies on
            // neither pipe, null is returned before anything changes; when it lies on both, both
            // blocks run and six pipes come back.
            IList<Pipe> pipeList = new List<Pipe>();

            Pipe firstPipe = pipes[0];
            Pipe secondPipe = pipes[1];
            Document doc = firstPipe.Document;
            IList<XYZ> pnts1 = HYRevitTools.GetElementEndPoint(firstPipe);
            HYLine line1 = new HYLine(pnts1[0], pnts1[1]);

            IList<XYZ> pnts2 = HYRevitTools.GetElementEndPoint(secondPipe);
            // The second pipe raised or lowered to meet the first where they cross in plan.
            Line hline2 = HYRevitTools.getIntersectLine(line1.Line, doc.CreatHYLine(pnts2[0], pnts2[1], true));
            HYLine line2 = new HYLine(hline2);

            XYZ pnt = line1.IntersectionPoint(hline2, true);


            bool isOnfirstPipe = line1.IsPointOnLine(pnt);
            bool isOnSecondPipe = line2.IsPointOnLine(pnt);

            // Nothing in the model has been changed yet, so the null return leaves both pipes as
            // they were.
            if (!isOnfirstPipe && !isOnSecondPipe)
            {
                return null;
            }
            XYZ redLine = null;
            HYPiping<Pipe> pipePiping = null;
            IList<Pipe> myPipe = new List<Pipe>();
            //第一个主管断开打断
            if (isOnfirstPipe)
            {

                // redLine is the crossing lifted onto the first pipe's slope; the second pipe is
                // rebuilt from its kept end to it, and the first pipe is cut there, giving the
                // three pipes a tee needs.
                redLine = OnPipeIntersectionPoint(firstPipe, pnt);

                IList<XYZ> firstPipeXYZ = HYRevitTools.OrderPipePoint(secondPipe, pnt);

                HYRevitTools.ChangePipeSlop(ref secondPipe, firstPipeXYZ[0], redLine);
                pipeList.Add(secondPipe);

                pipePiping = new HYPiping<Pipe>(firstPipe);

                // The two pieces come back at indices 0 and 1 and are added in that order after
                // the branch.
                myPipe = pipePiping.Separate(redLine);

                pipeList.Add(myPipe[0]);
                pipeList.Add(myPipe[1]);


            }
            //第二个主管断开打断

            if (isOnSecondPipe)
            {
                // Same steps with the roles swapped: the second pipe is the through pipe and the
                // first is rebuilt as the branch.
                redLine = OnPipeIntersectionPoint(secondPipe, pnt);

                IList<XYZ> firstPipeXYZ = HYRevitTools.OrderPipePoint(firstPipe, pnt);

                HYRevitTools.ChangePipeSlop(ref firstPipe, firstPipeXYZ[0], redLine);
                pipeList.Add(firstPipe);

                pipePiping = new HYPiping<Pipe>(secondPipe);

                myPipe = pipePiping.Separate(redLine);

                pipeList.Add(myPipe[0]);
                pipeList.Add(myPipe[1]);

            }





            return pipeList;
        }


        /// <summary>
        /// 倾斜小管垂线
        /// </summary>
        /// <param name="pipe"></param>
        /// <param name="interPipe"></param>
        /// <returns></returns>
        public XYZ OnPipeIntersectionPoint(Pipe pipe, XYZ interPipe)
        {
            // CreatVertailPipe, GetSlopTeePipe and GetSlopFourPipe use this to turn a plan
            // crossing into a point on a sloped pipe, where a fitting can sit.
            XYZ outcome = null;
            // Curve end 0 and end 1 define the line; the result is its point above or below the
            // given one, on the pipe's slope.
            HYLine HL = new HYLine(pipe.GetElementCurve(0), pipe.GetElementCurve(1));
            outcome = HL.GetVertial(interPipe);
            return outcome;
        }

        /// <summary>
        /// 获取最大管径
        /// </summary>
        /// <param name="listPipe"></param>
        /// <returns></returns>
        public double GetMaxDiameter(IList<Pipe> listPipe)
        {
            // Returns the largest RBS_PIPE_DIAMETER_PARAM value among the pipes, in Revit's
            // internal unit (feet). The first pipe seeds the result and then every pipe, the first
            // included again, is compared: diameters 0.164, 0.328 and 0.262 give 0.328. An empty
            // list returns 0, and a pipe without the parameter throws.
            double outcome = 0;
            int count = 0;
            double temOutcome = 0;
            Parameter para = null;
            foreach (Pipe pipe in listPipe)
            {
                if (count == 0)
                {
                    outcome = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble();
                    count += 1;
                }
                para = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                temOutcome = para.AsDouble();
                outcome = (temOutcome > outcome) ? temOutcome : outcome;

            }
            return outcome;

        }
        /// <summary>
        /// 通过长度进行比较改变坡度
        /// </summary>
        /// <param name="pipes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public IList<Pipe> GetSlopFourPipe(IList<Pipe> pipes, int index)
        {
            // Prepares a sloped cross: the crossing is lifted onto pipes[index]'s slope, the other
            // pipe is rebuilt between points GetSlopPoint gives for it, and both are cut at the
            // lifted point, so four pieces meet at one height. The list holds the first pipe's two
            // pieces, then the second's. An index other than 0 or 1, or no crossing, returns null
            // before anything changes.
            IList<Pipe> pipeList = new List<Pipe>();
            if (index != 0 && index != 1)
            {
                return null;
            }
            int connectIndex = 0;
            if (index == 0)
            {
                connectIndex = 1;
            }
            //小的管道
            Pipe firstPipe = pipes[index];
            //长的管道
            Pipe secondPipe = pipes[connectIndex];
            Document doc = firstPipe.Document;
            IList<XYZ> pnts1 = HYRevitTools.GetElementEndPoint(firstPipe);
            HYLine line1 = new HYLine(pnts1[0], pnts1[1]);

            IList<XYZ> pnts2 = HYRevitTools.GetElementEndPoint(secondPipe);

            Line hline2 = HYRevitTools.getIntersectLine(line1.Line, doc.CreatHYLine(pnts2[0], pnts2[1], true));

            // Unlike GetSlopTeePipe, the crossing is taken without the extra true argument; a null
            // crossing stops the method before any pipe is rebuilt.
            XYZ pnt = line1.IntersectionPoint(hline2);
            if (pnt == null)
            {
                return null;
            }
            XYZ redLine = null;
            HYPiping<Pipe> pipePiping = null;
            IList<Pipe> myPipe = new List<Pipe>();

            redLine = OnPipeIntersectionPoint(firstPipe, pnt);

            // The second pipe is rebuilt between the two points GetSlopPoint returns for redLine,
            // then both pipes are cut at redLine.
            IList<XYZ> secondPipeXYZ = HYRevitTools.GetSlopPoint(secondPipe, redLine);

            HYRevitTools.ChangePipeSlop(ref secondPipe, secondPipeXYZ[0], secondPipeXYZ[1]);

            pipePiping = new HYPiping<Pipe>(firstPipe);

            myPipe = pipePiping.Separate(redLine);

            pipeList.Add(myPipe[0]);
            pipeList.Add(myPipe[1]);

            pipePiping = new HYPiping<Pipe>(secondPipe);
            myPipe = pipePiping.Separate(redLine);
            pipeList.Add(myPipe[0]);
            pipeList.Add(myPipe[1]);

            return pipeList;
        }

        public string GetSlopConnStyle(IList<Pipe> pipes, ref XYZ pnt)
        {
            // Classifies how two pipes would join, judged in plan, and returns a label: 直线 (same
            // line), 平行 (parallel), 弯头 (elbow), 三通 (tee), 四通 (cross), or an empty string when no
            // case fits. The crossing found is written to pnt at height 0; for the same-line and
            // parallel results pnt keeps the caller's value, and for the empty result it holds
            // null. The tests run in a fixed order and the first that fits decides.
            string outcome = "";
            Pipe firstPipe = pipes[0];
            Pipe secondPipe = pipes[1];

            Document Doc = firstPipe.Document;

            // The pipes are compared in plan (their ends at height 0): sloped pipes that cross in
            // plan seldom meet in space. The crossing found is the plan point, at height 0.
            IList<XYZ> pnts1 = HYRevitTools.GetElementEndPoint(firstPipe).Select(p => new XYZ(p.X, p.Y, 0)).ToList();
            HYLine line1 = new HYLine(pnts1[0], pnts1[1]);
            Line lineFirst = Doc.CreatHYLine(pnts1[0], pnts1[1], true);

            IList<XYZ> pnts2 = HYRevitTools.GetElementEndPoint(secondPipe).Select(p => new XYZ(p.X, p.Y, 0)).ToList();
            HYLine line2 = new HYLine(pnts2[0], pnts2[1]);
            Line lineSecond = Doc.CreatHYLine(pnts2[0], pnts2[1], true);


            //同线
            bool isLine = line1.IsLineOnLine(lineSecond);
            // Same-line comes first: collinear lines are parallel as well, so the parallel test
            // would otherwise claim them.
            if (isLine)
            {
                return "直线";
            }
            bool isPara = line1.IsParallel(lineSecond);
            if (isPara)
            {
                return "平行";
            }
            //为弯头、三通、四通
            pnt = line1.IntersectionPoint(lineSecond);

            // With a crossing found, its position settles the label: near an end of both pipes is
            // a corner (弯头), near an end of only one is a branch (三通), and inside both is a cross
            // (四通).
            if (pnt != null)
            {
                if (line1.IsNearEndPoint(pnt) && line2.IsNearEndPoint(pnt))
                {
                    return "弯头";
                }
                if (line1.IsNearEndPoint(pnt) || line2.IsNearEndPoint(pnt))
                {
                    return "三通";
                }
                return "四通";
            }
            // When no such crossing was found, the call with true first is tried; a point near the
            // first pipe's end is reported as 弯头.
            pnt = line1.IntersectionPoint(true, lineSecond);//交点在第二个管道上
            if (pnt != null && line1.IsNearEndPoint(pnt))
            {
                return "弯头";
            }

            // The mirrored search on the second line runs only when the previous one returned
            // null, so a non-null point from it is kept for the tee test below.
            if (pnt == null)
            {
                pnt = line2.IntersectionPoint(true, lineFirst);//交点在第一个管道上
                if (pnt != null && line2.IsNearEndPoint(pnt))
                {
                    return "弯头";
                }
            }


            // A point from either one-sided search that was not near the tested end is reported as
            // 三通.
            if (pnt != null)
            {
                return "三通";
            }

            // Last fallback: a point from the call with true second is reported as 弯头; if it too
            // is null, the empty label comes back with pnt null.
            pnt = line1.IntersectionPoint(lineSecond, true);
            if (pnt != null)
            {
                return "弯头";
            }

            return outcome;
        }

        /// <summary>
        /// Elbow variant that returns the fitting and reports problems by throwing. Each pipe is
        /// wrapped with its picked point and the crossing is looked for with a 0.001 tolerance
        /// argument, tighter than the 0.03 of the bool overload. A missing or already joined
        /// connector throws 水管已经连接 (pipes already connected); fewer than two pipes or points throws
        /// ArgumentNullException; no crossing returns null without an error. The catch rethrows the
        /// same exception.
        /// </summary>
        public FamilyInstance NewElbowFitting(IList<Pipe> pipes, IList<XYZ> xyzs)
        {
            FamilyInstance outcome = null;

            try
            {
                if (pipes.Count < 2 || xyzs.Count < 2)
                { throw new ArgumentNullException("Pipe or XYZ", "is null"); }

                Document doc = pipes[0].Document;

                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0], xyzs[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1], xyzs[1]);

                XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping, 0.001);

                if (interPoint != null)
                {
                    Connector connector1 = mainPipe.GetAppropriateConnector(interPoint);
                    Connector connector2 = branchPipe.GetAppropriateConnector(interPoint);

                    if (connector1 != null && connector2 != null
                        && !connector1.IsConnected && !connector2.IsConnected)
                    {
                        outcome = doc.Create.NewElbowFitting(connector1, connector2);
                    }
                    else
                    {
                        throw new Exception("水管已经连接");
                    }
                }
                return outcome;
            }
            catch (Exception)
            {
                outcome = null;
                throw;
            }
        }

        /// <summary>
        /// Joins two pipes of different sizes end to end with a transition. GetAppropriateConnector
        /// with the second pipe returns the pair of facing connectors, and the fitting is placed
        /// when there are at least two, both exist and both are free; otherwise the result is
        /// false. The document is regenerated either way. Unlike the bool elbow and take-off
        /// methods, exceptions are rethrown rather than turned into false. SomePipesOrderBy uses it
        /// when two in-line pipes differ in diameter.
        /// </summary>
        public bool NewTransitionFitting(IList<Pipe> pipes)
        {
            bool outcome = false;

            try
            {
                if (pipes.Count < 2)
                { throw new ArgumentNullException("Pipe", "is null"); }

                Document doc = pipes[0].Document;

                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1]);

                IList<Connector> connectors = new List<Connector>();
                connectors = mainPipe.GetAppropriateConnector(pipes[1]);

                if (connectors.Count > 1 && connectors[0] != null && connectors[1] != null
                    && !connectors[0].IsConnected && !connectors[1].IsConnected)
                {
                    doc.Create.NewTransitionFitting(connectors[0], connectors[1]);
                    outcome = true;
                }
                doc.Regenerate();
                return outcome;
            }
            catch (Exception)
            {
                outcome = false;
                throw;
            }
        }

        /// <summary>
        /// Transition variant that returns the fitting. Fewer than two connectors throws 获取连接器失败
        /// (failed to get connectors), and a missing or joined connector throws 水管已经连接 (pipes
        /// already connected); every exception is rethrown.
        /// </summary>
        public FamilyInstance NewTransitionFitting(IList<Pipe> pipes, bool resultFlag)
        {
            FamilyInstance outcome = null;

            try
            {
                if (pipes.Count < 2)
                { throw new ArgumentNullException("Pipe", "is null"); }

                Document doc = pipes[0].Document;

                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1]);

                IList<Connector> connectors = new List<Connector>();
                connectors = mainPipe.GetAppropriateConnector(pipes[1]);

                if (connectors.Count > 1)
                {
                    if (connectors[0] != null && connectors[1] != null
                        && !connectors[0].IsConnected && !connectors[1].IsConnected)
                    {
                        // Equal radii need no transition, so null is returned with nothing
                        // created. The radii are compared exactly, so 0.0833 against 0.08330001
                        // still counts as different and gets a fitting.
                        if (connectors[0].Radius == connectors[1].Radius)
                        {
                            return null;
                        }
                        outcome = doc.Create.NewTransitionFitting(connectors[0], connectors[1]);
                    }
                    else
                    {
                        throw new Exception("水管已经连接");
                    }
                }
                else
                {
                    throw new Exception("获取连接器失败");
                }
                return outcome;
            }
            catch (Exception)
            {
                outcome = null;
                throw;
            }
        }





        /// <summary>
        /// 使用两条水管生成一个接头,连接水管    自动计算接头位置
        /// </summary>
        /// <param name="pipes">两条水管</param>
        /// <returns>生成接头结果true成功,false失败</returns>
        public bool NewLHWFitting(IList<Pipe> pipes)
        {
            // Bridges two pipes with a new straight pipe and two elbows. The facing connectors of
            // the pair are found, a pipe modelled on pipes[0] runs between their origins, and each
            // of those connectors is joined by an elbow to the end of the new pipe at the same
            // place. Every exception gives false, and the finally block rolls back whatever was
            // not committed.
            bool createResult = false;

            Pipe newPipe = null;
            Document doc = null;
            SubTransaction subTran = null;

            try
            {
                if (pipes.Count < 2)
                {
                    throw new ArgumentNullException("Pipe", "is null");
                }
                doc = pipes[0].Document;

                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(pipes[0]);
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(pipes[1]);

                subTran = new SubTransaction(doc);
                subTran.Start();

                //已经接近的连接
                IList<Connector> connectedConnect = new List<Connector>();

                // connectedConnect[0] and [1] are the facing connectors found for the two pipes;
                // the new pipe runs from the first's origin to the second's.
                connectedConnect = hyPipeOne.GetAppropriateConnector(hyPipeTwo.Piping);

                newPipe = Revit.HYRevitTools.NewPipe(hyPipeOne.Piping, connectedConnect[0].Origin, connectedConnect[1].Origin);
                Revit.HYPiping<Pipe> hyPipeNew = new Revit.HYPiping<Pipe>(newPipe);

                Connector fi1 = null, fi1Other = null, fi2 = null, fi2Other = null;
                // The new pipe may come out either way round, so its ends are matched by position:
                // if its start sits on connectedConnect[0], start pairs with [0] and end with [1];
                // otherwise end pairs with [0] and start with [1].
                if (connectedConnect[0].Origin.IsAlmostEqualTo(hyPipeNew.StartConnector.Origin))
                {
                    fi1 = connectedConnect[0];
                    fi1Other = hyPipeNew.StartConnector.Connector;

                    fi2 = connectedConnect[1];
                    fi2Other = hyPipeNew.EndConnector.Connector;
                }
                else
                {
                    fi1 = connectedConnect[0];
                    fi1Other = hyPipeNew.EndConnector.Connector;

                    fi2 = connectedConnect[1];
                    fi2Other = hyPipeNew.StartConnector.Connector;
                }

                // Elbows are placed only when all four connectors exist and are free. Otherwise
                // false is returned and the finally block rolls back the connecting pipe.
                if (null != fi1 && !fi1.IsConnected && null != fi1Other && !fi1Other.IsConnected &&
                    null != fi2 && !fi2.IsConnected && null != fi2Other && !fi2Other.IsConnected)
                {
                    doc.Create.NewElbowFitting(fi1, fi1Other);
                    doc.Create.NewElbowFitting(fi2, fi2Other);

                    createResult = true;
                }
                doc.Regenerate();
                if (createResult)
                    subTran.Commit();

                return createResult;
            }
            catch (System.Exception)
            {
                createResult = false;
                return createResult;
            }
            finally
            {
                // subTran is still null when the failure came before it was created, such as the
                // pipe count check; then nothing needs undoing.
                TransactionStatus tranStatus = TransactionStatus.Uninitialized;
                if (null != subTran)
                {
                    tranStatus = subTran.GetStatus();
                    if (TransactionStatus.Committed != tranStatus)
                    {
                        subTran.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// 使用两条水管生成一个接头,连接水管    自动计算接头位置
        /// </summary>
        /// <param name="pipes">两条水管</param>
        /// <param name="resultFlag">返回弯头集合</param>
        /// <returns>生成的弯头集合</returns>
        public IList<FamilyInstance> NewLHWFitting(IList<Pipe> pipes,bool resultFlag)
        {
            // Same bridge as the bool overload, but it returns the two elbows and throws instead
            // of returning false: a missing or joined connector raises 水管已经连接 (pipes already
            // connected). On success the sub-transaction is committed before returning; on any
            // exception the finally block rolls back the new pipe and any elbow, and the exception
            // is rethrown.
            IList<FamilyInstance> familyInstances = new List<FamilyInstance>();
            Pipe newPipe = null;
            Document doc = null;
            SubTransaction subTran = null;

            try
            {
                if (pipes.Count < 2)
                {
                    throw new ArgumentNullException("Pipe", "is null");
                }
                doc = pipes[0].Document;

                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(pipes[0]);
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(pipes[1]);

                subTran = new SubTransaction(doc);
                subTran.Start();

                //已经接近的连接
                IList<Connector> connectedConnect = new List<Connector>();

                connectedConnect = hyPipeOne.GetAppropriateConnector(hyPipeTwo.Piping);

                newPipe = Revit.HYRevitTools.NewPipe(hyPipeOne.Piping, connectedConnect[0].Origin, connectedConnect[1].Origin);
                Revit.HYPiping<Pipe> hyPipeNew = new Revit.HYPiping<Pipe>(newPipe);

                Connector fi1 = null, fi1Other = null, fi2 = null, fi2Other = null;
                if (connectedConnect[0].Origin.IsAlmostEqualTo(hyPipeNew.StartConnector.Origin))
                {
                    fi1 = connectedConnect[0];
                    fi1Other = hyPipeNew.StartConnector.Connector;

                    fi2 = connectedConnect[1];
                    fi2Other = hyPipeNew.EndConnector.Connector;
                }
                else
                {
                    fi1 = connectedConnect[0];
                    fi1Other = hyPipeNew.EndConnector.Connector;

                    fi2 = connectedConnect[1];
                    fi2Other = hyPipeNew.StartConnector.Connector;
                }

                if (null != fi1 && !fi1.IsConnected && null != fi1Other && !fi1Other.IsConnected &&
                    null != fi2 && !fi2.IsConnected && null != fi2Other && !fi2Other.IsConnected)
                {
                    familyInstances.Add(doc.Create.NewElbowFitting(fi1, fi1Other));
                    familyInstances.Add(doc.Create.NewElbowFitting(fi2, fi2Other));
                }
                else
                {
                    throw new Exception("水管已经连接");
                }
                subTran.Commit();
                return familyInstances;
            }
            catch (System.Exception eMsg)
            {
                familyInstances = null;
                throw eMsg;
            }
            finally
            {
                TransactionStatus tranStatus = TransactionStatus.Uninitialized;
                if (null != subTran)
                {
                    tranStatus = subTran.GetStatus();
                    if (TransactionStatus.Committed != tranStatus)
                    {
                        subTran.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// 生成三通自动计算位置,单条水管应在前
        /// </summary>
        /// <param name="pipes">水管,按位置排序</param>
        /// <returns>连接成功标记</returns>
        public bool NewTeeFitting(ref IList<Pipe> pipes)
        {
            // Places a tee where a branch meets a run, using three pipes. OrderPipePosition puts
            // the branch first and the run pipes after it. The run may be one pipe listed twice,
            // which is then cut at the crossing, or two pipes on one line. On return pipes holds
            // branch, run and the other run piece. The sub-transaction commits whenever no
            // exception occurs, so a cut made here stays even if no tee is placed; exceptions give
            // false and roll back.
            bool createResult = false;
            SubTransaction subTran = null;

            try
            {
                // Fewer than three pipes throws, and the catch turns it into false; subTran is
                // still null then, so the finally block does nothing.
                if (pipes.Count < 3)
                {
                    throw new ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;
                IList<Pipe> orderdPipes = new List<Pipe>();
                orderdPipes = OrderPipePosition(pipes);
                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(orderdPipes[0]);
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(orderdPipes[1]);
                Revit.HYPiping<Pipe> hyPipeTree = new Revit.HYPiping<Pipe>(orderdPipes[2]);
                Revit.HYPiping<Pipe> hyPipeOther = null;

                subTran = new SubTransaction(doc);
                subTran.Start();

                // The crossing of the branch and the first run pipe, with a 0.03 tolerance
                // argument; with no crossing nothing changes and false comes back after the
                // commit.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTwo.Piping, 0.03);
                if (null != intersectPoint)
                {
                    // The same element in both run slots means one through-pipe picked twice: it
                    // is cut at the crossing and the piece at index 1 becomes the second run pipe.
                    if (hyPipeTwo.Piping.UniqueId == hyPipeTree.Piping.UniqueId)
                    {
                        IList<Pipe> pipesSplit = new List<Pipe>();
                        pipesSplit = hyPipeTwo.Separate(intersectPoint);//intersectPoint
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipesSplit[1]);
                    }
                    else if (hyPipeTwo.IsPipingOnLine(hyPipeTree.Piping))
                    {
                        hyPipeOther = new Revit.HYPiping<Pipe>(hyPipeTree.Piping);
                    }

                    if (null != hyPipeOther)
                    {
                        Connector fi1 = hyPipeOne.GetCloseConnector(intersectPoint);
                        Connector fi2 = hyPipeTwo.GetCloseConnector(intersectPoint);
                        Connector fi3 = hyPipeOther.GetCloseConnector(intersectPoint);//消除插入点不正确

                        // Only the branch connector is checked for being free. The tee gets the
                        // two run connectors first and the branch last, the order in which Revit's
                        // NewTeeFitting takes them.
                        if (null != fi1 && !fi1.IsConnected)
                        {
                            doc.Create.NewTeeFitting(fi2, fi3, fi1);
                            createResult = true;
                        }

                        // The caller's list is rewritten in tee order, with the cut-off piece in
                        // place of the repeated pipe, so the caller sees the pipes that meet at
                        // the tee.
                        pipes.Clear();
                        pipes.Add(hyPipeOne.Piping);
                        pipes.Add(hyPipeTwo.Piping);
                        pipes.Add(hyPipeOther.Piping);
                    }
                }
                doc.Regenerate();
                subTran.Commit();
                return createResult;
            }
            catch (Exception)
            {
                createResult = false;
                return createResult;
            }
            finally
            {
                if (null != subTran)
                {
                    TransactionStatus tranStatus = subTran.GetStatus();
                    if (TransactionStatus.Committed != tranStatus)
                    {
                        subTran.RollBack();
                    }
                }
            }
        }

        #region 创建三通,自动计算位置的方法支持其他方法

        /// <summary>
        /// 队列管段顺序,为NewTeeFitting服务
        /// </summary>
        /// <param name="pipes">管道组</param>
        /// <returns>有顺序的管道组</returns>
        private IList<Pipe> OrderPipePosition(IList<Pipe> pipes)
        {
            // Puts three or four pipes into the order the tee and cross code expects: for three,
            // the pair that lie on one line or run parallel in plan goes after the odd pipe; for
            // four, the first pipe and its partner lead. Pipes A, B, C with A in line with C give
            // B, A, C. When no pair is found the same list instance is returned. A count other
            // than 3 or 4 gives an empty list, and fewer than three throws because pipes[2] is
            // read before the count check.
            IList<Pipe> orderdPipes = new List<Pipe>();
            Revit.HYPiping<Pipe> hyPipeFir = new Revit.HYPiping<Pipe>(pipes[0]);
            Revit.HYPiping<Pipe> hyPipeSec = new Revit.HYPiping<Pipe>(pipes[1]);
            Revit.HYPiping<Pipe> hyPipeThd = new Revit.HYPiping<Pipe>(pipes[2]);

            if (3 == pipes.Count)
            {
                if (hyPipeFir.IsPipingOnLine(hyPipeSec.Piping) || hyPipeFir.IsXYParallel(hyPipeSec.Piping))
                {
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeThd.Piping) || hyPipeFir.IsXYParallel(hyPipeThd.Piping))
                {
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                }
                else
                {
                    // No pair found: the caller's own list is handed back, not a copy.
                    orderdPipes = pipes;
                }
            }
            else if (4 == pipes.Count)
            {
                // For four pipes, the first pipe and the one in line or parallel with it become
                // the first two entries, and the remaining two follow in their old order.
                Revit.HYPiping<Pipe> hyPipeFor = new Revit.HYPiping<Pipe>(pipes[3]);

                if (hyPipeFir.IsPipingOnLine(hyPipeSec.Piping) || hyPipeFir.IsXYParallel(hyPipeSec.Piping))
                {
                    orderdPipes = pipes;
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeThd.Piping) || hyPipeFir.IsXYParallel(hyPipeThd.Piping))
                {
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeFor.Piping);
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeFor.Piping) || hyPipeFir.IsXYParallel(hyPipeFor.Piping))
                {
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeFor.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                }
                else
                {
                    orderdPipes = pipes;
                }
            }
            return orderdPipes;
        }

        /// <summary>
        /// 队列管段顺序,为NewTeeFitting服务
        /// </summary>
        /// <param name="pipes">管道组</param>
        /// <param name="xyzs">管道插入点对应组</param>
        /// <returns>有顺序的管道组</returns>
        private IList<Pipe> OrderPipePosition(IList<Pipe> pipes, ref IList<XYZ> xyzs)
        {
            // Same ordering as the overload above, but the picked points are reordered with the
            // pipes and written back to xyzs, so index k of both lists still belongs together. For
            // three pipes it tests IsParallel where the other overload tests IsXYParallel, and for
            // four it looks only for pipes on one line. When nothing matches, the pipe and point
            // lists are kept as passed in.
            IList<Pipe> orderdPipes = new List<Pipe>();
            IList<XYZ> orderdSpot = new List<XYZ>();
            Revit.HYPiping<Pipe> hyPipeFir = new Revit.HYPiping<Pipe>(pipes[0], xyzs[0]);
            Revit.HYPiping<Pipe> hyPipeSec = new Revit.HYPiping<Pipe>(pipes[1], xyzs[1]);
            Revit.HYPiping<Pipe> hyPipeThd = new Revit.HYPiping<Pipe>(pipes[2], xyzs[2]);

            if (3 == pipes.Count)
            {
                if (hyPipeFir.IsPipingOnLine(hyPipeSec.Piping) || hyPipeFir.IsParallel(hyPipeSec.Piping))
                {
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdSpot.Add(hyPipeThd.GlobalPoint);
                    orderdSpot.Add(hyPipeFir.GlobalPoint);
                    orderdSpot.Add(hyPipeSec.GlobalPoint);
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeThd.Piping) || hyPipeFir.IsParallel(hyPipeThd.Piping))
                {
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdSpot.Add(hyPipeSec.GlobalPoint);
                    orderdSpot.Add(hyPipeFir.GlobalPoint);
                    orderdSpot.Add(hyPipeThd.GlobalPoint);
                }
                else
                {
                    orderdPipes = pipes;
                    orderdSpot = xyzs;
                }
            }
            else if (4 == pipes.Count)
            {
                Revit.HYPiping<Pipe> hyPipeFor = new Revit.HYPiping<Pipe>(pipes[3]);

                if (hyPipeFir.IsPipingOnLine(hyPipeSec.Piping))
                {
                    orderdPipes = pipes;
                    orderdSpot = xyzs;
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeThd.Piping))
                {
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeFor.Piping);
                    orderdSpot.Add(hyPipeFir.GlobalPoint);
                    orderdSpot.Add(hyPipeThd.GlobalPoint);
                    orderdSpot.Add(hyPipeSec.GlobalPoint);
                    orderdSpot.Add(hyPipeFor.GlobalPoint);
                }
                else if (hyPipeFir.IsPipingOnLine(hyPipeFor.Piping))
                {
                    orderdPipes.Add(hyPipeFir.Piping);
                    orderdPipes.Add(hyPipeFor.Piping);
                    orderdPipes.Add(hyPipeSec.Piping);
                    orderdPipes.Add(hyPipeThd.Piping);
                    orderdSpot.Add(hyPipeFir.GlobalPoint);
                    orderdSpot.Add(hyPipeFor.GlobalPoint);
                    orderdSpot.Add(hyPipeSec.GlobalPoint);
                    orderdSpot.Add(hyPipeThd.GlobalPoint);
                }
                else
                {
                    orderdPipes = pipes;
                    orderdSpot = xyzs;
                }
            }
            xyzs = orderdSpot;
            return orderdPipes;
        }

        /// <summary>
        /// 连接三通管件
        /// </summary>
        /// <param name="pipes">管道，第一一个为主管</param>
        /// <param name="xyzs">三通水管插入点</param>
        /// <param name="fs">管件</param>
        /// <returns>放置成功的三通族对象</returns>
        public FamilyInstance NewTeeFitting(IList<Pipe> pipes, IList<XYZ> xyzs, FamilySymbol fs)
        {
            // Places a tee of the chosen symbol where a branch meets a run and returns it. As in
            // the ref overload, the run may be one pipe picked twice, which is cut at the
            // crossing, or two pipes on one line. Every problem throws: too few pipes or points,
            // any of the three connectors missing or joined (水管已经连接), or no second run pipe
            // (请检查水管位置是否正确, check the pipe positions). A missing crossing returns null with
            // nothing created.
            FamilyInstance newFitting = null;
            SubTransaction subTran = null;

            try
            {
                if (pipes.Count < 3 || xyzs.Count < 3)
                {
                    throw new ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;
                IList<Pipe> orderdPipes = new List<Pipe>();
                // This call reorders xyzs in place, as it orders the pipes: the branch first.
                orderdPipes = OrderPipePosition(pipes, ref xyzs);//跟三通放置方式无关
                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(orderdPipes[0], xyzs[2]);//接头处交点
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(orderdPipes[1], xyzs[0]);
                Revit.HYPiping<Pipe> hyPipeTree = new Revit.HYPiping<Pipe>(orderdPipes[2], xyzs[1]);
                Revit.HYPiping<Pipe> hyPipeOther = null;

                // Each wrapper is given the symbol through ChangeFirstTee before the
                // sub-transaction starts.
                hyPipeOne.ChangeFirstTee(fs);
                hyPipeTwo.ChangeFirstTee(fs);
                hyPipeTree.ChangeFirstTee(fs);

                subTran = new SubTransaction(doc);
                subTran.Start();

                // The crossing uses a 0.001 tolerance argument, tighter than the 0.03 of the ref
                // overload.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTwo.Piping, 0.001);//消除曲率碰撞
                if (null != intersectPoint)
                {
                    // orderdPipes[1] and [2] being the same element means the run was picked
                    // twice; it is cut at the crossing and the piece at index 1 is wrapped with
                    // xyzs[2].
                    if (orderdPipes[1].UniqueId == orderdPipes[2].UniqueId)
                    {
                        IList<Pipe> pipesSplit = new List<Pipe>();
                        pipesSplit = hyPipeTwo.Separate(intersectPoint);//intersectPoint
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipesSplit[1], xyzs[2]);
                    }
                    else if (hyPipeTwo.IsPipingOnLine(orderdPipes[2]))
                    {
                        hyPipeOther = new Revit.HYPiping<Pipe>(orderdPipes[2], xyzs[2]);
                    }

                    if (null != hyPipeOther)
                    {
                        Connector fi1 = hyPipeOne.GetAppropriateConnector(intersectPoint);
                        Connector fi2 = hyPipeTwo.GetAppropriateConnector(intersectPoint);
                        Connector fi3 = hyPipeOther.GetAppropriateConnector(intersectPoint);//消除插入点不正确

                        // All three connectors must be free; the tee takes the run connectors
                        // first and the branch connector last.
                        if (null != fi1 && !fi1.IsConnected && null != fi2 && !fi2.IsConnected && null != fi3 && !fi3.IsConnected)
                        {
                            newFitting = doc.Create.NewTeeFitting(fi2, fi3, fi1);
                        }
                        else
                        {
                            throw new Exception("水管已经连接");
                        }
                    }
                    else
                    {
                        throw new Exception("请检查水管位置是否正确");
                    }
                }
                subTran.Commit();
                return newFitting;
            }
            catch (System.Exception eMsg)
            {
                // The result is dropped and the exception rethrown; the finally block then rolls
                // back the cut and anything else done in the sub-transaction.
                newFitting = null;
                throw eMsg;
            }
            finally
            {
                if (null != subTran)
                {
                    TransactionStatus tranStatus = subTran.GetStatus();
                    if (TransactionStatus.Committed != tranStatus)
                    {
                        subTran.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// 连接斜三通管件
        /// </summary>
        /// <param name="pipes">管道，第一一个为主管</param>
        /// <param name="xyzs">三通水管插入点</param>
        /// <param name="fs">管件</param>
        /// <returns>放置成功的三通族对象</returns>
        public FamilyInstance NewTeeFittingY(IList<Pipe> pipes, IList<XYZ> xyzs, FamilySymbol fs)
        {
            // Places an angled tee family of symbol fs where a branch meets a run, sets its sizes
            // and angles from the pipes, turns it to face them and extends the three pipes to its
            // connectors. pipes[0] and pipes[1] are the run, the same element cut at the crossing
            // when picked twice, and pipes[2] is the branch; the input is not reordered. A symbol
            // without the 入口直径 (inlet diameter) parameter is handed to NewTeeFitting instead.
            // Every failed check throws, and the sub-transaction is then rolled back.
            FamilyInstance newTee = null;
            SubTransaction subTran = null;
            FamilyInstance teeFi = null;

            try
            {
                if (pipes.Count < 3 || xyzs.Count < 3)
                {
                    throw new ArgumentNullException("Pipe", "is null");
                }
                Document doc = pipes[0].Document;
                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(pipes[0], xyzs[0]);
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(pipes[1], xyzs[1]);
                Revit.HYPiping<Pipe> hyPipeTree = new Revit.HYPiping<Pipe>(pipes[2], xyzs[2]);
                Revit.HYPiping<Pipe> hyPipeOther = null;
                var connHelper = new Revit.ConnectHelper();

                subTran = new SubTransaction(doc);
                subTran.Start();
                // The crossing of run and branch is looked for with a tolerance argument of 1,
                // larger than the 0.001 and 0.03 used by the other fitting methods.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTree.Piping, 1);
                if (null != intersectPoint)
                {
                    if (hyPipeOne.Piping.UniqueId == hyPipeTwo.Piping.UniqueId)
                    {
                        IList<Pipe> pipesSplit = new List<Pipe>();
                        pipesSplit = hyPipeOne.Separate(intersectPoint);//intersectPoint
                        // The cut-off run piece is wrapped with the second run pipe's picked
                        // point, and the model is regenerated so the new piece's connectors are
                        // current before the fitting is placed.
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipesSplit[1], hyPipeTwo.GlobalPoint);//截断水管进行连接
                        doc.Regenerate();
                    }
                    else
                    {
                        hyPipeOther = new Revit.HYPiping<Pipe>(hyPipeTwo.Piping, hyPipeTwo.GlobalPoint);
                    }

                    // The tee is placed as a plain non-structural instance at the crossing rather
                    // than through NewTeeFitting, so its connectors start unjoined; the pipes are
                    // extended to them at the end.
                    teeFi = doc.Create.NewFamilyInstance(intersectPoint, fs, StructuralType.NonStructural);
                    doc.Regenerate();
                    // Without the inlet-diameter parameter the symbol is not handled as an
                    // adjustable Y tee: this sub-transaction is rolled back and set to null, which
                    // keeps the finally block from rolling it back a second time, and the work is
                    // redone by NewTeeFitting with the pipes and points as passed in.
                    if (null == teeFi.get_Parameter("入口直径"))
                    {
                        subTran.RollBack();
                        subTran = null;
                        return NewTeeFitting(pipes, xyzs, fs);
                    }
                    else
                    {
                        // The inlet diameter comes from the first run pipe; a read-only inlet
                        // parameter is left as is, but a run pipe with no diameter parameter
                        // throws 水管直径未找到 (pipe diameter not found).
                        Parameter teeInPutDia = hyPipeOne.Piping.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                        if (null != teeInPutDia)
                        {
                            if (!teeInPutDia.IsReadOnly)
                            {
                                teeFi.get_Parameter("入口直径").Set(teeInPutDia.AsDouble());
                            }
                        }
                        else
                        {
                            throw new System.Exception("水管直径未找到");
                        }

                        // Index 2 sets the branch size and angle from the branch pipe, index 1 the
                        // outlet size and angle from the other run piece; the model is regenerated
                        // so the family's connectors follow the new values before the rotation
                        // checks read them.
                        SettingTeeParameter(teeFi, hyPipeOne, hyPipeTree, 2);
                        SettingTeeParameter(teeFi, hyPipeOne, hyPipeOther, 1);
                        doc.Regenerate();
                    }

                    //调整角度
                    XYZ spotHoric = (teeFi.Location as LocationPoint).Point;
                    // conMainIn is the run pipe's end nearest the tee and conMainOut the tee's
                    // main connector as ConnectHelper reports it; when they already face each
                    // other the angle stays 0 and no rotation happens.
                    Connector conMainIn = hyPipeOne.GetCloseConnector(spotHoric);

                    Connector conMainOut = connHelper.GetTeeMainConnector(teeFi);
                    double angle = 0;

                    // The tee turns about a vertical line through its insertion point, made
                    // unbound so it acts as a full axis.
                    Line axis1 = Line.get_Bound(spotHoric, spotHoric + new XYZ(0, 0, 1));
                    axis1.MakeUnbound();
                    if (null != conMainOut && null != conMainIn && !conMainOut.CoordinateSystem.BasisZ.IsAlmostEqualTo(-conMainIn.CoordinateSystem.BasisZ))
                    {
                        angle = conMainIn.CoordinateSystem.BasisZ.AngleTo(-conMainOut.CoordinateSystem.BasisZ);
                    }
                    // AngleTo gives an unsigned angle from 0 to π, so the first turn may go the
                    // wrong way. If the connectors still do not face each other, a further turn of
                    // 2π − 2·angle is added, which equals turning back by 2·angle: with angle 0.5
                    // the total is 2π − 0.5, the same as −0.5.
                    if (angle > 0.0001)
                    {
                        ElementTransformUtils.RotateElement(doc, teeFi.Id, axis1, angle);
                        doc.Regenerate();
                        if (!conMainIn.CoordinateSystem.BasisZ.IsAlmostEqualTo(-conMainOut.CoordinateSystem.BasisZ))
                        {
                            ElementTransformUtils.RotateElement(doc, teeFi.Id, axis1, 2 * Math.PI - 2 * angle);
                            doc.Regenerate();
                        }
                    }

                    //判断方向是否与管线一致
                    Connector conBranInOld = hyPipeTree.GetCloseConnector(spotHoric);
                    // conBranInOld is the branch pipe's end nearest the tee, and GetNearConnector
                    // picks the tee connector matched to the branch's far end. If that connector
                    // does not face the near end with the same radius, the tee is turned half a
                    // turn about the line from its insertion point to its main outlet, moving the
                    // branch outlet to the other side.
                    Connector conBranInNew = hyPipeTree.GetDistanceConnector(spotHoric);

                    Connector conBranInNewG = connHelper.GetNearConnector(teeFi, conBranInNew);

                    if (!IsSameConnector(conBranInOld, conBranInNewG))
                    {
                        Line axis3 = Line.get_Bound(spotHoric, conMainOut.Origin);
                        axis3.MakeUnbound();
                        ElementTransformUtils.RotateElement(doc, teeFi.Id, axis3, Math.PI);
                    }
                    doc.Regenerate();

                    //延伸接头
                    Connector fiMainI = hyPipeOne.GetDistanceConnector(spotHoric);
                    // Three final checks: the tee connectors matched to the run pipe, the other
                    // run piece and the branch must each face that pipe's near end with the same
                    // radius, else the method throws 入口接头不匹配, 出口接头不匹配 or 支管接头不匹配 (inlet, outlet or
                    // branch mismatch).
                    Connector conMainIG = connHelper.GetNearConnector(teeFi, fiMainI);

                    if (!IsSameConnector(conMainIn, conMainIG))
                    {
                        throw new Exception("入口接头不匹配");
                    }

                    Connector fiMainO = hyPipeOther.GetCloseConnector(spotHoric);
                    Connector fiMainOO = hyPipeOther.GetDistanceConnector(spotHoric);
                    Connector conMainOG = connHelper.GetNearConnector(teeFi, fiMainOO);

                    if (!IsSameConnector(fiMainO, conMainOG))
                    {
                        throw new Exception("出口接头不匹配");
                    }

                    Connector fiBranIn = hyPipeTree.GetDistanceConnector(spotHoric);
                    Connector conBranIn = connHelper.GetNearConnector(teeFi, fiBranIn);

                    if (!IsSameConnector(conBranInOld, conBranIn))
                    {
                        throw new Exception("支管接头不匹配");
                    }

                    //根据当前主管检查支管、水管与主管的关系
                    hyPipeOne.Extend(conMainIG);
                    // The pipes are extended only after all three checks pass, so a mismatch
                    // throws and rolls back before any pipe has moved.
                    hyPipeTree.Extend(conBranIn);             //新连接的接头永远在正对管道的方位生成
                    hyPipeOther.Extend(conMainOG);

                    doc.Regenerate();
                    newTee = teeFi;
                }
                else
                {
                    // No crossing between run and branch throws 请检查水管位置是否正确 (check the pipe
                    // positions).
                    throw new Exception("请检查水管位置是否正确");
                }
                subTran.Commit();
                return newTee;
            }
            catch (System.Exception eMsg)
            {
                newTee = null;
                throw eMsg;
            }
            finally
            {
                if (null != subTran)
                {
                    TransactionStatus tranStatus = subTran.GetStatus();
                    if (TransactionStatus.Committed != tranStatus)
                    {
                        subTran.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// 比较两个接头
        /// </summary>
        /// <param name="conn1">接头1</param>
        /// <param name="conn2">接头2</param>
        /// <returns>是否是统一个接头</returns>   
        private bool IsSameConnector(Connector conn1, Connector conn2)
        {
            // Despite the name, tests whether two connectors could mate rather than whether they
            // are one object: conn1's axis must point opposite to conn2's, both by IsAlmostEqualTo
            // and within 0.001 rad, and the radii must differ by at most 0.001 ft. A pipe end
            // facing +X with radius 0.0833 and a fitting connector facing −X with radius 0.0835
            // differ by 0.0002 and pass. A null on either side gives false.
            bool sameFlag = true;
            if (null == conn1 || null == conn2)
            {
                return false;
            }

            double angle = conn1.CoordinateSystem.BasisZ.AngleTo(-conn2.CoordinateSystem.BasisZ);
            if (!conn1.CoordinateSystem.BasisZ.IsAlmostEqualTo(-conn2.CoordinateSystem.BasisZ) || angle > 0.001)
            {
                sameFlag = false;
            }
            else if (Math.Abs(conn1.Radius - conn2.Radius) > 0.001)
            {
                sameFlag = false;
            }
            return sameFlag;
        }

        /// <summary>
        /// 为三通设置第一个管，判断管道中心线与接头中心线夹角，不在这个方法内处理
        /// </summary>
        /// <param name="teeFi">三通</param>
        /// <param name="hyPipe">管道</param>
        /// <param name="hyPipeOther">另外两个管道，必有一个联通管道</param>
        /// <param name="i">1,2,3分别对应第几个管</param>
        private void SettingTeeParameter(FamilyInstance teeFi, Revit.HYPiping<Pipe> hyPipe, Revit.HYPiping<Pipe> hyPipeOther, int i)
        {
            // Writes one pipe's size and joint angle into the tee family's parameters. The angle
            // is taken between the facing connectors of hyPipe and hyPipeOther: 0 when they point
            // exactly at each other, else the angle between one axis and the other reversed. i = 1
            // fills 出口直径 and 出口角度 (outlet diameter and angle), i = 2 fills 支管直径 and 角度 or 支管角度
            // (branch diameter and angle); other values change nothing. Missing or read-only
            // diameter parameters are skipped without error.
            IList<Connector> comPipe = hyPipe.GetAppropriateConnector(hyPipeOther.Piping);
            double angle = 0;

            if (null != comPipe && comPipe.Count > 1)
            {
                if (comPipe[0].CoordinateSystem.BasisZ.IsAlmostEqualTo(-comPipe[1].CoordinateSystem.BasisZ))
                {
                    angle = 0;
                }
                else
                {
                    angle = comPipe[0].CoordinateSystem.BasisZ.AngleTo(-comPipe[1].CoordinateSystem.BasisZ);
                }
            }

            // The size written belongs to hyPipeOther, the pipe this tee outlet meets, not to
            // hyPipe.
            var pipeDia = hyPipeOther.Piping.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);

            if (1 == i)
            {
                if (null != pipeDia)
                {
                    Parameter teeIp1 = teeFi.get_Parameter("出口直径");
                    if (null != teeIp1 && !teeIp1.IsReadOnly)
                    {
                        teeIp1.Set(pipeDia.AsDouble());
                    }
                }

                // Angles up to 0.0001 rad count as straight and leave the angle parameter alone. A
                // missing or read-only angle parameter is tolerated only for a right angle: 1.5707
                // is within 0.0001 of π/2 and passes, while 1.0 throws 管件没有出口角度或角度为只读 (the fitting
                // has no outlet angle or it is read-only).
                if (angle > 0.0001)
                {
                    Parameter teeIp2 = teeFi.get_Parameter("出口角度");
                    if (null != teeIp2 && !teeIp2.IsReadOnly)
                    {
                        teeIp2.Set(angle);
                    }
                    else if (Math.Abs(angle - 0.5 * Math.PI) > 0.0001)
                    {
                        throw new Exception("管件没有出口角度或角度为只读，请选择正确的管件");
                    }
                }
            }
            else if (2 == i)
            {
                if (null != pipeDia)
                {
                    Parameter teeIp1 = teeFi.get_Parameter("支管直径");
                    if (null != teeIp1 && !teeIp1.IsReadOnly)
                    {
                        teeIp1.Set(pipeDia.AsDouble());
                    }
                }

                // The branch follows the same right-angle rule: a missing or read-only angle
                // throws 管件没有支管角度或角度为只读 unless the angle is within 0.0001 of π/2.
                if (angle > 0.0001)
                {
                    Parameter teeIp2 = teeFi.get_Parameter("角度");
                    // "角度" is used only if it exists and gives a value. Otherwise "支管角度" is
                    // tried.
                    if (null == teeIp2 || null == teeIp2.AsValueString())
                    {
                        teeIp2 = teeFi.get_Parameter("支管角度");
                    }

                    if (null != teeIp2 && !teeIp2.IsReadOnly)
                    {
                        teeIp2.Set(angle);
                    }
                    else if (Math.Abs(angle - 0.5 * Math.PI) > 0.0001)
                    {
                        throw new Exception("管件没有支管角度或角度为只读，请选择正确的管件");
                    }
                }
            }
        }
        #endregion

        #region 水管的连接

        /// <summary>
        /// 水管合并和连接，排序
        /// </summary>
        /// <param name="pipes"></param>
        private IList<HYPiping<Pipe>> SomePipesOrderBy(IList<Pipe> pipes)
        {
            IList<HYPiping<Pipe>> tempPipes = new List<HYPiping<Pipe>>();
            HYPiping<Pipe> hyPipe, hyPipe1;
            HYPiping<Pipe> hyPipe2, hyPipe3;
            switch (pipes.Count)
            {
                case 1:
                    throw new Exception("请选择多根水管");
                case 2:
                    hyPipe = new HYPiping<Pipe>(pipes[0]);
                    hyPipe1 = new HYPiping<Pipe>(pipes[1]);
                    if (hyPipe.IsPipingOnLine(hyPipe1.Piping))
                    {
                        IList<Pipe> pipe2 = new List<Pipe>();
                        if (hyPipe.Piping.Diameter == hyPipe1.Piping.Diameter)
                        {
                            hyPipe.Combine(hyPipe1.Piping);
                        }
                        else
                        {
                            pipe2.Add(hyPipe.Piping);
                            pipe2.Add(hyPipe1.Piping);
                            NewTransitionFitting(pipe2);
                        }
                    }
                    else
                    {
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe1);
                    }
                    break;
                case 3:
                    hyPipe = new HYPiping<Pipe>(pipes[0]);
                    hyPipe1 = new HYPiping<Pipe>(pipes[1]);
                    hyPipe2 = new HYPiping<Pipe>(pipes[2]);
                    tempPipes = OrderThreePipe(hyPipe, hyPipe1, hyPipe2);
                    break;

                case 4:
                    IList<Pipe> newpipe = new List<Pipe>();
                    int isOnLine = 0;
                    hyPipe = new HYPiping<Pipe>(pipes[0]);
                    hyPipe1 = new HYPiping<Pipe>(pipes[1]);
                    hyPipe2 = new HYPiping<Pipe>(pipes[2]);
                    hyPipe3 = new HYPiping<Pipe>(pipes[3]);

                    //该情况中有三种，两根管在一条直线上
                    if (hyPipe.IsPipingOnLine(hyPipe1.Piping))
                    {
                        //连接两根在同一直线则必须管径相同，且属于一个系统，即可连接
                        if (hyPipe.Piping.Diameter == hyPipe1.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe1.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe1.Piping);
                            isOnLine++;
                        }

                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe2.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe2.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe2.Combine(hyPipe3.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe2.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe2.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe2);
                        }

                    }//水管1和3在一条线上
                    else if (hyPipe.IsPipingOnLine(hyPipe2.Piping))
                    {
                        if (hyPipe.Piping.Diameter == hyPipe2.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe2.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe2.Piping);
                            isOnLine++;
                        }
                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe1.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe1.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe1.Combine(hyPipe3.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe1);
                        }
                    }//1 4 线中
                    else if (hyPipe.IsPipingOnLine(hyPipe3.Piping))
                    {
                        if (hyPipe.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe3.Piping);
                            isOnLine++;
                        }
                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe1.Piping.Diameter == hyPipe2.Piping.Diameter
                            && hyPipe1.GetSystemElementId() == hyPipe2.GetSystemElementId())
                        {
                            hyPipe1.Combine(hyPipe2.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe1);
                        }
                    }//23在线
                    else if (hyPipe1.IsPipingOnLine(hyPipe2.Piping))
                    {
                        if (hyPipe1.Piping.Diameter == hyPipe2.Piping.Diameter
                            && hyPipe1.GetSystemElementId() == hyPipe2.GetSystemElementId())
                        {
                            hyPipe1.Combine(hyPipe2.Piping);
                            isOnLine++;
                        }
                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe3.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe1);
                        }
                    }//24在线
                    else if (hyPipe1.IsPipingOnLine(hyPipe3.Piping))
                    {
                        if (hyPipe1.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe1.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe1.Combine(hyPipe3.Piping);
                            isOnLine++;
                        }
                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe.Piping.Diameter == hyPipe2.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe2.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe2.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe1.Piping))
                            {
                                newpipe.Add(hyPipe1.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe1);
                        }
                    }//34在线
                    else if (hyPipe2.IsPipingOnLine(hyPipe3.Piping))
                    {
                        if (hyPipe2.Piping.Diameter == hyPipe3.Piping.Diameter
                            && hyPipe2.GetSystemElementId() == hyPipe3.GetSystemElementId())
                        {
                            hyPipe2.Combine(hyPipe3.Piping);
                            isOnLine++;
                        }
                        //无论连接是否成功，判断另外两条水管的属性
                        if (hyPipe.Piping.Diameter == hyPipe1.Piping.Diameter
                            && hyPipe.GetSystemElementId() == hyPipe1.GetSystemElementId())
                        {
                            hyPipe.Combine(hyPipe1.Piping);
                            isOnLine = isOnLine + 2;
                        }
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            if (hyPipe.IsIntersection(hyPipe2.Piping))
                            {
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe1.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            if (hyPipe.IsIntersection(hyPipe2.Piping))
                            {
                                newpipe.Add(hyPipe2.Piping);
                                newpipe.Add(hyPipe3.Piping);
                                newpipe.Add(hyPipe.Piping);
                                newpipe.Add(hyPipe.Piping);
                                NewCrossFitting(ref newpipe);
                            }
                            else
                            {
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (3 == isOnLine) //如果是12和34都连接，则直接生成三通
                        {
                            tempPipes.Add(hyPipe);
                            tempPipes.Add(hyPipe2);
                        }
                    }
                    else if (hyPipe.IsIntersection(hyPipe1.Piping))
                    {
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe1);
                    }
                    else if (hyPipe.IsIntersection(hyPipe2.Piping))
                    {
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe2);
                    }
                    else if (hyPipe.IsIntersection(hyPipe3.Piping))
                    {
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe3);
                    }
                    else if (hyPipe1.IsIntersection(hyPipe2.Piping))
                    {
                        tempPipes.Add(hyPipe1);
                        tempPipes.Add(hyPipe2);
                    }
                    else if (hyPipe1.IsIntersection(hyPipe3.Piping))
                    {
                        tempPipes.Add(hyPipe1);
                        tempPipes.Add(hyPipe3);
                    }
                    else if (hyPipe2.IsIntersection(hyPipe3.Piping))
                    {
                        tempPipes.Add(hyPipe2);
                        tempPipes.Add(hyPipe3);
                    }
                    else
                    {
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe1);
                    }
                    break;

                default:
                    throw new Exception("水管不能超过四根");
            }
            return tempPipes;

        }

        /// <summary>
        /// 将3根排序,以便得到两根并且管径有大小
        /// </summary>
        /// <param name="hyPipe">第一根管</param>
        /// <param name="hyPipe1">第二根管</param>
        /// <param name="hyPipe2">第三根管</param>
        /// <returns></returns>
        private IList<HYPiping<Pipe>> OrderThreePipe(HYPiping<Pipe> hyPipe, HYPiping<Pipe> hyPipe1, HYPiping<Pipe> hyPipe2)
        {
            IList<HYPiping<Pipe>> returnPipe = new List<HYPiping<Pipe>>();
            IList<Pipe> pipes = new List<Pipe>();
            pipes.Add(hyPipe.Piping);
            pipes.Add(hyPipe1.Piping);
            pipes.Add(hyPipe2.Piping);
            if (hyPipe.IsPipingOnLine(hyPipe1.Piping))
            {
                if (hyPipe.Piping.Diameter == hyPipe1.Piping.Diameter
                && hyPipe.GetSystemElementId() == hyPipe1.GetSystemElementId())
                {
                    hyPipe.Combine(hyPipe1.Piping);
                    returnPipe.Add(hyPipe);
                    returnPipe.Add(hyPipe2);
                }
                else
                {
                    NewTeeFitting(ref pipes);
                    returnPipe = null;
                }
            }
            else if (hyPipe.IsPipingOnLine(hyPipe2.Piping))
            {
                if (hyPipe.Piping.Diameter == hyPipe2.Piping.Diameter
                && hyPipe.GetSystemElementId() == hyPipe2.GetSystemElementId())
                {
                    hyPipe.Combine(hyPipe2.Piping);
                    returnPipe.Add(hyPipe);
                    returnPipe.Add(hyPipe1);
                }
                else
                {
                    NewTeeFitting(ref pipes);
                    returnPipe = null;
                }
            }
            else if (hyPipe1.IsPipingOnLine(hyPipe2.Piping))
            {
                //返回1、2两根管
                if (hyPipe1.Piping.Diameter == hyPipe2.Piping.Diameter
                && hyPipe1.GetSystemElementId() == hyPipe2.GetSystemElementId())
                {
                    hyPipe1.Combine(hyPipe2.Piping);
                    returnPipe.Add(hyPipe);
                    returnPipe.Add(hyPipe1);
                }
                else
                {
                    NewTeeFitting(ref pipes);
                    returnPipe = null;
                }
            }
            else if (hyPipe.IsIntersection(hyPipe1.Piping))
            {
                returnPipe.Add(hyPipe);
                returnPipe.Add(hyPipe1);
            }
            else if (hyPipe.IsIntersection(hyPipe2.Piping))
            {
                returnPipe.Add(hyPipe);
                returnPipe.Add(hyPipe2);
            }
            else if (hyPipe1.IsIntersection(hyPipe2.Piping))
            {
                returnPipe.Add(hyPipe2);
                returnPipe.Add(hyPipe1);
            }
            else
            {
                returnPipe.Add(hyPipe);
                returnPipe.Add(hyPipe1);
            }
            return returnPipe;


        }

        /// <summary>
        /// 返回两根线得到1，1端点2，2线的三个点
        /// </summary>
        /// <param name="hyPipes">两根线</param>
        /// <returns>1，1端点2，2线的三个点</returns>
        private IList<XYZ> GetEndAndInsPoint(IList<HYPiping<Pipe>> hyPipes)
        {
            IList<XYZ> returnPoint = new List<XYZ>();
            HYPiping<Pipe> hyPipe = hyPipes[0];
            HYPiping<Pipe> hyPipe1 = hyPipes[1];
            bool isReturn = false;
            if (hyPipe.GetDiameter() > hyPipe1.GetDiameter())
            {
                if (!hyPipe1.StartConnector.Connector.IsConnected)
                {
                    XYZ projPoint = new XYZ(hyPipe1.StartConnector.Origin.X, hyPipe1.StartConnector.Origin.Y, hyPipe.StartConnector.Origin.Z);
                    XYZ resultPoint = hyPipe.GetProject(hyPipe1.StartConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe1.StartConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }

                }
                if (!hyPipe1.EndConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe1.EndConnector.Origin.X, hyPipe1.EndConnector.Origin.Y, hyPipe.EndConnector.Origin.Z);
                    XYZ resultPoint = hyPipe.GetProject(hyPipe1.EndConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe1.EndConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
                if (!hyPipe.StartConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe.StartConnector.Origin.X, hyPipe.StartConnector.Origin.Y, hyPipe1.StartConnector.Origin.Z);
                    XYZ resultPoint = hyPipe1.GetProject(hyPipe.StartConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe.StartConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
                if (!hyPipe.EndConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe.EndConnector.Origin.X, hyPipe.EndConnector.Origin.Y, hyPipe1.EndConnector.Origin.Z);
                    XYZ resultPoint = hyPipe1.GetProject(hyPipe.EndConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe.EndConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
            }
            else
            {
                if (!hyPipe.StartConnector.Connector.IsConnected)
                {
                    XYZ projPoint = new XYZ(hyPipe.StartConnector.Origin.X, hyPipe.StartConnector.Origin.Y, hyPipe1.StartConnector.Origin.Z);
                    XYZ resultPoint = hyPipe1.GetProject(hyPipe.StartConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe.StartConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
                if (!hyPipe.EndConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe.EndConnector.Origin.X, hyPipe.EndConnector.Origin.Y, hyPipe1.EndConnector.Origin.Z);
                    XYZ resultPoint = hyPipe1.GetProject(hyPipe.EndConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe.EndConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
                if (!hyPipe1.StartConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe1.StartConnector.Origin.X, hyPipe1.StartConnector.Origin.Y, hyPipe.StartConnector.Origin.Z);
                    XYZ resultPoint = hyPipe.GetProject(hyPipe1.StartConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe1.StartConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
                if (!hyPipe1.EndConnector.Connector.IsConnected && !isReturn)
                {
                    XYZ projPoint = new XYZ(hyPipe1.EndConnector.Origin.X, hyPipe1.EndConnector.Origin.Y, hyPipe.EndConnector.Origin.Z);
                    XYZ resultPoint = hyPipe.GetProject(hyPipe1.EndConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe1.EndConnector.Origin);
                        returnPoint.Add(resultPoint);
                        isReturn = true;
                    }
                }
            }
            return returnPoint;

        }

        /// <summary>
        /// 连接两根点于线，1的投影和2的投影
        /// </summary>
        /// <param name="hyPipes"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        private List<HYPiping<Pipe>> GetNewPipe(IList<HYPiping<Pipe>> hyPipes, Document doc)
        {
            List<HYPiping<Pipe>> returnPipes = new List<HYPiping<Pipe>>();
            XYZ resultPoint = hyPipes[0].GetDefferentPlaneInstersection(hyPipes[1].Piping);
            //在另外一条管线上的点
            XYZ resultPoint2 = hyPipes[1].GetDefferentPlaneInstersection(hyPipes[0].Piping);
            //获得在另外一条的管线的点
            Pipe pipe = hyPipes[0].GetDiameter() < hyPipes[1].GetDiameter() ? hyPipes[0].Piping : hyPipes[1].Piping;
            //获得线的类型
            Connector connector = hyPipes[0].GetCloseConnector(resultPoint);
            Connector connector2 = hyPipes[1].GetCloseConnector(resultPoint2);
            if (connector.IsConnected && !hyPipes[0].IsPointOnPipingCurve(resultPoint))
            {
                Connector connector1 = hyPipes[0].GetDistanceConnector(resultPoint);
                XYZ direction = (connector1.Origin - connector.Origin).Normalize();
                double length = connector1.Origin.DistanceTo(resultPoint) + 0.3;

                XYZ point = resultPoint + direction * length;
                XYZ point1 = resultPoint2 + direction * length;
                Pipe newPipe = HYRevitTools.NewPipe(pipe, point, point1);
                Pipe newPipe1 = HYRevitTools.NewPipe(pipe, resultPoint2, point1);
                IList<Pipe> newPipes = new List<Pipe>();
                newPipes.Add(newPipe);
                newPipes.Add(newPipe1);
                NewElbowFitting(newPipes);
                returnPipes.Add(new HYPiping<Pipe>(newPipe));
                returnPipes.Add(new HYPiping<Pipe>(newPipe1));
            }
            else if (connector2.IsConnected && !hyPipes[1].IsPointOnPipingCurve(resultPoint2))
            {
                Connector connector3 = hyPipes[1].GetDistanceConnector(resultPoint2);
                XYZ direction = (connector3.Origin - connector2.Origin).Normalize();
                double length = connector3.Origin.DistanceTo(resultPoint2) + 0.3;

                XYZ point = resultPoint + direction * length;
                XYZ point1 = resultPoint2 + direction * length;
                Pipe newPipe = HYRevitTools.NewPipe(pipe, point, point1);
                Pipe newPipe1 = HYRevitTools.NewPipe(pipe, resultPoint, point);
                IList<Pipe> newPipes = new List<Pipe>();
                newPipes.Add(newPipe);
                newPipes.Add(newPipe1);
                NewElbowFitting(newPipes);
                returnPipes.Add(new HYPiping<Pipe>(newPipe1));
                returnPipes.Add(new HYPiping<Pipe>(newPipe));
            }
            else
            {
                Pipe newPipe = HYRevitTools.NewPipe(pipe, resultPoint, resultPoint2);

                HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(newPipe);
                returnPipes.Add(hyPipe);
                returnPipes.Add(hyPipe);
            }
            //创建一根线连接两根线，则
            return returnPipes;



        }

      /// <summary>
      ///  得到两根管线的交点
      /// </summary>
      /// <param name="hyPipes"></param>
      /// <returns></returns>
        private Pipe GetPointOnPipe(IList<Pipe> hyPipes)
        {
            Pipe pipe = null;
            HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(hyPipes[0]);
            HYPiping<Pipe> hyPipe1 = new HYPiping<Pipe>(hyPipes[1]);
            if (hyPipes.Count == 2)
            {
                //返回水管1
                XYZ pointOneOnLine = hyPipe.IntersectionPoint(hyPipe1.Piping, 0.03);
                if (pointOneOnLine != null)
                {
                    if (hyPipe.IsPointOnPipingCurve(pointOneOnLine))//如果第一根管上
                    {
                        pipe = hyPipe.Piping;
                    }
                    else if (hyPipe1.IsPointOnPipingCurve(pointOneOnLine))//如果第二根管线上
                    {
                        pipe = hyPipe1.Piping;
                    }

                }
            }
            return pipe;
        }

        /// <summary>
        /// 管径管排序,返回有大小先后，可以获得两根线，根据管径
        /// </summary>
        /// <param name="pipes">需要分类的管</param>
        /// <returns></returns>
        private IList<HYPiping<Pipe>> PipesOrderByType(IList<Pipe> pipes)
        {
            IList<HYPiping<Pipe>> returnPipes = new List<HYPiping<Pipe>>();
            IList<HYPiping<Pipe>> hyPipes = new List<HYPiping<Pipe>>();
            foreach (Pipe pipe in pipes)
            {
                returnPipes.Add(new HYPiping<Pipe>(pipe));
            }
            returnPipes = returnPipes.OrderBy(c => c.GetSystemElementId().IntegerValue).ToList();
            //排序水管
            int count = returnPipes.Count;
            for (int i = 0; i < count; i = i + 2)
            {
                if (i + 1 < count)
                {
                    if (returnPipes[i].GetSystemElementId().IntegerValue == returnPipes[i + 1].GetSystemElementId().IntegerValue)
                    {
                        hyPipes.Add(returnPipes[i]);
                        hyPipes.Add(returnPipes[i + 1]);
                        for (int j = i + 1; j < count; j++)
                        {
                            if (j + 1 < count&&returnPipes[j].GetSystemElementId().IntegerValue!=returnPipes[j+1].GetSystemElementId().IntegerValue)
                            {
                                
                                    i = j - 1;
                                    break;
                                
                            }
                        }
                    }
                    else
                        i = i - 1;
                }
            }
            //将每种系统类型的管水管放在一起，可能有剩余未被放入
            return hyPipes;
        }

        //返回喷淋的点
        private Connector GetHSprinklersConnector(FamilyInstance fi)
        {
            Connector connector = null;
            ConnectorSetIterator connectors = fi.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            while (connectors.MoveNext())
            {
                Connector connector1 = connectors.Current as Connector;
                if (connector1 != null)
                {
                    connector = connector1;
                    break;
                }
            }
            return connector;
        }
        //获取定位点
        private XYZ GetLocationPoint(FamilyInstance fi)
        {
            var location = fi.Location as LocationPoint;
            return location.Point;
        }

        /// <summary>
        /// 获取与connector方向一致的一个点
        /// </summary>
        /// <param name="connector">连接件</param>
        /// <returns>XYZ</returns>
        private XYZ GetConnectorDirectionPoint(Connector connector)
        {
            XYZ xyz = null;
            if (connector != null)
            {
                Transform trf = connector.CoordinateSystem;
                xyz = connector.Origin + 0.1 * trf.BasisZ;
            }

            return xyz;

        }

        private XYZ GetConnectorDirectionPoint(Connector connector, double distance)
        {
            XYZ xyz = null;
            if (connector != null)
            {
                Transform trf = connector.CoordinateSystem;
                xyz = connector.Origin + distance * trf.BasisZ;
            }

            return xyz;

        }
        #endregion

        private XYZ GetCurveIntersection(Curve curve1,Curve curve2)
        {
            XYZ endPoint = new XYZ();
            endPoint = null;
            IntersectionResultArray iResultArray = new IntersectionResultArray();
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
                    if (!sprinklersconn.IsConnected)
                    {
                        //创建新管，从交点到喷嘴
                        Pipe madePipe = doc.Create.NewPipe(endPoint, sprinklersconn, PipingLink.Piping.PipeType);
                        PipeSetParameter(sprinklersconn, madePipe);
                        doc.Regenerate();
                        var newPlPipe = new WelviVio.Revit.HYPiping<Pipe>(madePipe);
                        Connector endConn = PipingLink.GetAppropriateConnector(endPoint);
                        Connector endConn2 = newPlPipe.GetAppropriateConnector(endPoint);
                        if (endConn != null && endConn2 != null && !endConn.IsConnected && !endConn2.IsConnected)
                        {
                                doc.Create.NewElbowFitting(endConn, endConn2);
                                flag = true;
                        }
                     
                    }
                 
                }
                // Only a placed elbow is committed; otherwise the finally block rolls back.
                if (flag)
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
            SubTransaction subTran = null;

            //验证能否连通
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                subTran = new SubTransaction(doc);
                subTran.Start();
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
                    flag = true;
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
                        flag = true;
                    }
                }
                if (flag)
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
                // A failed take-off rolls back the branch pipes already created.
                if (subTran != null && TransactionStatus.Committed != subTran.GetStatus())
                {
                    subTran.RollBack();
                }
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
            SubTransaction subTran = null;
            //验证能否连通
            try
            {
                Document doc = pipe.Document;

                Connector sprinklersconn = GetHSprinklersConnector(sprinklers);
                subTran = new SubTransaction(doc);
                subTran.Start();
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
                if (subPipe != null)
                    subTran.Commit();
                return subPipe;
            }
            catch (Exception ex)
            {

                subPipe = null;
                return subPipe;
            }
            finally
            {
                // A failed take-off rolls back the branch pipes and elbow already created.
                if (subTran != null && TransactionStatus.Committed != subTran.GetStatus())
                {
                    subTran.RollBack();
                }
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
            IntersectionResult result = hyPipe.GetLocationCurve().Project(sprinklersLocationPoint);//点 XYZ同时包含index值
            Curve centerLine = Line.get_Bound(hyPipe.StartConnector.Origin, hyPipe.EndConnector.Origin);
            centerLine.MakeUnbound();
            IntersectionResult result2 = centerLine.Project(sprinklersLocationPoint);//点 XYZ同时包含index值
            endPoints.Add(result.XYZPoint);//端点1
            Line slv = centerLine as Line;
            Line lin = Line.get_Bound(sprinklersOrigin, sprinklersLocationPoint);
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
            if (result.XYZPoint.IsAlmostEqualTo(result2.XYZPoint) == true)
            {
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
                    doc.Regenerate();
                    if (pp != null)
                    {
                        var pipeSublink = new WelviVio.Revit.HYPiping<Pipe>(pp[1]);


                        doc.Create.NewTeeFitting(PipingLink.GetAppropriateConnector(endPoint), pipeSublink.GetAppropriateConnector(endPoint), newPipeLink.GetAppropriateConnector(endPoint));
                        flag = true;
                    }
                    else
                    {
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

        // ..........首尾连水管时，判断接上的水管
        private Pipe CheckPipeEndPoint(HYPiping<Pipe> hyPipe, HYPiping<Pipe> hyPipe2, ref XYZ endPoint)
        {
            Pipe pipeResult = null;
            double dOriginalLength = hyPipe.StartConnector.Origin.DistanceTo(endPoint) + hyPipe.EndConnector.Origin.DistanceTo(endPoint);
            double dExtendlength = hyPipe2.StartConnector.Origin.DistanceTo(endPoint) + hyPipe2.EndConnector.Origin.DistanceTo(endPoint);
            if (dOriginalLength - dExtendlength < 0.0001)  // 未延长水管
            {
                pipeResult = hyPipe2.Piping;
                if (hyPipe2.StartConnector.Origin.DistanceTo(endPoint) > hyPipe2.EndConnector.Origin.DistanceTo(endPoint))
                {
                    endPoint = hyPipe2.EndConnector.Origin;
                }
                else
                {
                    endPoint = hyPipe2.StartConnector.Origin;
                }
            }
            else
            {
                pipeResult = hyPipe.Piping;
                if (hyPipe.StartConnector.Origin.DistanceTo(endPoint) > hyPipe.EndConnector.Origin.DistanceTo(endPoint))
                {
                    endPoint = hyPipe.EndConnector.Origin;
                }
                else
                {
                    endPoint = hyPipe.StartConnector.Origin;
                }
            }
            return pipeResult;
        }

        // ..........首尾连水管时，判断接上的水管
        private Pipe CheckPipeEndPoint(HYPiping<Pipe> hyPipe, ref XYZ endPoint)
        {
            Pipe pipeResult = null;
            pipeResult = hyPipe.Piping;
            if (hyPipe.StartConnector.Origin.DistanceTo(endPoint) < hyPipe.EndConnector.Origin.DistanceTo(endPoint)) // startPnt<endPnt
            {
                endPoint = hyPipe.StartConnector.Origin;
            }
            else
            {
                endPoint = hyPipe.EndConnector.Origin;
            }
            return pipeResult;
        }


        /// <summary>
        /// 采用首尾相连接方式批量穿插立管到水管
        /// </summary>
        /// <param name="pipe">当前选中管段</param>
        /// <param name="hSprinklers">连接立管1</param>
        /// <param name="hSprinklers2">连接立管2</param>
        /// <param name="endPoint">当前水管端头点，经过十字、端头连接时水管端头会发生变化</param>
        /// <returns>接入的水管</returns>
        public IList<Pipe> PipeConnectHSprinklersCross(ref Pipe pipe, FamilyInstance hSprinklers, FamilyInstance hSprinklers2, ref XYZ endPoint)
        {
            IList<Pipe> listPipe = new List<Pipe>();
            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;
                Connector connectorFirst = GetHSprinklersConnector(hSprinklers);
                Connector connectorSecond = GetHSprinklersConnector(hSprinklers2);
                subTran = new SubTransaction(doc);
                subTran.Start();

                // 获得立管1的起始点和终止点
                IList<XYZ> listOriginTerminalFirst = new List<XYZ>();
                // 获得立管2的起始点和终止点
                IList<XYZ> listOriginTerminalSecond = new List<XYZ>();
                // 获得立管1的中心线和管段中心线的交点
                listOriginTerminalFirst.Add(connectorFirst.Origin);
                listOriginTerminalFirst.Add(GetConnectorDirectionPoint(connectorFirst));
                // 获得立管2的中心线和管段中心线的交点
                listOriginTerminalSecond.Add(connectorSecond.Origin);
                listOriginTerminalSecond.Add(GetConnectorDirectionPoint(connectorSecond));

                HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);

                Line lineStandardFirst = Line.get_Bound(listOriginTerminalFirst[0], listOriginTerminalFirst[1]);
                Line lineStandardPipe = Line.get_Bound(hypipe.StartConnector.Origin, hypipe.EndConnector.Origin);
                Line lineStandardSecond = Line.get_Bound(listOriginTerminalSecond[0], listOriginTerminalSecond[1]);
                lineStandardFirst.MakeUnbound();
                lineStandardPipe.MakeUnbound();
                lineStandardSecond.MakeUnbound();

                // 计算水管和两个立管中心线的交点，水管和立管中心线一般情况下不会相交，一定要做延长
                XYZ ptIntersectionFirst = GetCurveIntersection(lineStandardFirst, lineStandardPipe);
                XYZ ptIntersectionSecond = GetCurveIntersection(lineStandardSecond, lineStandardPipe);

                // 如果计算后的两个点
                if (ptIntersectionFirst != null && ptIntersectionFirst.IsAlmostEqualTo(ptIntersectionSecond))
                {
                    Pipe pipeAdapter = doc.Create.NewPipe(ptIntersectionFirst, connectorFirst, hypipe.Piping.PipeType);
                    PipeSetParameter(connectorFirst, pipeAdapter);
                    Pipe pipeAdapter1 = doc.Create.NewPipe(ptIntersectionFirst, connectorSecond, hypipe.Piping.PipeType);
                    PipeSetParameter(connectorSecond, pipeAdapter1);

                    HYPiping<Pipe> hypipeAdapter = new HYPiping<Pipe>(pipeAdapter);
                    HYPiping<Pipe> hypipeAdapter1 = new HYPiping<Pipe>(pipeAdapter1);

                    IList<Pipe> listPipeSeparate = hypipe.Separate(ptIntersectionFirst);

                    doc.Regenerate();
                    if (listPipeSeparate != null)
                    {
                        HYPiping<Pipe> hypipeAdapter3 = new HYPiping<Pipe>(listPipeSeparate[1]);
                        doc.Create.NewCrossFitting(hypipe.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter3.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter1.GetAppropriateConnector(ptIntersectionFirst));

                        listPipe.Add(hypipeAdapter.Piping);
                        listPipe.Add(hypipeAdapter1.Piping);
                        pipe = CheckPipeEndPoint(hypipe, hypipeAdapter3, ref endPoint);  // 获得到底哪根管含有端头点
                    }
                    else
                    {
                        // A null result tells the caller the split did not happen. The finally
                        // block rolls back the adapter pipes already created.
                        listPipe = null;
                    }

                }
                else
                {
                    int iAngleFirst = 1, iAngleSecond = 1;

                    #region 判断角度

                    IList<XYZ> listPointResultFirst = GetPipeHSprinklersPoint(listOriginTerminalFirst[0], listOriginTerminalFirst[1], hypipe, ref iAngleFirst);
                    IList<XYZ> listPointResultSecond = GetPipeHSprinklersPoint(listOriginTerminalSecond[0], listOriginTerminalSecond[1], hypipe, ref iAngleSecond);
                    if (listPointResultFirst != null && listPointResultFirst.Count > 1 && listPointResultSecond != null && listPointResultSecond.Count > 1 && listPointResultFirst[0].IsAlmostEqualTo(listPointResultSecond[0]))
                    {
                        Pipe pipeAdapterFirst = doc.Create.NewPipe(listPointResultFirst[1], connectorFirst, hypipe.Piping.PipeType);
                        PipeSetParameter(connectorFirst, pipeAdapterFirst);
                        Pipe pipeElbow1 = HYRevitTools.NewPipe(hypipe.Piping, listPointResultFirst[0], listPointResultFirst[1]);
                        PipeSetParameter(connectorFirst, pipeElbow1);
                        Pipe pipeAdapterSecond = doc.Create.NewPipe(listPointResultSecond[1], connectorSecond, hypipe.Piping.PipeType);
                        PipeSetParameter(connectorSecond, pipeAdapterSecond);
                        Pipe pipeElbow2 = HYRevitTools.NewPipe(hypipe.Piping, listPointResultSecond[0], listPointResultSecond[1]);
                        PipeSetParameter(connectorSecond, pipeElbow2);
                        doc.Regenerate();

                        HYPiping<Pipe> hypipeAdapterFirst = new HYPiping<Pipe>(pipeAdapterFirst);
                        HYPiping<Pipe> hypipeElbow1 = new HYPiping<Pipe>(pipeElbow1);
                        HYPiping<Pipe> hypipeAdapterSecond = new HYPiping<Pipe>(pipeAdapterSecond);
                        HYPiping<Pipe> hypipeElbow2 = new HYPiping<Pipe>(pipeElbow2);

                        doc.Create.NewElbowFitting(hypipeAdapterFirst.GetAppropriateConnector(listPointResultFirst[1]), hypipeElbow1.GetAppropriateConnector(listPointResultFirst[1]));
                        doc.Create.NewElbowFitting(hypipeAdapterSecond.GetAppropriateConnector(listPointResultSecond[1]), hypipeElbow2.GetAppropriateConnector(listPointResultSecond[1]));
                        if (iAngleFirst == 1 && iAngleSecond == 1)
                        {
                            IList<Pipe> listPipeSeparate = hypipe.Separate(listPointResultFirst[0]);
                            doc.Regenerate();
                            if (listPipeSeparate != null)
                            {
                                HYPiping<Pipe> hypipeSeparate = new HYPiping<Pipe>(listPipeSeparate[1]);
                                doc.Create.NewCrossFitting(hypipe.GetAppropriateConnector(listPointResultFirst[0]), hypipeSeparate.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow1.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow2.GetAppropriateConnector(listPointResultFirst[0]));

                                listPipe.Add(hypipeElbow1.Piping);
                                listPipe.Add(hypipeElbow2.Piping);
                                pipe = CheckPipeEndPoint(hypipe, hypipeSeparate, ref endPoint);
                            }
                            else
                            {
                                listPipe = null;
                            }
                        }
                        else
                        {
                            doc.Create.NewTeeFitting(hypipeElbow1.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow2.GetAppropriateConnector(listPointResultFirst[0]), hypipe.GetAppropriateConnector(listPointResultFirst[0]));
                            listPipe.Add(hypipeElbow1.Piping);
                            listPipe.Add(hypipeElbow2.Piping);
                            pipe = CheckPipeEndPoint(hypipe, ref endPoint);
                        }
                    }

                    #endregion
                }
                // Commit only on the full path that joined the risers. Any exception or failure
                // skips it, and the finally block then rolls back everything created here.
                if (listPipe != null && listPipe.Count > 0)
                    subTran.Commit();
                return listPipe;

            }
            catch (Exception)
            {
                listPipe = null;
                return listPipe;
            }
            finally
            {
                if (subTran != null)
                {
                    TransactionStatus transStatus = subTran.GetStatus();
                    if (transStatus != TransactionStatus.Committed)
                        subTran.RollBack();
                }
            }
        }

        // ..........判断水管连接立管水平，返回一个管
        private Pipe CheckPipeLength(Pipe pipe, IList<Element> listTermianl)
        {
            Pipe pipeResult = null;
            HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);
            List<XYZ> listProjectPoint = new List<XYZ>();
            List<XYZ> listPointOutOfLine = new List<XYZ>();
            List<XYZ> listPipeOutPointFromDuct = new List<XYZ>();
            foreach (Element elem in listTermianl)
            {
                XYZ point = HYRevitTools.GetLoctaionPoint(elem);
                listProjectPoint.Add(hypipe.GetProject(point));
                listPointOutOfLine.Add(hypipe.GetLineProject(point));
            }
            bool bLabel = false;
            foreach (XYZ ptLine in listPointOutOfLine)
            {
                bLabel = false;
                foreach (XYZ ptProject in listProjectPoint)
                {
                    if (ptProject.IsAlmostEqualTo(ptLine))
                    {
                        bLabel = true;
                    }
                }
                if (!bLabel)
                {
                    listPipeOutPointFromDuct.Add(ptLine);
                }
            }
            if (listPipeOutPointFromDuct.Count > 0)
            {
                XYZ startPoint = hypipe.StartConnector.Origin;
                XYZ endPoint = hypipe.EndConnector.Origin;
                XYZ vector = (endPoint - startPoint).Normalize();
                foreach (XYZ ptOut in listPipeOutPointFromDuct)
                {
                    if (startPoint.DistanceTo(ptOut) < endPoint.DistanceTo(ptOut))
                    {
                        // 采用向量进行判断，防止，投影点在外边线上
                        XYZ ptOutVector = (startPoint - ptOut).Normalize();
                        if (ptOutVector.IsAlmostEqualTo(vector))
                        {
                            startPoint = ptOut;
                        }
                    }
                    else
                    {
                        XYZ ptOutVector = (ptOut - endPoint).Normalize();
                        if (ptOutVector.IsAlmostEqualTo(vector))
                        {
                            endPoint = ptOut;
                        }
                    }
                }
                pipeResult = hypipe.Extend(startPoint, endPoint);
            }
            else
                pipeResult = pipe;
            return pipeResult;
        }

        // ..........批量连接水管和立管
        public bool PipeConnectHSprinklersByRectangle(Pipe pipe, IList<Element> listSprinklers, int connectType)
        {
            if (pipe == null || listSprinklers == null)
                return true;

            pipeConnectType = connectType;  // 构件和水管的连接方式

            bool bInit = false;
            IList<AutoConnectParameter> listParam1 = null;
            IList<AutoConnectParameter> listParam2 = null;

            try
            {
                Document doc = pipe.Document;
                pipe = CheckPipeLength(pipe, listSprinklers); //.................. 判断水管水平或者垂直，返回一个管

                ConnectHelper ch = new ConnectHelper();
                listParam1 = ch.InitHYElement(pipe, listSprinklers);

                IList<Connector> listConnector = new List<Connector>();
                listConnector = ch.GetPipeConnectorEnd(pipe);
                XYZ pnt1, pnt2;
                pnt1 = listConnector[0].Origin;
                pnt2 = listConnector[1].Origin;
                // 批量连接立管
                listParam2 = ch.PositionAssign(ch.OrderByDistanceOfEnd(pnt1, pnt2, listParam1), pnt1, pnt2);
                IList<AutoConnectParameter> listDuctConnect = new List<AutoConnectParameter>();
                int iIndexSprinklers = 1;
                for (int i = 0, j = 0; i < listParam2.Count; i++)
                {
                    for (j = i; j < listParam2.Count; j++)
                    {
                        if (listParam2[j].IndexOfDuct == iIndexSprinklers)
                        {
                            listDuctConnect.Add(listParam2[j]);
                        }
                        else
                        {
                            i = j - 1;
                            break;
                        }
                    }
                    if (i != j - 1)
                        i = j - 1;
                    if (listDuctConnect.Count > 0)
                    {
                        if (listDuctConnect.Count > 1)
                        {
                            if (!ch.IsElementAlign(listDuctConnect))
                            {
                                List<Element> listElem = new List<Element>();
                                foreach (AutoConnectParameter param in listDuctConnect)
                                {
                                    listElem.Add(doc.GetElementById(param.ElementId));
                                }
                                ch.AlignElement(pnt1, pnt2, listElem);
                            }
                        }
                        else if (listDuctConnect[0].PositionFlag == 3 && listDuctConnect[0].VectorToDuct.GetLength() < 0.33)  // 处于立管投影线上
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                            listDuctConnect[0].PositionFlag = 1;
                        }
                        else if (listDuctConnect[0].PositionFlag == 1 && listDuctConnect[0].VectorToDuct.GetLength() > 0.0001)
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                        }
                        else if (listDuctConnect[0].PositionFlag == 2)
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                        }
                        #region 排列后进行分析

                        if (listDuctConnect[0].PositionFlag == 2)
                        {
                            ConnectPipeSprinklersLoop2(doc, ref pipe, listDuctConnect);
                        }
                        else if (listDuctConnect[0].PositionFlag == 1)
                        {
                            pnt1 = ConnectPipeSprinklersLoop1(doc, ref pipe, listDuctConnect, pnt1);
                        }
                        else if (listDuctConnect[0].PositionFlag == 3)
                        {
                            IList<AutoConnectParameter> listOrder = ch.OrderByOfVector(listDuctConnect);
                            pnt1 = ConnectPipeSprinklersLoop3(doc, ref pipe, listOrder, pnt1);
                        }

                        #endregion
                    }
                    doc.Regenerate();
                    listDuctConnect.Clear();
                    iIndexSprinklers++;
                    bInit = true;
                }
            }
            catch (Exception)
            {
                bInit = false;
            }
            return bInit;
        }

        // ..........放置二通，立管连接水管弯头连接
        private void ConnectPipeSprinklersLoop2(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam)
        {
            foreach (AutoConnectParameter param in listParam)
            {
                PipeConnectHSprinklersElbow(ref pipe, doc.GetElementById(param.ElementId) as FamilyInstance);
            }
        }

        // ...........位置关系1，立管连接水管二通
        private XYZ ConnectPipeSprinklersLoop1(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam, XYZ endPoint)
        {
            Pipe pipeTemp = pipe;
            XYZ endPointTemp = endPoint;
            foreach (AutoConnectParameter param in listParam)
            {
                XYZ endPointTime = endPointTemp;
                Pipe pipeTime = pipeTemp;
                if (pipeConnectType == 1)
                {
                    PipeConnectHSprinklersTee(ref pipeTime, doc.GetElementById(param.ElementId) as FamilyInstance, ref endPointTime);
                }
                else
                {
                    PipeConnectHSprinklersTakeOff(pipeTime, doc.GetElementById(param.ElementId) as FamilyInstance);
                }
                endPointTemp = endPointTime;
                pipeTemp = pipeTime;
            }

            pipe = pipeTemp;
            return endPointTemp;
        }

        // ..........位置关系3，立管连接水管四通
        private XYZ ConnectPipeSprinklersLoop3(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam, XYZ endPoint)
        {
            Pipe pipeTemp = pipe;
            XYZ endPointTemp = endPoint;
            int iIndexRecord = 0;//..记录新距离位置
            for (int i = 0; i < listParam.Count; i++)
            {
                if (listParam[0].IndexOfElement == listParam[i].IndexOfElement)
                {
                    iIndexRecord = i;
                }
            }
            if (iIndexRecord != 0)
            {
                IList<Pipe> listPipeResult = PipeConnectHSprinklersCross(ref pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, doc.GetElementById(listParam[iIndexRecord].ElementId) as FamilyInstance, ref endPointTemp);
                // A pair that could not be crossed is left unjoined, and the pipe and end point
                // stay as they were.
                if (listPipeResult == null || listPipeResult.Count < 2)
                    return endPoint;
                ConnectHelper ch = new ConnectHelper();
                IList<AutoConnectParameter> listParamTime = new List<AutoConnectParameter>();
                Pipe pipe1 = listPipeResult[0];
                Pipe pipe2 = listPipeResult[1];
                if (iIndexRecord > 1)
                {
                    XYZ pOut = ch.GetProjectOnPipe(listPipeResult[0], doc.GetElementById(listParam[1].ElementId), 0.0001);
                    if (pOut != null)
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[0].LocationPoint.Point));

                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[iIndexRecord].LocationPoint.Point));
                    }
                    else
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[0].LocationPoint.Point));

                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[iIndexRecord].LocationPoint.Point));
                    }
                }
                else if (iIndexRecord + 1 < listParam.Count)
                {
                    XYZ pOut = ch.GetProjectOnPipe(listPipeResult[0], doc.GetElementById(listParam[iIndexRecord + 1].ElementId), 0.0001);
                    if (pOut != null)
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[iIndexRecord].LocationPoint.Point));
                    }
                    else
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[iIndexRecord].LocationPoint.Point));
                    }
                }
            }
            else if (iIndexRecord == 0)
            {
                ConnectHelper ch = new ConnectHelper();
                Pipe pipeTime = null;
                if (pipeConnectType == 1)
                {
                    pipeTime = PipeConnectHSprinklersTee(ref pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, ref endPointTemp);
                }
                else
                {
                    pipeTime = PipeConnectHSprinklersTakeOff(pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, true);
                }

                IList<AutoConnectParameter> listParamTime = new List<AutoConnectParameter>();
                listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                ConnectPipeSprinklersLoop1(doc, ref pipeTime, listParamTime, GetEndPointOfPipe(pipeTime, listParam[iIndexRecord].LocationPoint.Point));
            }
            pipe = pipeTemp;
            return endPointTemp;
        }


        // ..........获得水管离某一点的最近端点，出水管的时候输入的点
        private XYZ GetEndPointOfPipe(Pipe pipe, XYZ point)
        {
            XYZ endPoint = new XYZ();
            ConnectHelper ch = new ConnectHelper();
            IList<Connector> listEnd = ch.GetPipeConnectorEnd(pipe);
            if (listEnd[0].Origin.DistanceTo(point) > listEnd[1].Origin.DistanceTo(point))
            {
                endPoint = listEnd[1].Origin;
            }
            else
            {
                endPoint = listEnd[0].Origin;
            }
            return endPoint;
        }

        // ..........获得从下标N开始的对象，指向外侧的数据列表,不包括立管，从下标N开始
        private IList<AutoConnectParameter> GetElementOutFirst(Document doc, IList<AutoConnectParameter> listElem, int iPosition)
        {
            IList<AutoConnectParameter> listResultOutFirst = new List<AutoConnectParameter>();
            for (int i = iPosition; i < listElem.Count; i++)
            {
                if (i < listElem.Count)
                {
                    if (listElem[i].IndexOfElement <= 1)
                    {
                        break;
                    }
                    else
                    {
                        listResultOutFirst.Add(listElem[i]);
                    }
                }
            }
            return listResultOutFirst;
        }



        public bool NewBeatchPipeEquipment(IList<FamilyInstance> familyInstances, IList<Pipe> pipes)
        {
            bool bResult = false;
            IList<HYPiping<Pipe>> hypipes = new List<HYPiping<Pipe>>();
            List<HYLine> listLine = new List<HYLine>();
            List<XYZ> listPtFamilyInstanceDuct = new List<XYZ>();
            foreach (Pipe pipe in pipes)
            {
                HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);
                hypipes.Add(hypipe);
            }
            #region ..........批量水系统设备加水管

            HYPiping<Pipe> hypipeStandard = null;  //................... pipes第1根管为标准管
            // 起点和终点的方向向量
            XYZ ptStartDirection = new XYZ();
            XYZ ptEndDirection = new XYZ();
            foreach (HYPiping<Pipe> pipe in hypipes)
            {
                hypipeStandard = pipe;
                ptStartDirection = pipe.StartConnector.Origin;
                ptEndDirection = pipe.EndConnector.Origin;

                //判断选择的管都是平行的
                foreach (HYPiping<Pipe> child in hypipes)
                {
                    if (!pipe.IsParallel(child.Piping))
                        throw new Exception("多个设备批量连接时，所有水管须平行");

                    HYLine line = new HYLine(child.StartConnector.Origin, child.EndConnector.Origin);
                    listLine.Add(line);
                    // 获得偏移管始端还是末端
                    if (!child.StartConnector.Connector.CoordinateSystem.BasisZ.IsAlmostEqualTo(pipe.StartConnector.Connector.CoordinateSystem.BasisZ))
                    {
                        listPtFamilyInstanceDuct.Add(child.StartConnector.Origin);
                    }
                    else
                    {
                        listPtFamilyInstanceDuct.Add(child.EndConnector.Origin);
                    }
                }
                break;  // 用Pipe选取的第一根管作为标准管
            }

            // 1 首先对设备进行排序
            IList<EquipmentCoilDouble> listDouble = new List<EquipmentCoilDouble>();
            // 连接设备
            EquipmentCoilDouble fiDouble;
            {
                // 根据标准管，对设备进行连接
                for (int i = 0; i < familyInstances.Count; i++)
                {
                    bool bIn = false;
                    for (int j = i + 1; j < familyInstances.Count; j++)
                    {
                        if (IsAlignEquipment(familyInstances[i], familyInstances[j], hypipeStandard))//单个连接
                        {
                            fiDouble = new EquipmentCoilDouble(familyInstances[i], familyInstances[j], true, PointToFiDistance(familyInstances[i], hypipeStandard));
                            listDouble.Add(fiDouble);
                            bIn = true;
                            break;
                        }
                    }
                    if (!bIn && !IsExistInEquipmentDouble(listDouble, familyInstances[i]))
                    {
                        fiDouble = new EquipmentCoilDouble(familyInstances[i], null, false, PointToFiDistance(familyInstances[i], hypipeStandard));
                        listDouble.Add(fiDouble);
                    }
                    if (!bIn && i == familyInstances.Count - 2 && !IsExistInEquipmentDouble(listDouble, familyInstances[i + 1]))
                    {
                        fiDouble = new EquipmentCoilDouble(familyInstances[i + 1], null, false, PointToFiDistance(familyInstances[i + 1], hypipeStandard));
                        listDouble.Add(fiDouble);
                    }
                }
                //↓按照距离进行排序
                listDouble = listDouble.OrderBy(c => c.Position).ToList();
                foreach (EquipmentCoilDouble oldDouble in listDouble)
                {
                    if (oldDouble.IsDouble)
                    {
                        hypipes.Clear();
                        foreach (Pipe pipe in pipes)
                        {
                            hypipes.Add(new HYPiping<Pipe>(pipe));
                        }
                        IList<HYPiping<Pipe>> listPipeResult = EquipmentConnect(oldDouble, hypipes);
                        PipesConnect(listPipeResult, oldDouble.ElemFirst.Document, ref pipes);
                    }
                    else
                    {
                        NewBeatchPipeEquipment(oldDouble.ElemFirst, ref pipes, 1);
                    }

                    // 重新计算水管偏移的距离
                    IList<Pipe> pipTimes = new List<Pipe>();
                    // 管上侧管以相同的距离生成，双设备的时候为母管

                    foreach (HYLine lineTime in listLine)
                    {
                        foreach (Pipe pipe in pipes)
                        {
                            bool bLabel = false;
                            HYPiping<Pipe> hypipeTime = new HYPiping<Pipe>(pipe);

                            if (lineTime.IsLineOnLine(hypipeTime.GetLocationCurve() as Line)) // 选中的管，是否在offsetPipe的旁边
                            {
                                foreach (XYZ pnt in listPtFamilyInstanceDuct) // 这跟管是否在偏移管的旁边
                                {
                                    if (pnt.IsAlmostEqualTo(hypipeTime.StartConnector.Origin) || pnt.IsAlmostEqualTo(hypipeTime.EndConnector.Origin))
                                    {
                                        pipTimes.Add(pipe);
                                        bLabel = true;
                                        break;
                                    }
                                }
                                if (bLabel)
                                    break;
                            }
                        }
                    }
                    // 但母管连水管和设备，不偏移的时候，连一根
                    if (pipTimes.Count == listLine.Count)
                    {
                        pipes = pipTimes;
                    }
                    bResult = true;
                }
            }

            #endregion
            return bResult;
        }


        private bool IsExistInEquipmentDouble(IList<EquipmentCoilDouble> fiDoubleList, FamilyInstance fi)
        {
            bool bIs = false;
            foreach (EquipmentCoilDouble fiDouble in fiDoubleList)
            {
                if (fiDouble.ElemFirst != null && fi.Id == fiDouble.ElemFirst.Id)
                {
                    bIs = true;
                }
                else if (fiDouble.ElemSecond != null && fi.Id == fiDouble.ElemSecond.Id)
                {
                    bIs = true;
                }
            }
            return bIs;
        }

        //水管连接设备
        /// <summary>
        /// Connects each free piping connector of the equipment to a parallel main of the same
        /// system type with a short pipe, all inside one sub-transaction. An exception rolls back
        /// the sub-transaction and is rethrown; the rethrow resets its stack trace. The pipes list
        /// is passed by reference because PipesConnect may replace it.
        /// </summary>
        public bool NewBeatchPipeEquipment(FamilyInstance familyInstance, ref IList<Pipe> pipes, int equipmentType = 0)
        {
            bool result = false;
            SubTransaction subTran = null;
            try
            {
                if (pipes == null || pipes.Count < 1 || familyInstance == null)
                {
                    throw new System.ArgumentNullException("Pipe or Equipment", "is null");
                }
                Document doc = pipes[0].Document;
                ConnectHelper ch = new ConnectHelper();
                IList<Connector> connectors = ch.GetHYElementConnector(familyInstance, Domain.DomainPiping);
                IList<HYPiping<Pipe>> hyPipeSons = new List<HYPiping<Pipe>>();              
                subTran = new SubTransaction(doc);
                subTran.Start();                
                hyPipeSons = PipesAndConnectorOrderByType(connectors, pipes, doc, equipmentType);
                result = PipesConnect(hyPipeSons, doc, ref pipes); //对pipes进行操作;
                subTran.Commit();
                return result;
            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                if (subTran != null && TransactionStatus.Committed != subTran.GetStatus())
                {
                    subTran.RollBack();
                }
            }
        }
        /// <summary>
        /// 设备连接字段参数判断
        /// </summary>
        /// <param name="familyInstance"></param>
        /// <param name="pipes"></param>
        /// <param name="equipmentType"></param>
        /// <param name="conType"></param>
        /// <returns></returns>
        public bool NewBeatchPipeEquipment(FamilyInstance familyInstance, ref IList<Pipe> pipes, string equipmentType, string conType="1")
        {
            bool result = false;
            SubTransaction subTran = null;
            try
            {
                if (pipes == null || pipes.Count < 1 || familyInstance == null)
                {
                    throw new System.ArgumentNullException("Pipe or Equipment", "is null");
                }
                Document doc = pipes[0].Document;
                ConnectHelper ch = new ConnectHelper();
                IList<Connector> connectors = ch.GetHYElementConnector(familyInstance, Domain.DomainPiping);
                IList<HYPiping<Pipe>> hyPipeSons = new List<HYPiping<Pipe>>();
                subTran = new SubTransaction(doc);
                subTran.Start();
                hyPipeSons = PipesAndConnectorOrderByType(connectors, pipes, doc, equipmentType, conType);
                result = PipesConnect(hyPipeSons, doc, ref pipes); //对pipes进行操作;
                subTran.Commit();
                return result;
            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                if (subTran != null && TransactionStatus.Committed != subTran.GetStatus())
                {
                    subTran.RollBack();
                }
            }
        }

        /// <summary>
        /// 同管道类型的管与管件进行连接
        /// </summary>
        /// <param name="connectors"></param>
        /// <param name="pipes"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        private IList<HYPiping<Pipe>> PipesAndConnectorOrderByType(IList<Connector> connectors, IList<Pipe> pipes, Document doc, int eqType = 0)
        {
            IList<HYPiping<Pipe>> connectHyPipe = new List<HYPiping<Pipe>>();
            IList<Pipe> shenruo = new List<Pipe>();  //临时的管道集合，用于遍历
            foreach (Pipe pipe in pipes)
            {
                shenruo.Add(pipe);
            }
            //准备;
            XYZ conOrigin;                    //管件的坐标位置
            HYPiping<Pipe> hyPipe;
            FamilyInstance tempInst = null;   //记录临时母Family
            foreach (Connector con in connectors)
            {
                conOrigin = con.Origin;//点1
                tempInst = con.Owner as FamilyInstance;
                foreach (Pipe pipe in shenruo)
                {
                    hyPipe = new HYPiping<Pipe>(pipe);                    
                    if (con.PipeSystemType == hyPipe.GetConnectorPipingSystemType().pipeSystemType && !con.IsConnected)
                    {
                        double distance = 0.8;
                        //风机盘管
                        if (eqType == 1)
                        {
                            distance = this.GetDistanceSystemTypeSet(con.PipeSystemType); 
                        }
                        XYZ newPt = this.GetConnectorDirectionPoint(con, distance); //方向点
                        Pipe connectPipe = HYRevitTools.NewPipe(hyPipe.Piping, newPt, conOrigin); //Pipe对象
                        //设置参数;
                        this.PipeSetParameter(con, connectPipe);                     
                        doc.Regenerate();
                        PipeConnectFamilyInstance(tempInst, connectPipe);
                        //添加到水管集合
                        connectHyPipe.Add(hyPipe);
                        connectHyPipe.Add(new HYPiping<Pipe>(connectPipe));
                        //剧情改变，为了下一个连接设备做数据清洗;
                        shenruo.Remove(pipe);
                        break;
                    }
                }
            }
            //连接结果
            return connectHyPipe;
        }

        /// <summary>
        /// 设备双连接水管
        /// </summary>
        /// <param name="ecd"></param>
        /// <param name="hyPipes"></param>
        /// <returns></returns>
        private IList<HYPiping<Pipe>> EquipmentConnect(EquipmentCoilDouble ecd, IList<HYPiping<Pipe>> hyPipes)
        {
            IList<HYPiping<Pipe>> tres = new List<HYPiping<Pipe>>();
            //准备;
            Document doc = ecd.ElemFirst.Document;
            List<Connector> conns1 = HYRevitTools.GetElementConnector(ecd.ElemFirst, Domain.DomainPiping);
            List<Connector> conns2 = HYRevitTools.GetElementConnector(ecd.ElemSecond, Domain.DomainPiping);
            foreach (Connector con1 in conns1)
            {
                foreach (Connector con2 in conns2)
                {
                    if (con1.PipeSystemType == con2.PipeSystemType)
                    {
                        HYPiping<Pipe> hypTarget = this.GetPipeTypeByConnector(hyPipes, con2);
                        if (hypTarget != null)
                        {
                            Pipe newPipe = HYRevitTools.NewPipe(hypTarget.Piping, con1, con2);
                            //返回值
                            doc.Regenerate();
                            tres.Add(hypTarget);
                            tres.Add(new HYPiping<Pipe>(newPipe));
                            //数据清洗，下一次；
                            conns2.Remove(con2);
                            this.ConnectDoubleEquipment(ecd, newPipe);
                            doc.Regenerate();
                            break;
                        }

                    }
                }
            }
            doc.Regenerate();
            return tres;
        }
        /// <summary>
        /// 设置新建的Pipe关联到设备连接头类型
        /// </summary>
        /// <param name="ecd"></param>
        /// <param name="pipe"></param>
        private void ConnectDoubleEquipment(EquipmentCoilDouble ecd, Pipe pipe)
        {
            HYRevitTools ehelp = new HYRevitTools();
            ehelp.ConnectPipeToEquipment(ecd.ElemFirst, pipe);
            ehelp.ConnectPipeToEquipment(ecd.ElemSecond, pipe);
        }

        /// <summary>
        /// 传入connector，temp中按照类型选择一个pipe
        /// </summary>
        /// <param name="hyPipes"></param>
        /// <param name="connector"></param>
        /// <returns></returns>
        private HYPiping<Pipe> GetPipeTypeByConnector(IList<HYPiping<Pipe>> hyPipes, Connector connector)
        {
            HYPiping<Pipe> tRes = null;
            foreach (HYPiping<Pipe> hypipe in hyPipes)
            {
                if (hypipe.StartConnector.Connector.PipeSystemType == connector.PipeSystemType)
                {
                    tRes = hypipe;
                    break;
                }
            }
            return tRes;
        }
        private double PointToFiDistance(FamilyInstance fi, HYPiping<Pipe> hyPipe)
        {
            double distance = 0;
            XYZ thrPt = hyPipe.GetProject((fi.Location as LocationPoint).Point, true);
            distance = HYRevitTools.DistanceTwoXYZ(hyPipe.StartConnector.Origin, thrPt);
            return distance;
        }
        private bool IsAlignEquipment(FamilyInstance fi1, FamilyInstance fi2, HYPiping<Pipe> hyVectorPipe)
        {
            bool isAlign = false;
            XYZ vector = hyVectorPipe.StartConnector.Origin - hyVectorPipe.EndConnector.Origin;
            XYZ pt1 = (fi1.Location as LocationPoint).Point;
            XYZ pt2 = (fi2.Location as LocationPoint).Point;
            XYZ fi1Pt = new XYZ(pt1.X, pt1.Y, hyVectorPipe.StartConnector.Origin.Z);
            XYZ fi2Pt = new XYZ(pt2.X, pt2.Y, hyVectorPipe.StartConnector.Origin.Z);      
            XYZ vector2 = pt1- pt2;            
            List<Connector> fiConnector1 = HYRevitTools.GetElementConnector(fi1, Domain.DomainPiping);
            List<Connector> fiConnector2 = HYRevitTools.GetElementConnector(fi2, Domain.DomainPiping);
            int i = 0;            
            foreach(Connector conn1 in fiConnector1)
            {
                foreach(Connector conn2 in fiConnector2)
                {
                    if(conn1.PipeSystemType==conn2.PipeSystemType)
                    {
                        if (conn1.CoordinateSystem.BasisZ.IsAlmostEqualTo(-vector2.Normalize())
                            && conn2.CoordinateSystem.BasisZ.IsAlmostEqualTo(vector2.Normalize()))
                        {
                            i++;
                        }
                    }
                }
            }
            if (i == fiConnector1.Count && Math.Abs(vector2.AngleTo(vector)-Math.PI/2)<0.0001)
            {
                HYLine tLine = new HYLine(fi1Pt, fi2Pt);

                HYLine thrLine = new HYLine(hyVectorPipe.StartConnector.Origin,
                    hyVectorPipe.EndConnector.Origin);
                if (tLine.IntersectionPoint(thrLine.Line) != null)
                {
                    isAlign = true;                    
                }
            }
            
            return isAlign;
        }

        /// <summary>
        /// 阀连接设备方法
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="doc"></param>
        /// <param name="pipes"></param>
        /// <param name="distance"></param>
        /// <param name="familySymbol"></param>
        /// <returns></returns>
        public bool ValveEquipmentConn(FamilyInstance fi, Document doc, IList<Pipe> pipes, double distance, FamilySymbol familySymbol)
        {
            bool result = false;
            SubTransaction subTran = null;
            XYZ valvePt = null;//阀的位置
            FamilyInstance CoilInstance_Valve = null; //产生的阀门构件
            ElementSet elemValve = null;
            Location locaValve = null;
            try
            {
                if (pipes == null || pipes.Count < 1 || fi == null)
                {
                    throw new System.ArgumentNullException("Pipe or Equipment", "is null");
                }
                #region 第一步：创建
                //创建阀门
                ConnectHelper ch = new ConnectHelper();
                IList<Connector> connectors = ch.GetHYElementConnector(fi, Domain.DomainPiping);
                IList<HYPiping<Pipe>> hyPipeSons = new List<HYPiping<Pipe>>();
                IList<Pipe> pipesTemp = new List<Pipe>();
                IList<Connector> connsEquipment = new List<Connector>();
                IList<Connector> connsValue = new List<Connector>();

                foreach (Pipe pipe in pipes)
                {
                    pipesTemp.Add(pipe);
                }
                //产生阀门     
                foreach (Connector con in connectors)
                {
                    foreach (Pipe pipe in pipesTemp)
                    {
                        HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(pipe);
                        if (con.PipeSystemType == hyPipe.GetConnectorPipingSystemType().pipeSystemType && !con.IsConnected)
                        {
                            valvePt = GetConnectorDirectionPoint(con, WelviVio.Revit.UnitConvert.LengthToStd(distance / 1000));
                            List<XYZ> listPts = new List<XYZ>();

                            listPts.Add(valvePt);
                            elemValve = ch.LayFamilyInstance(listPts, familySymbol, doc.ActiveView.GenLevel,
                                 StructuralType.NonStructural, doc);
                            listPts.Clear();
                            doc.Regenerate();
                            foreach (Element elem in elemValve)
                            {
                                locaValve = elem.Location;
                                CoilInstance_Valve = elem as FamilyInstance;
                                break;
                            }
                            #region 方向转换
                            IList<Connector> conValves = ch.GetHYElementConnector(CoilInstance_Valve, Domain.DomainPiping);
                            double theta = 0;
                            Line axis = Line.get_Bound(valvePt, valvePt + new XYZ(0, 0, 1));
                            foreach (Connector conn in conValves)
                            {
                                theta = con.CoordinateSystem.BasisZ.AngleTo(-conn.CoordinateSystem.BasisZ);
                                locaValve.Rotate(axis, theta);
                                theta = con.CoordinateSystem.BasisZ.AngleTo(-conn.CoordinateSystem.BasisZ);
                                if (theta < 0.0001)
                                {
                                    Pipe newPipe = doc.Create.NewPipe(con, conn, hyPipe.Piping.PipeType);
                                    this.PipeSetParameter(con, newPipe);                                    
                                    break;
                                }
                            }
                            #endregion
                            foreach (Connector conn in conValves)
                            {
                                if (!conn.IsConnected)
                                {
                                    connsEquipment.Add(conn);
                                    connsValue.Add(con);
                                    break;
                                }
                            }
                            pipesTemp.Remove(pipe);//清洗;
                            break;
                        }
                    }
                }
                #endregion
                subTran = new SubTransaction(doc);
                subTran.Start();
                hyPipeSons = PipesAndConnectorOrderByType(connsEquipment, connsValue, pipes, doc, 1);
                result = PipesConnect(hyPipeSons, doc, ref pipes); //对pipes进行操作;
                subTran.Commit();
                return result;
            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                if (subTran != null && TransactionStatus.Committed != subTran.GetStatus())
                {
                    subTran.RollBack();
                }
            }
        }

        public bool ValveEquipmentConn(IList<FamilyInstance> familyInstances, Document doc, IList<Pipe> pipes, double distance, FamilySymbol familySymbol)
        {
            bool result = false;
            IList<HYPiping<Pipe>> hyTempPipes = new List<HYPiping<Pipe>>(); //对Pipe类型的转化;        
            IList<HYLine> lines = new List<HYLine>();  //valuePipe连接同一设备的参考行
            IList<XYZ> lines_Intersection = new List<XYZ>(); //参考行和阀门的交点;

            foreach (Pipe pipe in pipes)
            {
                HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(pipe);
                hyTempPipes.Add(hyPipe);
            }
            #region 求出连接阀门Pipe最近的同类型Pipe，获取最近Pipe的X值
            HYPiping<Pipe> hyVecterPipe = null;
            XYZ xyzFirst = new XYZ(), xyzSecond = new XYZ();


            foreach (HYPiping<Pipe> hyTestPipe in hyTempPipes)
            {
                hyVecterPipe = hyTestPipe;
                xyzFirst = hyTestPipe.StartConnector.Origin;
                xyzSecond = hyTestPipe.EndConnector.Origin;
                foreach (HYPiping<Pipe> hyCodistance in hyTempPipes)
                {
                    //平行的水管
                    if (!hyTestPipe.IsParallel(hyCodistance.Piping))
                    {
                        throw new Exception("多个设备批量连接时，所有水管须平行");
                    }

                    HYLine line = new HYLine(hyCodistance.StartConnector.Origin, hyCodistance.EndConnector.Origin);
                    lines.Add(line); //路线


                    if (!hyCodistance.StartConnector.Connector.CoordinateSystem.BasisZ.IsAlmostEqualTo(
                        hyTestPipe.StartConnector.Connector.CoordinateSystem.BasisZ))
                    {
                        lines_Intersection.Add(hyCodistance.StartConnector.Origin);
                    }
                    else
                    {
                        lines_Intersection.Add(hyCodistance.EndConnector.Origin);
                    }

                }
                break;
            }


            #endregion

            #region 求出距离参考行最近的阀门（距离的数值大小表示）

            #region 计算出这些值，然后是判断不能超过限定的值
            IList<EquipmentCoilDouble> equipmentCoilOrders = new List<EquipmentCoilDouble>();
            // Units are paired with the first later unit that faces them across the mains. Units
            // left without a partner become single entries, and the last unit is added as a single
            // only when the second-to-last found no partner and it was not already paired. An
            // empty list gives no entries, so the method returns false.
            for (int i = 0; i < familyInstances.Count; i++)
            {
                Boolean tempIsDouble = false;
                for (int j = i + 1; j < familyInstances.Count; j++)
                {
                    if (IsAlignEquipment(familyInstances[i], familyInstances[j], hyVecterPipe))//表明能够连接在一起
                    {
                        equipmentCoilOrders.Add(new EquipmentCoilDouble(familyInstances[i], familyInstances[j], true,
                            PointToFiDistance(familyInstances[i], hyVecterPipe)));
                        tempIsDouble = true;
                        break;
                    }
                }
                if (!tempIsDouble && !IsExistInEquipmentDouble(equipmentCoilOrders, familyInstances[i]))
                {
                    equipmentCoilOrders.Add(new EquipmentCoilDouble(familyInstances[i], null, false,
                        PointToFiDistance(familyInstances[i], hyVecterPipe)));
                }
                if (!tempIsDouble && i == familyInstances.Count - 2 &&
                    !IsExistInEquipmentDouble(equipmentCoilOrders, familyInstances[i + 1]))
                {
                    equipmentCoilOrders.Add(new EquipmentCoilDouble(familyInstances[i + 1], null, false,
                        PointToFiDistance(familyInstances[i + 1], hyVecterPipe)));
                }
            }

            equipmentCoilOrders = equipmentCoilOrders.OrderBy(c => c.Position).ToList();//排序

            #endregion
            foreach (EquipmentCoilDouble ecd in equipmentCoilOrders)
            {
                if (ecd.IsDouble)
                {
                    hyTempPipes.Clear();
                    foreach (Pipe pipe in pipes)
                    {
                        hyTempPipes.Add(new HYPiping<Pipe>(pipe));
                    }
                    IList<HYPiping<Pipe>> tempHyPipes = this.EquipmentConnect(ecd, hyTempPipes);
                    this.PipesConnect(tempHyPipes, ecd.ElemFirst.Document, ref pipes);
                }
                else
                {
                    this.ValveEquipmentConn(ecd.ElemFirst, doc, pipes, distance, familySymbol);
                }

                #region 这边应该优先考虑第一种情况，在就是顺序已经不是那么重要了
                IList<Pipe> tempPipesValve = new List<Pipe>();
                foreach (HYLine hyl in lines)
                {
                    foreach (Pipe pipeValve in pipes)
                    {
                        Boolean isIntersection = false;
                        HYPiping<Pipe> valvePipe = new HYPiping<Pipe>(pipeValve);
                        if (hyl.IsLineOnLine(valvePipe.GetLocationCurve() as Line))
                        {
                            foreach (XYZ hylt in lines_Intersection)
                            {
                                if (hylt.IsAlmostEqualTo(valvePipe.StartConnector.Origin) ||
                                    hylt.IsAlmostEqualTo(valvePipe.EndConnector.Origin))
                                {
                                    tempPipesValve.Add(pipeValve);
                                    isIntersection = true;
                                    break;
                                }
                            }

                            if (isIntersection)
                            {
                                break;
                            }
                        }
                    }
                }

                if (tempPipesValve.Count == lines.Count)
                {
                    pipes = tempPipesValve;
                }
                #endregion

                result = true;
            }
            return result;
            #endregion
        }

        /// <summary>
        /// 阀门接口与设备接口按管道类型连接
        /// </summary>
        /// <param name="connectors"></param>
        /// <param name="connsEquipment"></param>
        /// <param name="pipes"></param>
        /// <param name="doc"></param>
        /// <param name="eqType"></param>
        /// <returns></returns>
        private IList<HYPiping<Pipe>> PipesAndConnectorOrderByType(IList<Connector> connectors, IList<Connector> connsEquipment, IList<Pipe> pipes, Document doc, int eqType = 0)
        {
            IList<HYPiping<Pipe>> connectHyPipe = new List<HYPiping<Pipe>>();
            IList<Pipe> pipesTemp = new List<Pipe>();  //临时的管道集合，用于遍历
            foreach (Pipe pipe in pipes)
            {
                pipesTemp.Add(pipe);
            }
            XYZ conOrigin;                    //管件的坐标位置
            HYPiping<Pipe> hyPipe;
            FamilyInstance tempInst = null;   //记录临时母Family
            foreach (Connector conEquipment in connsEquipment)
            {
                foreach (Connector con in connectors)
                {
                    conOrigin = con.Origin;
                    tempInst = con.Owner as FamilyInstance;
                    foreach (Pipe pipe in pipesTemp)
                    {
                        hyPipe = new HYPiping<Pipe>(pipe);
                        if (conEquipment.PipeSystemType == hyPipe.GetConnectorPipingSystemType().pipeSystemType && !con.IsConnected
                            && connectors.IndexOf(con) == connsEquipment.IndexOf(conEquipment))
                        {
                            double distance = 0.8;
                            if (eqType == 1)
                            {
                                distance = this.GetDistanceSystemTypeSet(conEquipment.PipeSystemType);
                            }
                            XYZ newPt = this.GetConnectorDirectionPoint(con, distance); //方向点
                            Pipe connectPipe = HYRevitTools.NewPipe(hyPipe.Piping, newPt, conOrigin);
                            this.PipeSetParameter(con, connectPipe);
                            doc.Regenerate();
                            PipeConnectFamilyInstance(tempInst, connectPipe);
                            connectHyPipe.Add(hyPipe);
                            connectHyPipe.Add(new HYPiping<Pipe>(connectPipe));
                            pipesTemp.Remove(pipe);
                            break;
                        }
                    }
                }
            }
            return connectHyPipe;
        }

        /// <summary>
        /// 按系统类型取风机盘管连接管长度
        /// </summary>
        /// <param name="systemName"></param>
        /// <returns></returns>
        private double GetDistanceSystemTypeSet(PipeSystemType systemName)
        {
            double distance = 0.8;
            try
            {
                HVACUserSetting userSetting = new HVACUserSetting();
                EquipmentCoilSetParam coilSetParam = userSetting.GetEquipmentCoilSetText();
                switch (systemName)
                {
                    case PipeSystemType.SupplyHydronic:
                        distance = WelviVio.Revit.UnitConvert.LengthToStd(coilSetParam.SupplyWater / 1000.0);
                        break;
                    case PipeSystemType.ReturnHydronic:
                        distance = WelviVio.Revit.UnitConvert.LengthToStd(coilSetParam.ReturnWater / 1000.0);
                        break;
                    default:
                        distance = WelviVio.Revit.UnitConvert.LengthToStd(coilSetParam.CoolWater / 1000.0);
                        break;
                }
            }
            catch (Exception)
            {
            }
            return distance;
        }

        IList<HYPiping<Pipe>> PipesAndConnectorOrderByType(IList<Connector> connectors, IList<Pipe> pipes, Document doc, string equipmentType, string conType = "1")
        {
            IList<HYPiping<Pipe>> PipeList = new List<HYPiping<Pipe>>();

            IList<Pipe> temPipeList = new List<Pipe>();

            foreach (Pipe item in pipes)
            {
                temPipeList.Add(item);
            }

            FamilyInstance FI = null;
            foreach (Connector connector in connectors)
            {
                XYZ conXYZ = connector.Origin;
                FI = connector.Owner as FamilyInstance;
                foreach (Pipe pipe in temPipeList)
                {
                    HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(pipe);
                    if (connector.PipeSystemType == hyPipe.GetConnectorPipingSystemType().pipeSystemType
                        && !connector.IsConnected && connector.Direction == FlowDirectionType.In)//只过滤没连接的线
                    {
                        XYZ direction = null;
                        Pipe direPipe = null;
                        //判断竖管位置
                        double position = CheckPositionPipeAndConn(connector, hyPipe);
                        bool isOldConn = false;
                        if (position < 0.8 && position > 0.3)//统一方式判断
                        {
                            direction = GetConnectorDirectionPoint(connector, Math.Abs(position));
                            isOldConn = true;
                        }
                        else
                        {
                            direction = GetConnectorDirectionPoint(connector, 0.5);
                        }

                        direPipe = HYRevitTools.NewPipe(hyPipe.Piping, direction, conXYZ);

                        //创建HY参数
                        PipeSetParameter(connector, direPipe);
                        doc.Regenerate();
                        //连接水管和设备
                        PipeConnectFamilyInstance(FI, direPipe);

                        Pipe directTranPipe1 = null;
                        Pipe transitionPipe1 = null;
                        if (conType == "1")
                        {
                            XYZ directTranPipeXYZ = FI.HandOrientation;
                            if (HYRevitTools.IsPlumbVector(directTranPipeXYZ, hyPipe.StartConnector.Origin, hyPipe.EndConnector.Origin))
                            {
                                XYZ newDirectTran = hyPipe.GetXYVectorPointToPiping(conXYZ);
                                if (null != newDirectTran) directTranPipeXYZ = newDirectTran;
                            }
                            XYZ directEnd = direction + directTranPipeXYZ * 1.6;
                            directTranPipe1 = HYRevitTools.NewPipe(hyPipe.Piping, direction, directEnd);
                            //创建HY参数
                            PipeSetParameter(connector, directTranPipe1);

                            List<Pipe> tranList = new List<Pipe>();
                            tranList.Add(direPipe);
                            tranList.Add(directTranPipe1);
                            NewElbowFitting(tranList);

                            if (isOldConn)
                            {
                                transitionPipe1 = directTranPipe1;
                            }
                            else
                            {
                                //垂直管
                                XYZ transiEnd = null;
                                if (position > 0.5)  //风管在上面 应该往下连接
                                {
                                    transiEnd = directEnd + 0.9 * new XYZ(0, 0, -1);
                                }
                                else  //风管在下面 应该往上连接
                                {
                                    transiEnd = directEnd + 0.9 * new XYZ(0, 0, 1);
                                }

                                transitionPipe1 = HYRevitTools.NewPipe(hyPipe.Piping, directEnd, transiEnd);
                                //创建HY参数
                                PipeSetParameter(connector, transitionPipe1);
                                tranList.Clear();
                                tranList.Add(transitionPipe1);
                                tranList.Add(directTranPipe1);
                                NewElbowFitting(tranList);
                            }
                        }
                        else
                        {
                            transitionPipe1 = direPipe;
                        }

                        PipeList.Add(hyPipe);
                        PipeList.Add(new HYPiping<Pipe>(transitionPipe1));
                        temPipeList.Remove(pipe);
                        break;
                    }
                }
            }

            return PipeList;
        }

        //计算管道position在中间竖管台上的位置 0-1连线
        double CheckPositionPipeAndConn(Connector conn, HYPiping<Pipe> hyPipe)
        {
            double position = 0;

            //判断是否和竖直的台面平齐
            if (!conn.CoordinateSystem.BasisZ.IsAlmostEqualTo(new XYZ(0, 0, -1)))
            {
                return position;
            }

            if (Math.Abs(hyPipe.StartConnector.Origin.Z - hyPipe.EndConnector.Origin.Z) > 0.0001)
            {
                return position;
            }
            //判断管在中间还是正上（下）
            position = conn.Origin.Z - hyPipe.StartConnector.Origin.Z;

            return position;
        }

        //连接水管和设备
        void PipeConnectFamilyInstance(FamilyInstance fi, Pipe pipe)
        {
            ConnectHelper ch = new ConnectHelper();
            IList<Connector> cons = ch.GetPipeConnectorEnd(pipe);
            IList<Connector> conCons = ch.GetHYElementConnector(fi, Domain.DomainPiping);
            bool isOver = false;
            foreach (Connector firstCon in cons)
            {
                foreach (Connector lastCon in conCons)
                {
                    if (firstCon.Origin.IsAlmostEqualTo(lastCon.Origin))
                    {
                        firstCon.ConnectTo(lastCon);
                        isOver = true;
                        break;
                    }
                }
                if (isOver)
                    break;
            }
        }


        /// <summary>
        /// 圆管连接方法
        /// </summary>
        /// <param name="pipes">管道</param>
        /// <param name="xyzs">点的集合</param>
        /// <param name="offSet">高差</param>
        /// <param name="angle">单高角</param>
        /// <param name="copyElem">偏移多出构件集合</param>
        /// <returns>创建成功返回true</returns>
        public bool PipeRoundBeam(IList<Pipe> pipes, IList<XYZ> xyzs, double offSet, double angle, ICollection<ElementId> copyElem)
        {
            bool result = false;
            SubTransaction subTransaction = null;
            try
            {
                if (pipes.Count < 2 || xyzs.Count < 2)
                {
                    throw new ArgumentNullException("pipes");
                }
                if (pipes[0].Id != pipes[1].Id)
                {
                    throw new ArgumentNullException("pipes");
                }
                if (0.0 == offSet)
                {
                    return true;
                }
                double tanAngle = Math.Tan(angle);
                if (tanAngle < 0.0001)
                {
                    tanAngle = 0.0;
                }
                double runLength = 0.0;
                if (0.0 != tanAngle)
                {
                    runLength = Math.Abs(offSet / tanAngle);
                }
                if (Math.Abs(runLength) < 0.0001)
                {
                    runLength = 0.0;
                }
                if (runLength * 2.0 >= xyzs[0].DistanceTo(xyzs[1]))
                {
                    return false;
                }
                Document document = pipes[0].Document;
                HYPiping<Pipe> pipe = new HYPiping<Pipe>(pipes[0]);
                subTransaction = new SubTransaction(document);
                subTransaction.Start();
                if (!pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && !pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    throw new Exception("选择错误，升降点必须至少有一个在水管上有投影。");
                }
                if (!pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ centerPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ nearEnd = null;
                    if (xyzs[0].DistanceTo(endOrigin) > xyzs[0].DistanceTo(startOrigin))
                    {
                        nearEnd = startOrigin;
                    }
                    else
                    {
                        nearEnd = endOrigin;
                    }
                    XYZ direction = (nearEnd - centerPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    raisedStart = centerPoint + direction * runLength + offSet * XYZ.BasisZ;
                    raisedEnd = nearEnd + direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(centerPoint);
                    document.Regenerate();
                    Pipe risePipe = HYRevitTools.NewPipe(separatedPipes[0], centerPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(separatedPipes[1], raisedStart, raisedEnd);
                    HYPipeConnect.ParameterConvert(separatedPipes[0], risePipe, document);
                    HYPipeConnect.ParameterConvert(separatedPipes[1], raisedPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    Pipe keptPipe = null;
                    Pipe removedPipe = null;
                    // Each value runs from where the rise starts to a segment midpoint. A negative
                    // plan dot product means the segments lie on opposite sides of the split, so
                    // separatedPipes[0] is the piece that stays low.
                    XYZ firstSide = (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(0) / 2.0 + (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(1) / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    XYZ secondSide = (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(0) / 2.0 + (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(1) / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    if (firstSide.X * secondSide.X + firstSide.Y * secondSide.Y < 0.0)
                    {
                        keptPipe = separatedPipes[0];
                        removedPipe = separatedPipes[1];
                    }
                    else
                    {
                        keptPipe = separatedPipes[1];
                        removedPipe = separatedPipes[0];
                    }
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        keptPipe,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    document.Delete(removedPipe);
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    if (copyElem.Count > 0)
                    {
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
                else if (pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[0], true)) && !pipe.IsPointOnPipingCurve(pipe.GetProject(xyzs[1], true)))
                {
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ centerPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ nearEnd = null;
                    if (xyzs[1].DistanceTo(endOrigin) > xyzs[1].DistanceTo(startOrigin))
                    {
                        nearEnd = startOrigin;
                    }
                    else
                    {
                        nearEnd = endOrigin;
                    }
                    XYZ direction = (nearEnd - centerPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    raisedStart = centerPoint + direction * runLength + offSet * XYZ.BasisZ;
                    raisedEnd = nearEnd + direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(centerPoint);
                    document.Regenerate();
                    Pipe risePipe = HYRevitTools.NewPipe(separatedPipes[0], centerPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(separatedPipes[1], raisedStart, raisedEnd);
                    HYPipeConnect.ParameterConvert(separatedPipes[0], risePipe, document);
                    HYPipeConnect.ParameterConvert(separatedPipes[1], raisedPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    Pipe keptPipe = null;
                    Pipe removedPipe = null;
                    // As above, a negative plan dot product of these vectors picks
                    // separatedPipes[0] as the low piece to keep.
                    XYZ firstSide = (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(0) / 2.0 + (separatedPipes[0].Location as LocationCurve).Curve.GetHYEndPoint(1) / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    XYZ secondSide = (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(0) / 2.0 + (raisedPipe.Location as LocationCurve).Curve.GetHYEndPoint(1) / 2.0 - (risePipe.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    if (firstSide.X * secondSide.X + firstSide.Y * secondSide.Y < 0.0)
                    {
                        keptPipe = separatedPipes[0];
                        removedPipe = separatedPipes[1];
                    }
                    else
                    {
                        keptPipe = separatedPipes[1];
                        removedPipe = separatedPipes[0];
                    }
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        keptPipe,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    document.Delete(removedPipe);
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    if (copyElem.Count > 0)
                    {
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
                else
                {
                    XYZ startOrigin = pipe.StartConnector.Origin;
                    XYZ endOrigin = pipe.EndConnector.Origin;
                    XYZ firstCenterPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ secondCenterPoint = pipe.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ direction = (secondCenterPoint - firstCenterPoint).Normalize();
                    XYZ raisedStart = new XYZ();
                    XYZ raisedEnd = new XYZ();
                    raisedStart = firstCenterPoint + direction * runLength + offSet * XYZ.BasisZ;
                    raisedEnd = secondCenterPoint - direction * runLength + offSet * XYZ.BasisZ;
                    IList<Pipe> separatedPipes = pipe.Separate(firstCenterPoint);
                    document.Regenerate();
                    HYPiping<Pipe> basePiping;
                    HYPiping<Pipe> otherPiping;
                    HYPiping<Pipe> middlePiping;
                    if (pipe.IsPointOnPipingCurve(secondCenterPoint))
                    {
                        basePiping = new HYPiping<Pipe>(separatedPipes[1]);
                        IList<Pipe> secondSeparated = pipe.Separate(secondCenterPoint);
                        document.Regenerate();
                        if (pipe.StartConnector.Origin.IsAlmostEqualTo(startOrigin) || pipe.StartConnector.Origin.IsAlmostEqualTo(endOrigin) || pipe.EndConnector.Origin.IsAlmostEqualTo(startOrigin) || pipe.EndConnector.Origin.IsAlmostEqualTo(endOrigin))
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[0]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[1]);
                        }
                        else
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[1]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[0]);
                        }
                    }
                    else
                    {
                        HYPiping<Pipe> restPiping = new HYPiping<Pipe>(separatedPipes[1]);
                        basePiping = new HYPiping<Pipe>(separatedPipes[0]);
                        IList<Pipe> secondSeparated = restPiping.Separate(secondCenterPoint);
                        document.Regenerate();
                        if (restPiping.StartConnector.Origin.IsAlmostEqualTo(startOrigin) || restPiping.StartConnector.Origin.IsAlmostEqualTo(endOrigin) || restPiping.EndConnector.Origin.IsAlmostEqualTo(startOrigin) || restPiping.EndConnector.Origin.IsAlmostEqualTo(endOrigin))
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[0]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[1]);
                        }
                        else
                        {
                            otherPiping = new HYPiping<Pipe>(secondSeparated[1]);
                            middlePiping = new HYPiping<Pipe>(secondSeparated[0]);
                        }
                    }
                    document.Delete(middlePiping.Piping);
                    document.Regenerate();
                    Pipe risePipe = HYRevitTools.NewPipe(basePiping.Piping, firstCenterPoint, raisedStart);
                    Pipe raisedPipe = HYRevitTools.NewPipe(basePiping.Piping, raisedStart, raisedEnd);
                    Pipe dropPipe = HYRevitTools.NewPipe(basePiping.Piping, raisedEnd, secondCenterPoint);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, risePipe, document);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, raisedPipe, document);
                    HYPipeConnect.ParameterConvert(basePiping.Piping, dropPipe, document);
                    HYPipeConnect connect = new HYPipeConnect();
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        basePiping.Piping,
                        risePipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        risePipe,
                        raisedPipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        raisedPipe,
                        dropPipe
                    });
                    connect.NewElbowFitting(new List<Pipe>
                    {
                        dropPipe,
                        otherPiping.Piping
                    });
                    HYPiping<Pipe> raisedPiping = new HYPiping<Pipe>(raisedPipe);
                    if (copyElem.Count > 0)
                    {
                        XYZ startPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(0);
                        XYZ endPoint = raisedPiping.GetLocationCurve().GetHYEndPoint(1);
                        XYZ midPoint = this.getMiddlePoint(startPoint, endPoint);
                        XYZ firstQuarter = this.getMiddlePoint(startPoint, midPoint);
                        XYZ secondQuarter = this.getMiddlePoint(endPoint, midPoint);
                        IList<Pipe> firstParts = raisedPiping.Separate(firstQuarter);
                        document.Regenerate();
                        HYPiping<Pipe> leftPiping = null;
                        HYPiping<Pipe> rightPiping = null;
                        Pipe gapPipe = null;
                        if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) > startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                        }
                        else if (this.getMiddlePoint(firstParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                        {
                            leftPiping = new HYPiping<Pipe>(firstParts.ElementAt(1));
                            HYPiping<Pipe> remainPiping = new HYPiping<Pipe>(firstParts.ElementAt(0));
                            IList<Pipe> secondParts = remainPiping.Separate(secondQuarter);
                            document.Regenerate();
                            if (this.getMiddlePoint(secondParts.ElementAt(0)).DistanceTo(midPoint) < startPoint.DistanceTo(endPoint) / 4.0)
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(1));
                                gapPipe = secondParts.ElementAt(0);
                            }
                            else
                            {
                                rightPiping = new HYPiping<Pipe>(secondParts.ElementAt(0));
                                gapPipe = secondParts.ElementAt(1);
                            }
                        }
                        List<HYPiping<Pipe>> accessoryPipings = new List<HYPiping<Pipe>>();
                        accessoryPipings.Add(leftPiping);
                        accessoryPipings.Add(rightPiping);
                        document.Delete(gapPipe.Id);
                        document.Regenerate();
                        XYZ awayOffset = new XYZ(-100.0, -100.0, -100.0);
                        ElementTransformUtils.MoveElements(document, copyElem, awayOffset);
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, new XYZ(0.0, 0.0, offSet));
                        document.Regenerate();
                        XYZ moveVector = null;
                        if (copyElem.Count == 1)
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        else
                        {
                            moveVector = new XYZ(midPoint.X - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.X, midPoint.Y - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Y, midPoint.Z - (document.GetElementById(copyElem.ElementAt(0)).Location as LocationPoint).Point.Z);
                        }
                        document.Regenerate();
                        ElementTransformUtils.MoveElements(document, copyElem, moveVector);
                        connect.NewDuctAccessory(accessoryPipings, midPoint, copyElem, document);
                    }
                    subTransaction.Commit();
                    document.Regenerate();
                    result = true;
                    return result;
                }
            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                if (subTransaction != null && subTransaction.GetStatus() != TransactionStatus.Committed)
                {
                    subTransaction.RollBack();
                }
            }
        }

        XYZ getMiddlePoint(XYZ xyzone, XYZ xyztwo)
        {
            XYZ xyzOrigin = new XYZ((xyzone.X + xyztwo.X) / 2,
                (xyzone.Y + xyztwo.Y) / 2,
                (xyzone.Z + xyztwo.Z) / 2);
            return xyzOrigin;
        }

        XYZ getMiddlePoint(Pipe hyODuct)
        {
            XYZ txyzStart = (hyODuct.Location as LocationCurve).Curve.GetHYEndPoint(0);
            XYZ txyzEnd = (hyODuct.Location as LocationCurve).Curve.GetHYEndPoint(1);
            XYZ xyzOrigin = new XYZ((txyzStart.X + txyzEnd.X) / 2,
                (txyzStart.Y + txyzEnd.Y) / 2,
                (txyzStart.Z + txyzEnd.Z) / 2);
            return xyzOrigin;
        }

        public bool PipeRoundBeam(IList<Pipe> pipes,IList<XYZ> xyzs,double offSet, double angle)
        {
            bool result = false;
            SubTransaction subTransaction = null;
            try
            {

                if (pipes.Count < 2 || xyzs.Count < 2)
                {
                    throw new ArgumentNullException("pipes");
                }
                if (pipes[0].Id != pipes[1].Id)
                {
                    throw new ArgumentNullException("pipes");
                }
                if (0 == offSet) { return true; }
                double tan = Math.Tan(angle);
                if (tan < 0.0001)
                {
                    tan = 0;
                }
                double tanW = 0;
                if (0 != tan)
                {
                    tanW = Math.Abs(offSet / tan);
                }
                if (Math.Abs(tanW) < 0.0001)
                {
                    tanW = 0;
                }
                if (tanW * 2 >= xyzs[0].DistanceTo(xyzs[1]))
                {
                    return false;
                }
                Document doc = pipes[0].Document;
                HYPiping<Pipe> Piping = new HYPiping<Pipe>(pipes[0]);
                subTransaction = new SubTransaction(doc);
                subTransaction.Start();
                if (!Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true))
                    && !Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {

                    throw new Exception("选择错误，升降点必须至少有一个在水管上有投影。");
                }
                if (!Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true)) 
                    && Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {
                    //01 获取原始风主管的起点，终点,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //02 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[1]);
                    XYZ xyzAdd = null;
                    if (xyzs[0].DistanceTo(xyztemp1) > xyzs[0].DistanceTo(xyztemp0))
                    {
                        xyzAdd = xyztemp0;
                    }
                    else
                    {
                        xyzAdd = xyztemp1;
                    }
                    XYZ udr  = new XYZ();
                    udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    p2 = xyzAdd + udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    doc.Regenerate();
                    Pipe newPipe1 = HYRevitTools.NewPipe(newPipings[0], xyzLine, p1);
                    Pipe newPipe2 = HYRevitTools.NewPipe(newPipings[1], p1, p2);
                    ParameterConvert(newPipings[0], newPipe1, doc);
                    ParameterConvert(newPipings[1], newPipe2, doc);
                    HYPipeConnect connect = new HYPipeConnect();

                    Pipe pipeA = null, pipeB = null;
                    // dA and dB run from the start of the slope pipe to the midpoints. A negative
                    // plan dot product means the first piece lies on the opposite side from the
                    // raised run, so it is kept and the other piece is deleted.
                    XYZ dA = (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(0) / 2
                              + (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(1) / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    XYZ dB = (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(0) / 2
                              + (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(1) / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    if (dA.X * dB.X + dA.Y * dB.Y < 0)
                    {
                        pipeA = newPipings[0];
                        pipeB = newPipings[1];
                    }
                    else
                    {
                        pipeA = newPipings[1];
                        pipeB = newPipings[0];
                    }

                    connect.NewElbowFitting(new List<Pipe>() { pipeA ,newPipe1});
                    connect.NewElbowFitting(new List<Pipe>() { newPipe1, newPipe2 });
                    doc.Delete(pipeB);
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }


                if (Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[0], true)) && !Piping.IsPointOnPipingCurve(Piping.GetProject(xyzs[1], true)))
                {
                    //1 获取原始风主管的起点，终点,p,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //2 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ xyzAdd = null;
                    if (xyzs[1].DistanceTo(xyztemp1) > xyzs[1].DistanceTo(xyztemp0))
                    {
                        xyzAdd = xyztemp0;
                    }
                    else
                    {
                        xyzAdd = xyztemp1;
                    }
                    XYZ udr = new XYZ();
                    udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    p2 = xyzAdd + udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    doc.Regenerate();
                    Pipe newPipe1 = HYRevitTools.NewPipe(newPipings[0], xyzLine, p1);
                    Pipe newPipe2 = HYRevitTools.NewPipe(newPipings[1], p1, p2);
                    ParameterConvert(newPipings[0], newPipe1, doc);
                    ParameterConvert(newPipings[1], newPipe2, doc);

                    HYPipeConnect connect = new HYPipeConnect();

                    Pipe pipeA = null, pipeB = null;
                    XYZ dA = (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(0) / 2
                              + (newPipings[0].Location as LocationCurve).Curve.GetHYEndPoint(1) / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    XYZ dB = (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(0) / 2
                              + (newPipe2.Location as LocationCurve).Curve.GetHYEndPoint(1) / 2
                              - (newPipe1.Location as LocationCurve).Curve.GetHYEndPoint(0);
                    if (dA.X * dB.X + dA.Y * dB.Y < 0)
                    {
                        pipeA = newPipings[0];
                        pipeB = newPipings[1];
                    }
                    else
                    {
                        pipeA = newPipings[1];
                        pipeB = newPipings[0];
                    }

                    connect.NewElbowFitting(new List<Pipe>() { pipeA, newPipe1 });
                    connect.NewElbowFitting(new List<Pipe>() { newPipe1, newPipe2 });
                    doc.Delete(pipeB);
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }

                {
                    //1 获取原始风主管的起点，终点,p,截面类型
                    XYZ xyztemp0 = Piping.StartConnector.Origin;
                    XYZ xyztemp1 = Piping.EndConnector.Origin;
                    MEPCurveType mepCurveType = Piping.Piping.PipeType;
                    //2 获取连动偏移线轴线与原始风管轴线的交点
                    XYZ xyzLine = Piping.GetGlobalOnCenterLinePoint(xyzs[0]);
                    XYZ xyzAdd = Piping.GetGlobalOnCenterLinePoint(xyzs[1]);


                    XYZ udr = (xyzAdd - xyzLine).Normalize();
                    XYZ p1 = new XYZ();
                    XYZ p2 = new XYZ();
                    p1 = xyzLine + udr * tanW + offSet * XYZ.BasisZ;
                    p2 = xyzAdd - udr * tanW + offSet * XYZ.BasisZ;

                    IList<Pipe> newPipings = Piping.Separate(xyzLine);
                    doc.Regenerate();
                    HYPiping<Pipe> newODuctA = null;
                    HYPiping<Pipe> newODuctB = null;
                    HYPiping<Pipe> newPipingA = null;
                    if (Piping.IsPointOnPipingCurve(xyzAdd))
                    {
                        newODuctA = new HYPiping<Pipe>(newPipings[1]);
                        IList<Pipe> newODucts = Piping.Separate(xyzAdd);
                        doc.Regenerate();

                        if (Piping.StartConnector.Origin.IsAlmostEqualTo(xyztemp0) 
                       || Piping.StartConnector.Origin.IsAlmostEqualTo(xyztemp1) 
                       || Piping.EndConnector.Origin.IsAlmostEqualTo(xyztemp0) 
                       || Piping.EndConnector.Origin.IsAlmostEqualTo(xyztemp1))
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[0]);
                            newPipingA = new HYPiping<Pipe>(newODucts[1]);
                        }
                        else
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[1]);
                            newPipingA = new HYPiping<Pipe>(newODucts[0]);
                        }
                    }
                    else
                    {
                        HYPiping<Pipe> tempODuct = new HYPiping<Pipe>(newPipings[1]);
                        newODuctA = new HYPiping<Pipe>(newPipings[0]);
                        IList<Pipe> newODucts = tempODuct.Separate(xyzAdd);
                        doc.Regenerate();
                        if (tempODuct.StartConnector.Origin.IsAlmostEqualTo(xyztemp0) ||
                            tempODuct.StartConnector.Origin.IsAlmostEqualTo(xyztemp1) ||
                            tempODuct.EndConnector.Origin.IsAlmostEqualTo(xyztemp0) ||
                            tempODuct.EndConnector.Origin.IsAlmostEqualTo(xyztemp1))
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[0]);
                            newPipingA = new HYPiping<Pipe>(newODucts[1]);
                        }
                        else
                        {
                            newODuctB = new HYPiping<Pipe>(newODucts[1]);
                            newPipingA = new HYPiping<Pipe>(newODucts[0]);
                        }
                    }
                    doc.Delete(newPipingA.Piping);
                    doc.Regenerate();
                    Pipe newPiping1 = HYRevitTools.NewPipe(newODuctA.Piping, xyzLine, p1);
                    Pipe newPiping2 = HYRevitTools.NewPipe(newODuctA.Piping, p1, p2);
                    Pipe newPiping3 = HYRevitTools.NewPipe(newODuctA.Piping, p2, xyzAdd);
                    ParameterConvert(newODuctA.Piping, newPiping1, doc);
                    ParameterConvert(newODuctA.Piping, newPiping2, doc);
                    ParameterConvert(newODuctA.Piping, newPiping3, doc);

                    HYPipeConnect HYConnect = new HYPipeConnect();

                    HYConnect.NewElbowFitting(new List<Pipe>() { newODuctA.Piping, newPiping1 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping1, newPiping2 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping2,newPiping3 });
                    HYConnect.NewElbowFitting(new List<Pipe>() { newPiping3, newODuctB.Piping });
                    subTransaction.Commit();
                    doc.Regenerate();
                    result = true;
                    return result;
                }

            }
            catch (Exception ex)
            {
                result = false;
                throw ex;
            }
            finally
            {
                if (subTransaction != null)
                {
                    //事务没有正常提交
                    if (subTransaction.GetStatus() != TransactionStatus.Committed)
                    {
                        subTransaction.RollBack();
                    }
                }
            }
          
        }


        /// <summary>
        /// 自动熔水管破梁
        /// </summary>
        /// <param name="listElement">选中的元素</param>
        public void AutoPipeRoundBeam(IList<Element> listElement)
        {
            for (int i = 0; i < listElement.Count; i++)
            {
                if (listElement.ElementAt(i) is Pipe)
                {
                    Pipe myPipe = listElement.ElementAt(i) as Pipe;
                    var pipeLine = (myPipe.Location as LocationCurve).Curve;
                    HYLine pipeHYLine = new HYLine(pipeLine.GetHYEndPoint(0), pipeLine.GetHYEndPoint(1));
                }
                if (listElement.ElementAt(i) is Duct)
                {
                    Duct myDuct = listElement.ElementAt(i) as Duct;
                    var ductLine = (myDuct.Location as LocationCurve).Curve;
                    HYLine ductHYLine = new HYLine(ductLine.GetHYEndPoint(0), ductLine.GetHYEndPoint(1));
                }
                for (int ii = i + 1; ii < listElement.Count; ii++)
                {
                    if (listElement.ElementAt(ii) is Pipe)
                    {
                        Pipe myPipe2 = listElement.ElementAt(ii) as Pipe;
                        var pipeLine2 = (myPipe2.Location as LocationCurve).Curve;
                    }
                    if (listElement.ElementAt(ii) is Duct)
                    {
                        Duct myDuct2 = listElement.ElementAt(ii) as Duct;
                        var ductLine2 = (myDuct2.Location as LocationCurve).Curve;
                    }
                    XYZ centerPointXYZ = null;
                    # region 水管与风管相交
                    if (HYRevitTools.IsElementIntersectsElement(listElement.ElementAt(i), listElement.ElementAt(ii)))
                    {
                        if (listElement.ElementAt(i) is Pipe && listElement.ElementAt(ii) is Duct)
                        {
                            HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe));
                            centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct)));
                            HYPipeConnect pipeConnect = new HYPipeConnect();
                            IList<XYZ> newStartPointXYZ = new List<XYZ>();
                            IList<Pipe> PipePrimeterYPoint = new List<Pipe>();
                            double ductHeight = 0.0;
                            double ductWidth = getDuctWidth((listElement.ElementAt(ii) as Duct ));                          
                            ductHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);//画破梁指示线时的初始offset        
                            double flagWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                            double oldFlagWidth = (listElement.ElementAt(ii) as Duct).Width
                                                            + 2 * getPipeDiameter(listElement.ElementAt(i) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
   
                            FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, ductHeight);
                            DialogResult dia = formAutoBeam.ShowDialog();
                            double depth = 0;
                            double offSet = 0;
                            double angle = 0;
                            double absOffSet = 0;
                            if (dia == DialogResult.OK)
                            {
                                offSet = mmToFeet(formAutoBeam.offSet);
                                absOffSet = Math.Abs(offSet);                          
                                double oldWidth =ductWidth;
                                //路由指示线的宽度
                                if (!formAutoBeam.isAngle)
                                {
                                    depth = mmToFeet(formAutoBeam.width / 2);
                                    angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                }
                                else if (formAutoBeam.isAngle)
                                {
                                    angle = formAutoBeam.angle;
                                    if (angle == (Math.PI / 2))
                                    {
                                        depth = (oldWidth +  2 * flagWidth) / 2;
                                    }
                                    else
                                    {
                                        depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + flagWidth;
                                    }                              
                                }
                                newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                
                            }
                            i = listElement.Count;
                            ii = listElement.Count;
                        }
                        else if (listElement.ElementAt(i) is Duct && listElement.ElementAt(ii) is Pipe)
                        {
                            HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe));
                            centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct)));
                            HYPipeConnect pipeConnect = new HYPipeConnect();
                            IList<XYZ> newStartPointXYZ = new List<XYZ>();
                            IList<Pipe> PipePrimeterYPoint = new List<Pipe>();

                            double ductWidth = getDuctWidth((listElement.ElementAt(i) as Duct));                          
                            double ductHeight = getDuctHeight(listElement.ElementAt(i) as Duct);//画破梁指示线时的初始offset                         
                            double flagWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                            double oldFlagWidth = (listElement.ElementAt(i) as Duct).Width
                                                            + 2 * getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);
                            PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);

                            FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, ductHeight);
                            DialogResult dia = formAutoBeam.ShowDialog();
                            double depth = 0;
                            double offSet = 0;
                            double angle = 0;
                            double absOffSet = 0;
                            if (dia == DialogResult.OK)
                            {
                                offSet = mmToFeet(formAutoBeam.offSet);
                                absOffSet = Math.Abs(offSet);                                  
                                double oldWidth = ductWidth;
                                //路由指示线的宽度
                                if (!formAutoBeam.isAngle)
                                {
                                    depth = mmToFeet(formAutoBeam.width / 2);
                                    angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                }
                                else if (formAutoBeam.isAngle)
                                {
                                    angle = formAutoBeam.angle;
                                    if (angle == (Math.PI / 2))
                                    {
                                        depth = (oldWidth +  2 * flagWidth) / 2;
                                    }
                                    else
                                    {
                                        depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + flagWidth;
                                    }
 
                                }
                                newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                            }
                            i = listElement.Count;
                            ii = listElement.Count;
                        }
                    #endregion
                    #region 水管与水管相交
                        else if (listElement.ElementAt(i) is Pipe && listElement.ElementAt(ii) is Pipe)
                        {
                            if (getPipeDiameter(listElement.ElementAt(i) as Pipe)<=getPipeDiameter(listElement.ElementAt(ii) as Pipe))
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe)));
                                HYPipeConnect pipeConnect = new HYPipeConnect();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Pipe> PipePrimeterYPoint = new List<Pipe>();

                                double pipeWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                                double pipeHeight = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                          
                                double oldPipeHeight = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                double oldFlagWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe)
                                                                + 2 * getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(i) as Pipe);


                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, pipeHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);
                                    double oldWidth = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                               
                                    
                                    
                                    if (!formAutoBeam.isAngle)
                                    {
                                        //formAutoBeam.width单位是mm
                                        depth =  mmToFeet(formAutoBeam.width / 2);//depth单位是feet
                                        // Here oldWidth is the crossed pipe's diameter, as in the
                                        // pipe and duct branches, where it is the duct width.
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldWidth) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            // At a right angle, depth is half the crossed pipe's
                                            // diameter plus the moved pipe's diameter.
                                            depth = ( oldWidth + 2 * oldPipeHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + oldWidth / 2 + oldPipeHeight;
                                        }

                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                            else
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Pipe), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Pipe)));
                                HYPipeConnect pipeConnect = new HYPipeConnect();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Pipe> PipePrimeterYPoint = new List<Pipe>();
                                double oldWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe);                           
                                double oldPipeHeight = getPipeDiameter(listElement.ElementAt(i) as Pipe);
                                double pipeHeight = getPipeDiameter(listElement.ElementAt(ii) as Pipe);                               
                                double oldFlagWidth = getPipeDiameter(listElement.ElementAt(i) as Pipe)
                                                                + 2 * getPipeDiameter(listElement.ElementAt(ii) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);
                                PipePrimeterYPoint.Add(listElement.ElementAt(ii) as Pipe);

                                
                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(oldFlagWidth, oldPipeHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);
                                    //路由指示线的宽度
                                    double oldOffSet = getPipeDiameter(listElement.ElementAt(i) as Pipe);                               
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet(formAutoBeam.width / 2);
                                        // oldOffSet is the diameter of the pipe being crossed. It
                                        // plays the role that oldWidth plays in the other pipe
                                        // branch.
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - oldOffSet) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            // pipeHeight here is the moved pipe's diameter, so
                                            // depth is half the crossed diameter plus that one.
                                            depth = (oldOffSet + 2* pipeHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + oldOffSet / 2 + pipeHeight;
                                        }
 
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    pipeConnect.PipeRoundBeam(PipePrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                        }
                    #endregion
                    #region 风管与风管相交
                        else if (listElement.ElementAt(i) is Duct && listElement.ElementAt(ii) is Duct)
                        {
                            if (getDuctHeight(listElement.ElementAt(i) as Duct) <= getDuctHeight(listElement.ElementAt(ii) as Duct))
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct)));
                                HYDuctAlignment ductConnect = new HYDuctAlignment();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Duct> ductPrimeterYPoint = new List<Duct>();

                                //新生成管的宽、高
                                double ductWidth = getDuctWidth(listElement.ElementAt(ii) as Duct);
                                double ductHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);
                                double oldDuctHeight = getDuctHeight(listElement.ElementAt(i) as Duct);
                                double flagWidth = (listElement.ElementAt(ii) as Duct).Width
                                                                + 2 * getDuctHeight(listElement.ElementAt(i) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(i) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(i) as Duct);

                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(flagWidth, ductHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                if (dia == DialogResult.OK)
                                {
                                    
                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    
                                    double newDuctHeight =  ductWidth * 2;
                                    absOffSet = Math.Abs(offSet);
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet( formAutoBeam.width / 2 );
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - newDuctHeight) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            depth =  (newDuctHeight + 2 * oldDuctHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + newDuctHeight / 2 + oldDuctHeight;
                                        }
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    ductConnect.DuctRoundBeam(ductPrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                            else
                            {
                                HYLine line1 = new HYLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct));
                                centerPointXYZ = line1.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(ii) as Duct), HYRevitTools.getDuctOrPipeLine(listElement.ElementAt(i) as Duct)));
                                HYDuctAlignment ductConnect = new HYDuctAlignment();
                                IList<XYZ> newStartPointXYZ = new List<XYZ>();
                                IList<Duct> ductPrimeterYPoint = new List<Duct>();

                                double ductWidth = getDuctWidth(listElement.ElementAt(i) as Duct);
                                double ductHeight = getDuctHeight(listElement.ElementAt(i) as Duct);
                                double oldDuctHeight = getDuctHeight(listElement.ElementAt(ii) as Duct);
                                double flagWidth = (listElement.ElementAt(i) as Duct).Width
                                                                + 2 * getDuctHeight(listElement.ElementAt(ii) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(ii) as Duct);
                                ductPrimeterYPoint.Add(listElement.ElementAt(ii) as Duct);

                                FormAutoRoungBeam formAutoBeam = new FormAutoRoungBeam(flagWidth, ductHeight);
                                DialogResult dia = formAutoBeam.ShowDialog();
                                double depth = 0;
                                double offSet = 0;
                                double angle = 0;
                                double absOffSet = 0;
                                if (dia == DialogResult.OK)
                                {

                                    offSet = mmToFeet(formAutoBeam.offSet);
                                    absOffSet = Math.Abs(offSet);                               
                                    double newDuctHeight = 2*ductWidth;
                                    //路由指示线的宽度
                                    if (!formAutoBeam.isAngle)
                                    {
                                        depth = mmToFeet(formAutoBeam.width / 2);
                                        angle = Math.Abs(Math.Atan(absOffSet / ((depth - newDuctHeight) / 2)));
                                    }
                                    else if (formAutoBeam.isAngle)
                                    {
                                        angle = formAutoBeam.angle;
                                        if (angle == (Math.PI / 2))
                                        {
                                            depth = (newDuctHeight + 2 * oldDuctHeight) / 2;
                                        }
                                        else
                                        {
                                            depth = absOffSet / Math.Tan(angle) + newDuctHeight / 2 + oldDuctHeight;
                                        }
                                    }
                                    newStartPointXYZ = line1.GetLineXYZList(centerPointXYZ, depth);
                                    ductConnect.DuctRoundBeam(ductPrimeterYPoint, newStartPointXYZ, offSet, angle);
                                }
                                i = listElement.Count;
                                ii = listElement.Count;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
