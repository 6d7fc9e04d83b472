using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        #region 水管的连接

        /// <summary>
        /// 水管合并和连接，排序
        /// </summary>
        /// <param name="pipes"></param>
        private IList<HYPiping<Pipe>> SomePipesOrderBy(IList<Pipe> pipes)
        {
            // Groups the selected pipes by shape. Inline pipes of equal size are merged, and
            // fittings are created for the rest. What comes back is the pair still waiting to be
            // joined. An empty list means the work is already done. Any count other than 2, 3 or 4
            // throws.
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
                    // With two inline pipes, a merge is tried when the diameters match, otherwise
                    // a reducer is inserted. The system is not compared in this branch, unlike the
                    // four-pipe case.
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
                        // Two pipes that are not inline are passed back to the caller to be joined
                        // by a tee, an elbow or a bridge.
                        tempPipes.Add(hyPipe);
                        tempPipes.Add(hyPipe1);
                    }
                    break;
                case 3:
                    hyPipe = new HYPiping<Pipe>(pipes[0]);
                    hyPipe1 = new HYPiping<Pipe>(pipes[1]);
                    hyPipe2 = new HYPiping<Pipe>(pipes[2]);
                    // OrderThreePipe can return null when it has already created a tee, so callers
                    // must check for null before indexing.
                    tempPipes = OrderThreePipe(hyPipe, hyPipe1, hyPipe2);
                    break;

                case 4:
                    IList<Pipe> newpipe = new List<Pipe>();
                    // Scoring flag: +1 when the first inline pair merged, +2 when the other pair
                    // merged. So 0 means neither merged, 1 means only the first, 2 means only the
                    // second, and 3 means both.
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
                        // Neither pair could merge, so all four original pipes go to a cross as
                        // they were selected.
                        if (isOnLine == 0)
                        {
                            NewCrossFitting(ref pipes);
                        }
                        else if (1 == isOnLine) //如果是水管1连接，补一根管12
                        {
                            // Only the first pair merged. The merged pipe is added twice so that
                            // it fills both run slots of the cross, and the two unmerged pipes
                            // fill the branch slots. The slot order in newpipe is what
                            // NewCrossFitting consumes.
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
                                // Throws when the merged run does not meet the other pair, because
                                // no cross can be placed there.
                                throw new Exception("请检查管道是否具有不同的管径或系统类型，并且不在同一平面上");
                            }
                        }
                        else if (2 == isOnLine)
                        {
                            // Only the second pair merged. Now the first two pipes are the run,
                            // and the merged pipe is added twice as both branches.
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
                            // Both pairs merged into two continuous pipes. They are returned so
                            // the caller can join them where they cross.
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
                            // Same pattern as the 1-2 inline case, with pipe 1 and pipe 3 as the
                            // run and pipes 2 and 4 as the cross pair.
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
                            // Same pattern, with pipes 1 and 4 inline and pipes 2 and 3 as the
                            // other pair.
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
                            // Pipes 2 and 3 are inline. The intersection test still uses pipe 1
                            // against pipe 2, which covers both groups.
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
                            // Same pattern, with pipes 2 and 4 inline and pipes 1 and 3 as the
                            // other pair.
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
                            // Pipes 3 and 4 are inline. Pipe 3 is listed first, so the merged run
                            // sits in the leading slots.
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
                        // Fallback when nothing intersects. The first two pipes are returned so
                        // the caller can still try a bridging connection.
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
            // The list holds all three original pipes in selection order. It is used only when a
            // tee is created directly.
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
                    // The pipes are inline but differ in size or system, so a tee is made from all
                    // three pipes. Returning null tells the caller that nothing is left to join.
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
                    // Pipes 2 and 3 merged. The result is listed second so the untouched pipe 1
                    // comes first.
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
                // For this pair the order is reversed, with pipe 3 before pipe 2. Order here
                // affects which pipe callers treat as the first one.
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
            // Returns either nothing or exactly two points: a free end of one pipe and its
            // projection onto the other pipe. The free end is taken from the smaller pipe first.
            IList<XYZ> returnPoint = new List<XYZ>();
            HYPiping<Pipe> hyPipe = hyPipes[0];
            HYPiping<Pipe> hyPipe1 = hyPipes[1];
            bool isReturn = false;
            // When pipe 0 is larger, the ends of pipe 1 are tried first, so the smaller pipe is
            // the one extended toward the larger. When the diameters are equal, the ends of pipe 0
            // are tried first.
            if (hyPipe.GetDiameter() > hyPipe1.GetDiameter())
            {
                // Connected ends are skipped because a fitting already occupies them.
                if (!hyPipe1.StartConnector.Connector.IsConnected)
                {
                    // Expected projection: the end's X and Y with the other pipe's Z. The
                    // projection is accepted only when it matches, meaning the end lies directly
                    // beside the other pipe at that pipe's elevation. A projection that shifts X
                    // or Y is rejected.
                    XYZ projPoint = new XYZ(hyPipe1.StartConnector.Origin.X, hyPipe1.StartConnector.Origin.Y, hyPipe.StartConnector.Origin.Z);
                    XYZ resultPoint = hyPipe.GetProject(hyPipe1.StartConnector.Origin);
                    if (resultPoint != null && projPoint.IsAlmostEqualTo(resultPoint))
                    {
                        returnPoint.Add(hyPipe1.StartConnector.Origin);
                        returnPoint.Add(resultPoint);
                        // isReturn stops the later checks, so at most one pair of points is ever
                        // added.
                        isReturn = true;
                    }

                }
                if (!hyPipe1.EndConnector.Connector.IsConnected && !isReturn)
                {
                    // This check uses the Z of the other pipe's end connector, not its start. On a
                    // pipe that slopes, this gives a different height from the start check.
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
            // An empty list means no free end projects cleanly onto the other pipe.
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
            // Each call returns the point on one pipe that is nearest the other pipe when the two
            // lie in different planes. The two points define the connecting segment.
            XYZ resultPoint = hyPipes[0].GetDefferentPlaneInstersection(hyPipes[1].Piping);
            //在另外一条管线上的点
            XYZ resultPoint2 = hyPipes[1].GetDefferentPlaneInstersection(hyPipes[0].Piping);
            //获得在另外一条的管线的点
            Pipe pipe = hyPipes[0].GetDiameter() < hyPipes[1].GetDiameter() ? hyPipes[0].Piping : hyPipes[1].Piping;
            //获得线的类型
            Connector connector = hyPipes[0].GetCloseConnector(resultPoint);
            Connector connector2 = hyPipes[1].GetCloseConnector(resultPoint2);
            // If the nearest point on pipe 0 lies off its curve, and the end beside it is already
            // connected, pipe 0 cannot be extended there. A dog-leg is routed past the far end
            // instead.
            if (connector.IsConnected && !hyPipes[0].IsPointOnPipingCurve(resultPoint))
            {
                Connector connector1 = hyPipes[0].GetDistanceConnector(resultPoint);
                // The direction runs from the connected end toward the far end, so the detour goes
                // along pipe 0, beyond its far connector.
                XYZ direction = (connector1.Origin - connector.Origin).Normalize();
                // Overshoot past the far connector, plus 0.3 of clearance in internal units
                // (feet). For example, if the far end is 2.0 from resultPoint, the offset is 2.3.
                double length = connector1.Origin.DistanceTo(resultPoint) + 0.3;

                XYZ point = resultPoint + direction * length;
                XYZ point1 = resultPoint2 + direction * length;
                Pipe newPipe = HYRevitTools.NewPipe(pipe, point, point1);
                // Together the two new pipes form an L: one parallel to the original, one running
                // back to resultPoint2. An elbow joins them.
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
                // The list is ordered so that the item nearer pipe 0 comes first, the same as in
                // the branch above.
                returnPipes.Add(new HYPiping<Pipe>(newPipe1));
                returnPipes.Add(new HYPiping<Pipe>(newPipe));
            }
            else
            {
                // Both points can be reached directly, so a single straight pipe spans them.
                Pipe newPipe = HYRevitTools.NewPipe(pipe, resultPoint, resultPoint2);

                HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(newPipe);
                // The same wrapper is added twice so the result always has two items for callers
                // that index [0] and [1].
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
            // Indexing happens before the Count check, so fewer than two pipes throws here, not at
            // the guard.
            HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(hyPipes[0]);
            HYPiping<Pipe> hyPipe1 = new HYPiping<Pipe>(hyPipes[1]);
            if (hyPipes.Count == 2)
            {
                //返回水管1
                XYZ pointOneOnLine = hyPipe.IntersectionPoint(hyPipe1.Piping, 0.03);
                if (pointOneOnLine != null)
                {
                    // Returns the pipe whose own curve contains the intersection, which is the
                    // pipe that would receive a branch. It returns null when there is no
                    // intersection, or when the point lies on neither curve.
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
            // Pairs pipes that share the same piping system, after sorting by system id. The
            // result holds pipes at positions 0/1, 2/3 and so on. Each pair shares one system.
            IList<HYPiping<Pipe>> returnPipes = new List<HYPiping<Pipe>>();
            IList<HYPiping<Pipe>> hyPipes = new List<HYPiping<Pipe>>();
            foreach (Pipe pipe in pipes)
            {
                returnPipes.Add(new HYPiping<Pipe>(pipe));
            }
            // Sorting puts pipes of the same system next to each other, which the adjacent-pair
            // scan below relies on.
            returnPipes = returnPipes.OrderBy(c => c.GetSystemElementId().IntegerValue).ToList();
            //排序水管
            int count = returnPipes.Count;
            for (int i = 0; i < count; i = i + 2)
            {
                if (i + 1 < count)
                {
                    // When the pair shares a system, both are taken. The scan then jumps to the
                    // start of the next system group, so any extra pipes of this system are
                    // dropped.
                    if (returnPipes[i].GetSystemElementId().IntegerValue == returnPipes[i + 1].GetSystemElementId().IntegerValue)
                    {
                        hyPipes.Add(returnPipes[i]);
                        hyPipes.Add(returnPipes[i + 1]);
                        for (int j = i + 1; j < count; j++)
                        {
                            if (j + 1 < count&&returnPipes[j].GetSystemElementId().IntegerValue!=returnPipes[j+1].GetSystemElementId().IntegerValue)
                            {
                                
                                    // i is set to j - 1, and the loop's i += 2 then lands on j +
                                    // 1, which is the first pipe of the next system.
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
            // Takes the first connector the family exposes. This assumes the sprinkler has a
            // single pipe connector. It returns null when the family has none.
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
            // Assumes the instance is placed by a point. A family located by a curve gives a null
            // location, and this throws.
            var location = fi.Location as LocationPoint;
            XYZ locationPoint = location.Point;
            return locationPoint;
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
                // For example, origin (0,0,10) with BasisZ pointing down gives (0,0,9.9).
                xyz = connector.Origin + 0.1 * trf.BasisZ;
            }

            return xyz;

        }

        /// <summary>
        /// Same as the overload above, with a caller-chosen offset. A negative distance moves back
        /// into the element. Both overloads return null when the connector is null.
        /// </summary>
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
    }
}
