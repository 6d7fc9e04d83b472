using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Revit = WelviVio.Revit;
namespace WelviVio.HVAC
{
    /// <summary>
    /// 水管连接类
    /// </summary>
    public class HYPipeConnect
    {
        /// <summary>
        /// 使用两条水管生成一个接头,连接水管    自动计算接头位置
        /// </summary>
        /// <param name="pipes">两条水管</param>
        /// <returns>生成接头结果true成功,false失败</returns>
        public bool NewLHWFitting(IList<Pipe> pipes)
        {
            bool createResult = false;

            Pipe newPipe = null;
            Document doc = null;
            SubTransaction subTran = null;

            try
            {
                // Fewer than two pipes is rejected. Extra pipes beyond the first two are ignored.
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

                // The connecting pipe copies the first pipe's settings and runs between the two
                // nearest connector origins.
                newPipe = Revit.HYRevitTools.NewPipe(hyPipeOne.Piping, connectedConnect[0].Origin, connectedConnect[1].Origin);
                Revit.HYPiping<Pipe> hyPipeNew = new Revit.HYPiping<Pipe>(newPipe);

                Connector fi1 = null, fi1Other = null, fi2 = null, fi2Other = null;
                // The new pipe's direction is decided by the call that builds it. The first found
                // connector is paired with whichever end of the new pipe sits at its origin, so
                // each elbow joins two coincident ends.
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
                // the subtransaction still commits, and false is returned.
                if (null != fi1 && !fi1.IsConnected && null != fi1Other && !fi1Other.IsConnected &&
                    null != fi2 && !fi2.IsConnected && null != fi2Other && !fi2Other.IsConnected)
                {
                    doc.Create.NewElbowFitting(fi1, fi1Other);
                    doc.Create.NewElbowFitting(fi2, fi2Other);

                    createResult = true;
                }
                doc.Regenerate();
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
                // Anything other than a committed subtransaction, including an exception partway
                // through, is rolled back, so no half-built pipes or fittings stay in the model.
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

                // Unlike the boolean overload, already connected pipes raise an error here, so the
                // caller sees the reason.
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
                // The exception is rethrown after the finally block has rolled back the
                // subtransaction.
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
            bool createResult = false;
            SubTransaction subTran = null;

            try
            {
                // At least three entries are needed. The second and third may be the same pipe
                // when one run is to be split.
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

                // A tolerance of 0.03 lets pipes that almost meet still give an intersection
                // point. If none is found, nothing is created and false is returned.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTwo.Piping, 0.03);
                if (null != intersectPoint)
                {
                    // The same pipe in the second and third places means one straight run. It is
                    // cut at the intersection, and the second piece becomes the other main side of
                    // the tee.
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

                        // Only the branch connector is checked before the tee is made. Any failure
                        // from the tee call is caught, and the subtransaction is rolled back.
                        if (null != fi1 && !fi1.IsConnected)
                        {
                            doc.Create.NewTeeFitting(fi2, fi3, fi1);
                            createResult = true;
                        }
                    }

                    // The caller's list is refilled as branch, main and other main side, so the
                    // piece made by a split is handed back.
                    pipes.Clear();
                    pipes.Add(hyPipeOne.Piping);
                    pipes.Add(hyPipeTwo.Piping);
                    pipes.Add(hyPipeOther.Piping);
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
            IList<Pipe> orderdPipes = new List<Pipe>();
            Revit.HYPiping<Pipe> hyPipeFir = new Revit.HYPiping<Pipe>(pipes[0]);
            Revit.HYPiping<Pipe> hyPipeSec = new Revit.HYPiping<Pipe>(pipes[1]);
            Revit.HYPiping<Pipe> hyPipeThd = new Revit.HYPiping<Pipe>(pipes[2]);

            if (3 == pipes.Count)
            {
                // Of the three pipes, the one not in line with or XY-parallel to another is taken
                // as the branch and put first, followed by the two main pipes.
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
                    // If no pair is in line or parallel, the caller's order is kept as it is.
                    orderdPipes = pipes;
                }
            }
            else if (4 == pipes.Count)
            {
                // With four pipes, the pipe in line with the first is moved to second place, so
                // the first two form one run.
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
            IList<Pipe> orderdPipes = new List<Pipe>();
            IList<XYZ> orderdSpot = new List<XYZ>();
            Revit.HYPiping<Pipe> hyPipeFir = new Revit.HYPiping<Pipe>(pipes[0], xyzs[0]);
            Revit.HYPiping<Pipe> hyPipeSec = new Revit.HYPiping<Pipe>(pipes[1], xyzs[1]);
            Revit.HYPiping<Pipe> hyPipeThd = new Revit.HYPiping<Pipe>(pipes[2], xyzs[2]);

            if (3 == pipes.Count)
            {
                // This overload uses full parallelism rather than parallelism in plan, and it
                // moves each point together with its pipe.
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
                // The fourth pipe is built without a point, so the points below come from its
                // helper as constructed.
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
            // The reordered points are written back through the ref parameter, so the caller's
            // list follows the pipe order.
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
                // This call reorders xyzs in place. The pipes below are still read from the
                // caller's order, while the points are taken from the reordered list.
                orderdPipes = OrderPipePosition(pipes, ref xyzs);//跟三通放置方式无关
                // Each pipe is paired with its insertion point so that connector choices use the
                // picked points and not just the pipe ends.
                Revit.HYPiping<Pipe> hyPipeOne = new Revit.HYPiping<Pipe>(pipes[0], xyzs[2]);//接头处交点
                Revit.HYPiping<Pipe> hyPipeTwo = new Revit.HYPiping<Pipe>(pipes[1], xyzs[0]);
                Revit.HYPiping<Pipe> hyPipeTree = new Revit.HYPiping<Pipe>(pipes[2], xyzs[1]);
                Revit.HYPiping<Pipe> hyPipeOther = null;

                // The chosen symbol is set as the tee for each pipe before the subtransaction
                // starts.
                hyPipeOne.ChangeFirstTee(fs);
                hyPipeTwo.ChangeFirstTee(fs);
                hyPipeTree.ChangeFirstTee(fs);

                subTran = new SubTransaction(doc);
                subTran.Start();

                // The tight tolerance of 0.001 keeps curved or nearly parallel pipes from giving a
                // false intersection.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTwo.Piping, 0.001);//消除曲率碰撞
                if (null != intersectPoint)
                {
                    // The same pipe in the second and third places is split at the intersection,
                    // and the piece after the cut becomes the other main side.
                    if (pipes[1].UniqueId == pipes[2].UniqueId)
                    {
                        IList<Pipe> pipesSplit = new List<Pipe>();
                        pipesSplit = hyPipeTwo.Separate(intersectPoint);//intersectPoint
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipesSplit[1], xyzs[2]);
                    }
                    else if (hyPipeTwo.IsPipingOnLine(pipes[2]))
                    {
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipes[2], xyzs[2]);
                    }

                    if (null != hyPipeOther)
                    {
                        Connector fi1 = hyPipeOne.GetAppropriateConnector(intersectPoint);
                        Connector fi2 = hyPipeTwo.GetAppropriateConnector(intersectPoint);
                        Connector fi3 = hyPipeOther.GetAppropriateConnector(intersectPoint);//消除插入点不正确

                        // All three connectors must be free. An already connected pipe aborts the
                        // call with an exception, so no partial fitting is left.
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
                // When no intersection is found, this commits with nothing created, and the method
                // returns null.
                subTran.Commit();
                return newFitting;
            }
            catch (System.Exception eMsg)
            {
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
                // The tolerance of 1 is far looser than in the other routines, so branches that
                // only come near the main pipe still give an intersection point.
                XYZ intersectPoint = hyPipeOne.IntersectionPoint(hyPipeTree.Piping, 1);
                if (null != intersectPoint)
                {
                    // The same pipe passed twice as the main and the outlet means a straight run
                    // that the branch joins partway along. It is cut at the intersection, and the
                    // second piece becomes the outlet.
                    if (hyPipeOne.Piping.UniqueId == hyPipeTwo.Piping.UniqueId)
                    {
                        IList<Pipe> pipesSplit = new List<Pipe>();
                        pipesSplit = hyPipeOne.Separate(intersectPoint);//intersectPoint
                        hyPipeOther = new Revit.HYPiping<Pipe>(pipesSplit[1], hyPipeTwo.GlobalPoint);//截断水管进行连接
                        // This regenerate makes the split pipes' geometry current before the tee
                        // is placed and measured against them.
                        doc.Regenerate();
                    }
                    else
                    {
                        hyPipeOther = new Revit.HYPiping<Pipe>(hyPipeTwo.Piping, hyPipeTwo.GlobalPoint);
                    }

                    // The tee is placed at the intersection as a free family instance. It is then
                    // sized, turned and checked against the pipes before the pipes are extended.
                    teeFi = doc.Create.NewFamilyInstance(intersectPoint, fs, StructuralType.NonStructural);
                    doc.Regenerate();
                    if (null == teeFi.get_Parameter("入口直径"))
                    {
                        // The rollback removes the tee instance and undoes the split made above,
                        // so the fallback starts from the pipes as the caller passed them.
                        subTran.RollBack();
                        subTran = null;
                        // A family without an "入口直径" parameter cannot be sized here, so this
                        // subtransaction is rolled back first and the plain tee routine runs with
                        // the same pipes, points and symbol. subTran is set to null so the finally
                        // block does not roll it back a second time.
                        return NewTeeFitting(pipes, xyzs, fs);
                    }
                    else
                    {
                        // The inlet diameter is set from the main pipe only when the pipe's
                        // diameter parameter is writable. A missing parameter is an error.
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

                        // Branch values come from the main pipe's connection to the branch, and
                        // outlet values from its connection to the outlet, so each parameter gets
                        // its own angle.
                        SettingTeeParameter(teeFi, hyPipeOne, hyPipeTree, 2);
                        SettingTeeParameter(teeFi, hyPipeOne, hyPipeOther, 1);
                        doc.Regenerate();
                    }

                    //调整角度
                    XYZ spotHoric = (teeFi.Location as LocationPoint).Point;
                    Connector conMainIn = hyPipeOne.GetCloseConnector(spotHoric);

                    Connector conMainOut = connHelper.GetTeeMainConnector(teeFi);
                    double angle = 0;

                    // The vertical line through the tee's location is the axis for turning the
                    // main connectors in plan. It is unbound so the rotation does not depend on
                    // the line's length.
                    Line axis1 = Line.get_Bound(spotHoric, spotHoric + new XYZ(0, 0, 1));
                    axis1.MakeUnbound();
                    // The angle is measured only when both connectors exist and do not already
                    // face each other. Otherwise it stays 0 and no rotation happens.
                    if (null != conMainOut && null != conMainIn && !conMainOut.CoordinateSystem.BasisZ.IsAlmostEqualTo(-conMainIn.CoordinateSystem.BasisZ))
                    {
                        angle = conMainIn.CoordinateSystem.BasisZ.AngleTo(-conMainOut.CoordinateSystem.BasisZ);
                    }
                    // Angles of 0.0001 rad or less are treated as already aligned, so tiny
                    // rounding differences do not cause a rotation.
                    if (angle > 0.0001)
                    {
                        ElementTransformUtils.RotateElement(doc, teeFi.Id, axis1, angle);
                        doc.Regenerate();
                        if (!conMainIn.CoordinateSystem.BasisZ.IsAlmostEqualTo(-conMainOut.CoordinateSystem.BasisZ))
                        {
                            // The first turn by the measured angle can go the wrong way round the
                            // vertical axis; a further turn of 2π − 2·angle lands on the opposite
                            // direction. For example, with an angle of π/6 the tee ends up turned
                            // by π/6 + 5π/3 = 11π/6, which is −π/6.
                            ElementTransformUtils.RotateElement(doc, teeFi.Id, axis1, 2 * Math.PI - 2 * angle);
                            doc.Regenerate();
                        }
                    }

                    //判断方向是否与管线一致
                    Connector conBranInOld = hyPipeTree.GetCloseConnector(spotHoric);
                    // The far end of the branch is used to find the tee connector that should face
                    // the branch.
                    Connector conBranInNew = hyPipeTree.GetDistanceConnector(spotHoric);

                    Connector conBranInNewG = connHelper.GetNearConnector(teeFi, conBranInNew);

                    // Two connectors count as the same only if they face each other and have equal
                    // radius. If the tee's branch connector does not match the pipe end nearest
                    // the tee, the tee is flipped by π about the main axis, through its location
                    // and the outlet origin, so the branch swaps sides.
                    if (!IsSameConnector(conBranInOld, conBranInNewG))
                    {
                        Line axis3 = Line.get_Bound(spotHoric, conMainOut.Origin);
                        axis3.MakeUnbound();
                        ElementTransformUtils.RotateElement(doc, teeFi.Id, axis3, Math.PI);
                    }
                    doc.Regenerate();

                    //延伸接头
                    Connector fiMainI = hyPipeOne.GetDistanceConnector(spotHoric);
                    Connector conMainIG = connHelper.GetNearConnector(teeFi, fiMainI);

                    // The tee connector nearest the far end of the main pipe must face the main
                    // pipe's near connector with the same radius. Otherwise the tee is still
                    // misplaced, and the throw rolls back the whole placement.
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
                    // Each pipe is extended to the tee connector that was matched to it. The tee
                    // is always generated facing the pipe, so the connector matched on the far
                    // side is the right target.
                    hyPipeTree.Extend(conBranIn);             //新连接的接头永远在正对管道的方位生成
                    hyPipeOther.Extend(conMainOG);

                    doc.Regenerate();
                    newTee = teeFi;
                }
                else
                {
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
            bool sameFlag = true;
            // A null on either side counts as a mismatch, so the calling checks throw.
            if (null == conn1 || null == conn2)
            {
                return false;
            }

            // A pair matches only when the Z axes are opposite within 0.001 rad and the radii
            // differ by at most 0.001.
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
            // The angle is 0 when the two facing connectors point straight at each other, and
            // otherwise it is the deviation from that. With fewer than two connectors it stays 0.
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

            var pipeDia = hyPipeOther.Piping.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);

            // i selects the role: 1 sets the outlet diameter and angle, 2 sets the branch diameter
            // and angle. Other values change nothing.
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

                if (angle > 0.0001)
                {
                    Parameter teeIp2 = teeFi.get_Parameter("角度");
                    // "角度" is used only if it exists and gives a string value. Otherwise "支管角度" is
                    // tried.
                    if (null == teeIp2 || null == teeIp2.AsString())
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
    }
}
