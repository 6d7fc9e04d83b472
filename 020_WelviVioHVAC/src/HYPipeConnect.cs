using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using WelviVio.LIB;
using WelviVio.Revit;
using System.Windows.Forms;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        private int pipeConnectType=1;

        private IList<Pipe> listEquipmentLastPipe = new List<Pipe>();
        
        public HYPipeConnect()
        {

        }

        public bool NewTakeOffFitting(IList<Pipe> pipes)
        {
           bool outcome = false;
           try
           {
               // Only the first two pipes are used; the first is treated as the main pipe and the
               // second as the branch, but the takeoff goes on whichever pipe actually contains
               // the intersection point.
               if (pipes.Count < 2)
               { throw new ArgumentNullException("Pipe", "is null"); }

               Document doc = pipes[0].Document;

               HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0]);
               HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1]);

               XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping);

               if (interPoint != null)
               {
                   // A takeoff needs a pipe whose curve passes through the point and a connector
                   // from the other pipe; if neither pipe contains the point nothing is created
                   // and false is returned.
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
            FamilyInstance outcome = null;

            try
            {
                if (pipes.Count < 2 || xyzs.Count < 2)
                { throw new ArgumentNullException("Pipe or XYZ", "is null"); }

                Document doc = pipes[0].Document;

                // The picked points select which end of each pipe is used when choosing
                // connectors.
                HYPiping<Pipe> mainPipe = new HYPiping<Pipe>(pipes[0], xyzs[0]);
                HYPiping<Pipe> branchPipe = new HYPiping<Pipe>(pipes[1], xyzs[1]);

                XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping);

                if (interPoint != null)
                {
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

                    // If the intersection lies on neither pipe, both arguments stay null and the
                    // creation call fails, which the handler turns into a null result.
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
        public void NewDuctAccessory(List<HYPiping<Pipe>> lldu, XYZ intersectionPoint, ICollection<ElementId> fi,Document doc)
        {
            if (lldu.Count<2)
            { throw new ArgumentNullException("Duct is null"); }
                HYPiping<Pipe> Pipe1 = lldu[0];
                HYPiping<Pipe> pipe2 = lldu[1];
            ConnectHelper cHelper=new ConnectHelper();
            Connector pipeConnector1 = Pipe1.GetCloseConnector(intersectionPoint);
            Connector pipeConnector2 = pipe2.GetCloseConnector(intersectionPoint);

            ConnectorSetIterator csi = null;

            IList<Connector> freeConnectors = new List<Connector>();
            if (fi.Count > 0)
            {
                FamilyInstance sdfl;
                int count = 0;
                foreach (ElementId eid in fi)
                {
                    sdfl = doc.GetElementById(eid) as FamilyInstance;
                    csi = sdfl.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                    count = 0;
                    while (csi.MoveNext())
                    {
                        count++;
                        Connector connector = csi.Current as Connector;
                        // Only unconnected piping-domain connectors are gathered, each once, so a
                        // pipe is never matched to a connector that is already in use or belongs
                        // to another system domain.
                        if (connector != null && !connector.IsConnected && !freeConnectors.Contains(connector) && connector.Domain == Domain.DomainPiping)
                        {
                            freeConnectors.Add(connector);
                        }
                        // At most eleven connectors of each accessory are examined; any further
                        // connectors on the same family instance are never considered as free
                        // ends.
                        if (count>10)
                        {
                            break; 
                        }
                    }
                }
            }
            // Each pipe end is joined to the free accessory connector closest to it; if no
            // accessory supplied a free connector the list is empty and the lookup below fails.
            Connector afdfs = getthenearstConnector(pipeConnector1, freeConnectors);
            Connector sas = getthenearstConnector(pipeConnector2, freeConnectors);

            XYZ directionvector = null;
            // The direction runs from the second pipe's near connector to the first's; if both
            // origins coincide the vector has zero length and cannot give a meaningful direction
            // for the nudge below.
            directionvector = (pipeConnector1.Origin - pipeConnector2.Origin).Normalize();
            
            // The model is regenerated after each connection so that the second connection sees
            // the state left by the first.
            pipeConnector1.ConnectTo(afdfs);
            doc.Regenerate();
            pipeConnector2.ConnectTo(sas);
            doc.Regenerate();

            // Nudging the accessories and the second pipe by a tiny distance and straight back
            // leaves their positions unchanged but makes the model re-evaluate the new
            // connections; the net displacement is zero, e.g. +1e-6 then -1e-6 along the direction
            // between the two pipe connectors.
            ElementTransformUtils.MoveElements(doc, fi, directionvector * 0.000001);
            ElementTransformUtils.MoveElements(doc, fi, -1 * directionvector * 0.000001);
            ElementTransformUtils.MoveElement(doc, pipe2.Piping.Id, directionvector * 0.000001);
            ElementTransformUtils.MoveElement(doc, pipe2.Piping.Id, -1 * directionvector * 0.000001);

            doc.Regenerate();
        }

        public Connector getthenearstConnector(Connector conn,IList<Connector> list)
        {
            Connector connector = null;
            List<double> doublelist = new List<double>();
            foreach (Connector tconn in list)
            {
                doublelist.Add(conn.Origin.DistanceTo(tconn.Origin));
            }
            // Returns the first connector at the minimum distance, so ties resolve to the earlier
            // list entry; an empty list makes Min throw.
            int index = doublelist.FindIndex(a => a == doublelist.Min());
            connector = list.ElementAt(index);
            return connector;
        }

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

                // The intersection is searched with a tolerance of 0.03 in model units, much
                // looser than the 0.001 used by the overload that takes picked points.
                XYZ interPoint = mainPipe.IntersectionPoint(branchPipe.Piping,0.03);

                if (interPoint != null)
                {
                    Connector connector1 = mainPipe.GetAppropriateConnector(interPoint);
                    Connector connector2 = branchPipe.GetAppropriateConnector(interPoint);

                    // An elbow is placed only when both pipes have a free connector at the
                    // junction; otherwise false is returned without error.
                    if (connector1 != null && connector2 != null
                        && !connector1.IsConnected && !connector2.IsConnected)
                    {
                        doc.Create.NewElbowFitting(connector1, connector2);
                        outcome = true;
                    }
                }
                // Regenerate runs even when no elbow was made, so the document is refreshed on
                // every successful path.
                doc.Regenerate();
                return outcome;
            }
            catch (Exception)
            {
                outcome = false;
                return outcome;
            }
        }


        public Pipe CreatVertailPipe(IList<Pipe> pipes, XYZ pnt)
        {
            XYZ xyz1 = OnPipeIntersectionPoint(pipes[0], pnt);
            XYZ xyz2 = OnPipeIntersectionPoint(pipes[1], pnt);
            // The new pipe spans from the foot of the perpendicular on the first pipe to that on
            // the second, and then takes the first pipe's diameter.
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
            Pipe newPipe = pipe;
            HYPiping<Pipe> myPipe = new HYPiping<Pipe>(pipe);
            Connector startCon = myPipe.StartConnector.Connector;
            Connector endCon = myPipe.EndConnector.Connector;
            XYZ startPnt = myPipe.StartConnector.Origin;
            XYZ endPnt = myPipe.EndConnector.Origin;


            // With both ends free, the end nearer the intersection moves to it; with one end
            // connected, the opposite end moves so the connected end stays in place. If both ends
            // are connected, both move and only the intersection remains.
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
                if (endCon.IsConnected)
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
            Connector conn01 = null;
            Connector conn02 = null;

            IList<Connector> conList = new List<Connector>();
            foreach (Pipe pipe in pipes)
            {
                // Every connection on these pipes is broken, and the outside connector of each is
                // kept so the rebuilt pipes can be reattached to the same neighbours.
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
            IList<Pipe> pipeList = new List<Pipe>();
            // Index picks which of the first two pipes is re-sloped toward the junction; the other
            // one is its partner.
            if (index != 0 && index != 1)
            {
                return null;
            }
            Document doc = pipes[index].Document;

            IList<XYZ> dcdfs = HYRevitTools.GetElementEndPoint(pipes[index]);
            HYLine firstPipelLine = new HYLine(dcdfs[0], dcdfs[1]);

            int connectIndex = 0;
            if (index == 0)
            {
                connectIndex = 1;
            }

            IList<XYZ> firstPipePoints = HYRevitTools.GetElementEndPoint(pipes[connectIndex]);

            Line secondPipeLine = doc.CreatHYLine(firstPipePoints[0], firstPipePoints[1], true);
            XYZ tempPoint = firstPipelLine.IntersectionPoint(secondPipeLine, true);
            IList<XYZ> topPoints = HYRevitTools.OrderPipePoint(pipes[index], tempPoint);
            IList<XYZ> topPoints2 = HYRevitTools.OrderPipePoint(pipes[connectIndex], tempPoint);
            // The junction height is taken from the far end of the chosen pipe plus the slope
            // rise, so both pipes are re-sloped to meet at one point at that height.
            double slopValue = HYRevitTools.GetSlopValue(topPoints[0], topPoints[1], tempPoint);
            tempPoint = new XYZ(tempPoint.X, tempPoint.Y, topPoints[0].Z + slopValue);//准确的坡度连接端口
            
            Pipe firstPipe = pipes[index];
            Pipe secondPipe = pipes[connectIndex];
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
            IList<Pipe> pipeList = new List<Pipe>();

            Pipe firstPipe = pipes[0];
            Pipe secondPipe = pipes[1];
            Document doc = firstPipe.Document;
            IList<XYZ> pnts1 = HYRevitTools.GetElementEndPoint(firstPipe);
            HYLine line1 = new HYLine(pnts1[0], pnts1[1]);

            IList<XYZ> pnts2 = HYRevitTools.GetElementEndPoint(secondPipe);
            HYLine line2 = new HYLine(pnts2[0], pnts2[1]);
            Line hline2 = doc.CreatHYLine(pnts2[0], pnts2[1], true);

            XYZ pnt = line1.IntersectionPoint(hline2, true);


            bool isOnfirstPipe = line1.IsPointOnLine(pnt);
            bool isOnSecondPipe = line2.IsPointOnLine(pnt);

            // Null means the lines' crossing lies on neither pipe, so no tee can be formed; when
            // it lies on both, both branches below run and the list gets six entries.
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

                redLine = OnPipeIntersectionPoint(firstPipe, pnt);

                IList<XYZ> firstPipeXYZ = HYRevitTools.OrderPipePoint(secondPipe, pnt);

                HYRevitTools.ChangePipeSlop(ref secondPipe, firstPipeXYZ[0], redLine);
                pipeList.Add(secondPipe);

                pipePiping = new HYPiping<Pipe>(firstPipe);

                // The pipe containing the crossing is split at the perpendicular foot, giving two
                // pieces, while the other pipe is re-sloped to end there.
                myPipe = pipePiping.Separate(redLine);

                pipeList.Add(myPipe[0]);
                pipeList.Add(myPipe[1]);


            }
            //第二个主管断开打断

            if (isOnSecondPipe)
            {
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
            XYZ outcome = null;
            // Curve end 0 and end 1 define the line; the result is the foot of the perpendicular
            // from the given point.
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
            double outcome = 0;
            int count = 0;
            double temOutcome = 0;
            Parameter para = null;
            foreach (Pipe pipe in listPipe)
            {
                // The first diameter seeds the maximum, so negative values are not masked by the
                // zero start; an empty list returns 0.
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
            IList<Pipe> pipeList = new List<Pipe>();
            // The pipe at index is the shorter one and is split at the crossing; the other is
            // re-sloped through that point and split as well, giving four pipes for a cross.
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

            Line hline2 = doc.CreatHYLine(pnts2[0], pnts2[1], true);

            XYZ pnt = line1.IntersectionPoint(hline2);
            if (pnt == null)
            {
                return null;
            }
            XYZ redLine = null;
            HYPiping<Pipe> pipePiping = null;
            IList<Pipe> myPipe = new List<Pipe>();

            redLine = OnPipeIntersectionPoint(firstPipe, pnt);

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
            string outcome = "";
            Pipe firstPipe = pipes[0];
            Pipe secondPipe = pipes[1];

            Document Doc = firstPipe.Document;

            IList<XYZ> pnts1 = HYRevitTools.GetElementEndPoint(firstPipe);
            HYLine line1 = new HYLine(pnts1[0], pnts1[1]);
            Line lineFirst = Doc.CreatHYLine(pnts1[0], pnts1[1], true);

            IList<XYZ> pnts2 = HYRevitTools.GetElementEndPoint(secondPipe);
            HYLine line2 = new HYLine(pnts2[0], pnts2[1]);
            Line lineSecond = Doc.CreatHYLine(pnts2[0], pnts2[1], true);


            //同线
            bool isLine = line1.IsLineOnLine(lineSecond);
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

            if (pnt != null)
            {
                // A crossing near the ends of both pipes is an elbow, near one end a tee, and
                // inside both a cross.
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
            pnt = line1.IntersectionPoint(true, lineSecond);//交点在第二个管道上
            if (pnt != null && line1.IsNearEndPoint(pnt))
            {
                return "弯头";
            }

            if (pnt == null)
            {
                pnt = line2.IntersectionPoint(true, lineFirst);//交点在第一个管道上
                if (pnt != null && line2.IsNearEndPoint(pnt))
                {
                    return "弯头";
                }
            }


            if (pnt != null)
            {
                return "三通";
            }

            pnt = line1.IntersectionPoint(lineSecond, true);
            if (pnt != null)
            {
                return "弯头";
            }

            // An empty string means no relation was found; pnt is then null or holds the last
            // tested point.
            return outcome;
        }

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

                // A tight 0.001 tolerance is used here because the picked points already fix which
                // ends meet.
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
                        // Already connected connectors raise an error instead of silently
                        // returning null; all errors are rethrown to the caller.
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

                // A reducer needs two distinct free connectors facing each other; otherwise false
                // is returned.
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
                        // Equal radii need no reducer, so null is returned without creating
                        // anything.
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




    }
}
