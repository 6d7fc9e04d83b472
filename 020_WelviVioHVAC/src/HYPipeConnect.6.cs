using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using WelviVio.LIB;
using WelviVio.DataModel;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    //水管连接设备
    public partial class HYPipeConnect
    {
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
                // An empty or null pipe list, or a null family instance, stops here before any
                // model change.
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
                        // The default length of 0.8 is in Revit internal units, not millimetres.
                        // Type 1 (fan coil) takes the length per system type from the user
                        // settings instead.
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
                        // The document is regenerated so the new pipe's geometry is current before
                        // it is connected to the family instance.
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
            Document doc = (ecd.ElemFirst as FamilyInstance).Document;
            List<Connector> conns1 = HYRevitTools.GetElementConnector(ecd.ElemFirst as FamilyInstance, Domain.DomainPiping);
            List<Connector> conns2 = HYRevitTools.GetElementConnector(ecd.ElemSecond as FamilyInstance, Domain.DomainPiping);
            // Each connector on the first unit is joined straight to the first connector of the
            // same system type on the second unit. That connector is then removed from the list,
            // and the loop breaks at once because the list it is enumerating has changed.
            foreach (Connector con1 in conns1)
            {
                foreach (Connector con2 in conns2)
                {
                    if (con1.PipeSystemType == con2.PipeSystemType)
                    {
                        // The new pipe copies the type of the first main whose start connector
                        // carries the same system type. When no main matches, that pair of
                        // connectors is left unjoined.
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
            ehelp.ConnectPipeToEquipment(ecd.ElemFirst as FamilyInstance, pipe);
            ehelp.ConnectPipeToEquipment(ecd.ElemSecond as FamilyInstance, pipe);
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
        /// <summary>
        /// Gives the distance from the main's start connector to the unit's location point
        /// projected onto the main. It is used only to sort the units along the row.
        /// </summary>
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
            // vector runs along the reference main, from its end to its start. vector2 runs from
            // the second unit to the first.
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
                        // The first unit's connector must point towards the second unit and the
                        // second's towards the first. The count is compared to the first unit's
                        // connector count, so duplicate system types on one unit can push it past
                        // that count and reject the pair.
                        if (conn1.CoordinateSystem.BasisZ.IsAlmostEqualTo(-vector2.Normalize())
                            && conn2.CoordinateSystem.BasisZ.IsAlmostEqualTo(vector2.Normalize()))
                        {
                            i++;
                        }
                    }
                }
            }
            // A pair counts as facing only when every piping connector of the first unit found an
            // opposite-pointing partner of the same system type on the second, and the line
            // between the units is at right angles to the mains within 0.0001 radians. Their
            // centre line, flattened to the height of the mains, must also cross the reference
            // main.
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
                            // The distance arrives in millimetres. It is divided by 1000 before
                            // LengthToStd, so it is converted from metres; for example 300 becomes
                            // 0.3 and then internal units.
                            valvePt = GetConnectorDirectionPoint(con, WelviVio.Revit.UnitConvert.LengthToStd(distance / 1000));
                            List<XYZ> listPts = new List<XYZ>();

                            listPts.Add(valvePt);
                            // The valve is placed on the active view's level, so a view with no
                            // GenLevel cannot be used.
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
                                // The valve is turned about a vertical axis through its insertion
                                // point until one of its connectors faces the equipment connector.
                                // The angle is measured again after the rotation because AngleTo
                                // has no sign: turning the wrong way leaves the angle unchanged,
                                // so that valve connector is not used and the loop moves on to the
                                // next one.
                                theta = con.CoordinateSystem.BasisZ.AngleTo(-conn.CoordinateSystem.BasisZ);
                                locaValve.Rotate(axis, theta);
                                theta = con.CoordinateSystem.BasisZ.AngleTo(-conn.CoordinateSystem.BasisZ);
                                if (theta < 0.0001)
                                {
                                    // This short pipe only spans the gap between the equipment
                                    // connector and the now-facing valve connector, and it takes
                                    // the pipe type of the matched main pipe.
                                    Pipe newPipe = doc.Create.NewPipe(con, conn, (hyPipe.Piping as Pipe).PipeType);
                                    this.PipeSetParameter(con, newPipe);                                    
                                    break;
                                }
                            }
                            #endregion
                            // The first valve connector still free after the link above is treated
                            // as the valve outlet, and it is paired by index with the equipment
                            // connector in the two lists built below.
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
                // Here the valves' free connectors are matched against the equipment connectors
                // recorded in the same order, so the valve connector drives placement while the
                // equipment connector's system type picks the pipe. The valves are already placed
                // before this sub-transaction starts, so rolling it back only undoes the short
                // pipes.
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


            // Only the first pipe is used as the reference. Every pipe must be parallel to it, and
            // for each pipe the loop records its line and one end point, whichever end's connector
            // does not face the same way as the reference's start connector.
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
            // empty or one-unit list gives no entries, so the method returns false.
            for (int i = 0; i < familyInstances.Count - 1; i++)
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

            // Entries are processed in order of their first unit's projected distance along the
            // reference main, measured from the main's start connector.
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
                    // The pipe wrappers are rebuilt from the current list because earlier
                    // connections may have split the mains.
                    IList<HYPiping<Pipe>> tempHyPipes = this.EquipmentConnect(ecd, hyTempPipes);
                    this.PipesConnect(tempHyPipes, (ecd.ElemFirst as Element).Document, ref pipes);
                }
                else
                {
                    this.ValveEquipmentConn(ecd.ElemFirst as FamilyInstance, doc, pipes, distance, familySymbol);
                }

                #region 这边应该优先考虑第一种情况，在就是顺序已经不是那么重要了
                // After each unit or pair, the main segments that still lie on the recorded lines
                // and touch one of the recorded end points replace the working pipe list. The list
                // is replaced only when one such segment is found for each line, so the next unit
                // connects to the pieces that remain.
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
                        if (conEquipment.PipeSystemType == hyPipe.GetConnectorPipingSystemType().pipeSystemType && !con.IsConnected)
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
            // Unreadable or missing settings are swallowed here, and the 0.8 default is returned.
            // Any system other than supply and return uses the condensate value.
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
    }
}
