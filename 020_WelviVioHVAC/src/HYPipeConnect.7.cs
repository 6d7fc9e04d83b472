using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit;
using WelviVio.Duct.Align;
using WelviVio.LogFile;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        /// <summary>
        /// Pairs each unconnected inlet connector with the first remaining pipe of the same piping
        /// system type; the result holds two entries per matched connector, the main pipe followed
        /// by the new branch pipe, in connector order.
        /// </summary>
        IList<HYPiping<Pipe>> PipesAndConnectorOrderByType(IList<Connector> connectors, IList<Pipe> pipes, Document doc, string equipmentType, string conType = "1")
        {
            IList<HYPiping<Pipe>> PipeList = new List<HYPiping<Pipe>>();

            // A working copy is needed because a matched pipe is removed below, so no pipe is
            // paired with two connectors and the caller's list is left unchanged.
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
                        // Only a connector that sits between 0.3 and 0.8 above a level pipe keeps
                        // its offset as the stub length; any other position, including the 0
                        // returned for a non-downward connector or a sloped pipe, gets a fixed
                        // stub of 0.5.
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
                        // Regenerate so the new pipe's connectors have their positions before they
                        // are matched to the equipment connectors.
                        doc.Regenerate();
                        //连接水管和设备
                        PipeConnectFamilyInstance(FI, direPipe);

                        Pipe directTranPipe1 = null;
                        Pipe transitionPipe1 = null;
                        if (conType == "1")
                        {
                            XYZ directTranPipeXYZ = FI.HandOrientation;
                            // When the equipment's hand direction is plumb to the pipe, the run is
                            // turned toward the pipe in the XY plane instead; if no such vector is
                            // found, the hand direction is kept.
                            if (HYRevitTools.IsPlumbVector(directTranPipeXYZ, hyPipe.StartConnector.Origin, hyPipe.EndConnector.Origin))
                            {
                                XYZ newDirectTran = hyPipe.GetXYVectorPointToPiping(conXYZ);
                                if (null != newDirectTran) directTranPipeXYZ = newDirectTran;
                            }
                            // The horizontal run starts at the stub end and extends 1.6 along the
                            // chosen direction, for example from (0,0,0.5) to (1.6,0,0.5) for a
                            // hand direction of (1,0,0).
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
                                // Position is the connector height minus the pipe height, so a
                                // value above 0.5 here means the connector is well above the pipe
                                // and the riser goes down 0.9.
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
                        // Removing inside the foreach is possible only because the break right
                        // after ends that loop.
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
            // Zero means no usable offset: it is returned when the connector does not face
            // straight down or when the pipe ends differ in height by more than 0.0001.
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
            // Only the first pipe end that coincides with an equipment connector is connected;
            // both loops stop after one match, and nothing happens when no ends coincide.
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

    }
}
