/*
 * Holds two commands that move water pipes around obstacles. PipeRoundBeam takes one pipe and two
 * picked points, then walks the pipe's connectors through connected accessories and fittings and
 * on to one further pipe. It copies and deletes the accessories and fittings it found and joins
 * the pipe pieces. After PipeRoundBeamForm supplies an offset in millimetres and an angle, it
 * calls HYPipeConnect.PipeRoundBeam with the points, the offset in feet and the ids of the copies.
 * AutoRoundBeam repeatedly takes a rectangle pick of pipes and ducts and hands each pick to
 * HYPipeConnect.AutoPipeRoundBeam. In both commands, a transaction still open when the command
 * leaves is rolled back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    //水管避让
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class PipeRoundBeam : IExternalCommand
    {
        //获取与管径始端连接的管径
        private Connector GetConnectConnector(Connector connector)
        {
            // Returns the first connector in connector.AllRefs that belongs to a different element
            // and is of End, Curve or Physical type; comparing owners by UniqueId skips the
            // connector's own element. The result is null when the connector is null, not
            // connected, or no ref matches.
            Connector result = null;
            if (connector != null && connector.IsConnected)
            {
                ConnectorSet cons = connector.AllRefs;
                ConnectorSetIterator consIter = cons.ForwardIterator();
                while (consIter.MoveNext())
                {
                    Connector refCon = consIter.Current as Connector;
                    if (refCon != null && refCon.Owner.UniqueId != connector.Owner.UniqueId)
                    {
                        if (refCon.ConnectorType == ConnectorType.End ||
                            refCon.ConnectorType == ConnectorType.Curve ||
                            refCon.ConnectorType == ConnectorType.Physical)
                        {
                            result = refCon;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 自动升降算法（处理带阀件管段）
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction transaction = null;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }
                UIApplication uiapp = commandData.Application;
                UIDocument uidoc = uiapp.ActiveUIDocument;
                Document doc = uidoc.Document;
                Selection uiSel = uidoc.Selection;
                // Any preselection is discarded, so the pipe always comes from the pick below.
                uiSel.Elements.Clear();
                Reference selReference = null;
                string tranName = "水管升降";
                transaction = new Transaction(doc, tranName);
                transaction.Start();
                IList<Pipe> choosePipes = new List<Pipe>();
                // qiesuodian holds the two picked points in pick order, but it can be rewritten in
                // place later through centerPoints.
                IList<XYZ> qiesuodian = new List<XYZ>();
                ISelectionFilter filter = new PipeSelectionFilter();//获取筛选器
                selReference = uiSel.PickObject(ObjectType.Element, filter, "请选择所要升降的水管");
                Pipe selPipe = doc.GetElement(selReference) as Pipe;
                XYZ point = uiSel.PickPoint("请选择升降的起点位置");
                qiesuodian.Add(point);
                XYZ point2 = uiSel.PickPoint("请选择升降的终点位置");
                qiesuodian.Add(point2);//目前先默认管径只能从两个位置开始切割

                IList<ElementId> ishaveVulve = new List<ElementId>();//处理带阀件的情况
                IList<Pipe> findPipe = new List<Pipe>();
                //m1根据角度去搜寻与配管连接的配管与阀件(如果有阀件那么就是三段，如果没有阀件就是一段)
                ConnectorSetIterator pipeconIter = null;
                pipeconIter = selPipe.ConnectorManager.Connectors.ForwardIterator();
                IList<XYZ> resultXyz = new List<XYZ>();
                ICollection<ElementId> delpipes = new List<ElementId>();
                HYPiping<Pipe> hyselPipe = new HYPiping<Pipe>(selPipe);
                // Both picked points are projected onto the pipe, and the line between the
                // projections decides which connectors lie along the chosen stretch.
                XYZ startXyz = hyselPipe.GetProject(point, true);//获取投影坐标
                XYZ endXyz = hyselPipe.GetProject(point2, true);//获取投影坐标
                HYLine centerLine = new HYLine(startXyz, endXyz);
                // m_ish turns true once a pipe fitting is found; together with the count of
                // collected ids, it decides when the first search stops.
                bool m_ish = false;
                int calnum = 0;//为了防止死循环
                // The search hops from element to element. When a connected connector lies on
                // centerLine, the iterator is replaced by the neighbouring element's connectors,
                // so MoveNext continues on that element. Only accessories and fittings are
                // collected, the Contains checks stop an element being added twice, and calnum
                // caps the loop at 21 steps.
                while (pipeconIter.MoveNext())
                {
                    calnum++;
                    Connector con = pipeconIter.Current as Connector;
                    if (con.IsConnected)//是否连接
                    {
                        if (centerLine.IsPointOnLine(con.Origin))//在同一直线上
                        {
                            Connector refCon = GetConnectConnector(con);
                            pipeconIter = refCon.ConnectorManager.Connectors.ForwardIterator();
                            Element newelement = refCon.ConnectorManager.Owner;
                            BuiltInCategory builtin = (BuiltInCategory)newelement.Category.Id.IntegerValue;
                            if (builtin == BuiltInCategory.OST_PipeAccessory)//阀件
                            {
                                if (!ishaveVulve.Contains(newelement.Id))
                                {
                                    ishaveVulve.Add(newelement.Id);
                                }
                            }
                            if (builtin == BuiltInCategory.OST_PipeFitting)//管件
                            {
                                if (!ishaveVulve.Contains(newelement.Id))
                                {
                                    ishaveVulve.Add(newelement.Id);
                                    m_ish = true;
                                }
                            }

                        }
                    }
                    // An accessory found first ends the search with one id. A fitting found first
                    // sets m_ish, so the walk continues until three ids are collected. In every
                    // case, more than 20 steps also ends it.
                    if ((m_ish == true && ishaveVulve.Count == 3) || (ishaveVulve.Count == 1 && m_ish == false) || calnum > 20)
                    {
                        break;
                    }
                }

                // The second search continues from wherever the first left pipeconIter, using the
                // same hop rule. It stops at the first pipe other than selPipe or after more than
                // 10 steps.
                int calnum2 = 0;
                while (pipeconIter.MoveNext())
                {
                    calnum2++;
                    Connector con = pipeconIter.Current as Connector;
                    if (con.IsConnected)//是否连接
                    {
                        if (centerLine.IsPointOnLine(con.Origin))//在同一直线上
                        {
                            Connector refCon = GetConnectConnector(con);
                            pipeconIter = refCon.ConnectorManager.Connectors.ForwardIterator();
                            Element newelement = refCon.ConnectorManager.Owner;
                            if (newelement is Pipe && newelement.Id != selPipe.Id)
                            {
                                findPipe.Add(newelement as Pipe);
                            }
                        }
                    }

                    if (findPipe.Count == 1 || calnum2 > 10)
                    {
                        break;
                    }
                }

                //m3根据m1的结果，复制相关的元素，实现升降
                if (ishaveVulve.Count > 0)
                {
                    // The collected accessories and fittings are copied with an offset of 100 feet
                    // (Revit internal units) along each axis, and the copies' ids are kept in
                    // delpipes for HYPipeConnect.PipeRoundBeam.
                    XYZ translatevector = new XYZ(100, 100, 100);
                    delpipes = ElementTransformUtils.CopyElements(doc, ishaveVulve, translatevector);//复制相关的配管与阀件
                }

                // With three ids, the originals are deleted and the selected pipe is joined with
                // the pipe from the second search, which requires findPipe to hold one pipe.
                if (ishaveVulve.Count == 3)//存在阀件
                {
                    foreach (ElementId id in ishaveVulve)
                    {
                        doc.Delete(id);
                    }
                    doc.Regenerate();
                    hyselPipe.Combine(findPipe.ElementAt(0));

                }
                else if (ishaveVulve.Count == 1)//只存在管径
                {
                    foreach (ElementId id in ishaveVulve)
                    {
                        doc.Delete(id);
                    }
                    // In this branch, a failing join is ignored.
                    try
                    {
                        hyselPipe.Combine(findPipe.ElementAt(0));
                    }
                    catch
                    {

                    }
                    // Reading the selected pipe's Name checks whether it still exists after the
                    // join. If that lookup throws, the pipe from the second search becomes the
                    // pipe to work on.
                    try
                    {
                        ElementId eid = selPipe.Id;
                        string eels = doc.GetElementById(eid).Name;
                    }
                    catch
                    {
                        ElementId eid = findPipe.ElementAt(0).Id;
                        string eels = doc.GetElementById(eid).Name;
                        selPipe = findPipe.ElementAt(0);
                    }
                    doc.Regenerate();
                }
                else if (ishaveVulve.Count != 0)
                {
                    // Any count other than 0, 1 or 3 rolls back what has been done so far and then
                    // reports failure.
                    transaction.RollBack();
                    HYMessageBox.Show("搜索带阀件的升降失败！请重新选择！");
                    return Result.Failed;
                }
                doc.Regenerate();
                // The same pipe is added twice, and choosePipes[0] is the one whose curve is
                // tested below.
                choosePipes.Add(selPipe);
                choosePipes.Add(selPipe);//进行自动避让

                double offSet = 0;
                // The angle is 60 degrees in radians, about 1.047. This value and offSet of 0 are
                // only used after the form has replaced them.
                double angle = 60.0 * Math.PI / 180.0;
                HYPiping<Pipe> hyoldpipe = new HYPiping<Pipe>(choosePipes[0]);
                IList<XYZ> centerPoints = new List<XYZ>();
                // centerPoints refers to the same list as qiesuodian, so clearing and refilling it
                // below also rewrites qiesuodian. When both projections fall on the pipe, the list
                // ends up holding the centre-line points in reversed order, second pick first.
                centerPoints = qiesuodian;
                if (hyoldpipe.IsPointOnPipingCurve(hyoldpipe.GetProject(qiesuodian[0], true)) && hyoldpipe.IsPointOnPipingCurve(hyoldpipe.GetProject(qiesuodian[1], true)))
                {
                    XYZ g1 = hyoldpipe.GetGlobalOnCenterLinePoint(qiesuodian[1]);
                    XYZ g2 = hyoldpipe.GetGlobalOnCenterLinePoint(qiesuodian[0]);
                    centerPoints.Clear();
                    centerPoints.Add(g1);
                    centerPoints.Add(g2);
                }

                PipeRoundBeamForm frm = new PipeRoundBeamForm(centerPoints);
                System.Windows.Forms.DialogResult dr = frm.ShowDialog();
                // Only OK performs the move and commits. Cancelling leaves the transaction
                // started, so the finally block rolls back the copies, deletions and joins, and
                // the command still returns Succeeded.
                if (System.Windows.Forms.DialogResult.OK == dr)
                {
                    offSet = frm.offSet;//偏移量
                    angle = frm.angle;//角度
                    HYPipeConnect hyPipeConnect = new HYPipeConnect();
                    // The form's offset is in millimetres and is converted to feet for the call;
                    // the angle is passed unchanged.
                    hyPipeConnect.PipeRoundBeam(choosePipes, qiesuodian, mmToFeet(offSet), angle, delpipes);
                    transaction.Commit();//此时的预提交，为了预提交
                }

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // Rolls back whenever the transaction was started but not committed, which covers
                // the cancelled dialog and the error paths.
                if (TransactionStatus.Started == transaction.GetStatus())
                {
                    transaction.RollBack();
                }
            }
            return Result.Succeeded;
        }


        private double mmToFeet(double mm)
        {
            // One millimetre is 1/304.8 foot; for example, 300 mm gives about 0.984 ft.
            return (mm * 0.0032808399);
        }
    }

    //水管自动避让
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class AutoRoundBeam : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction transaction = null;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }
                UIApplication uiapp = commandData.Application;
                UIDocument uidoc = uiapp.ActiveUIDocument;
                Document doc = uidoc.Document;
                Selection uiSel = uidoc.Selection;
                uiSel.Elements.Clear();
                string tranName = "自动避让升降";
                transaction = new Transaction(doc, tranName);
                transaction.Start();
                IList<Element> chooseElements = new List<Element>();
                IList<Pipe> pipes = new List<Pipe>();
                ISelectionFilter filter = new PipeAndDuctSelectionFilter();//获取筛选器

                // Each rectangle pick is handled in turn until Escape breaks the loop, and all
                // rounds share the one transaction committed afterwards.
                while (true)
                {
                    //多管避让
                    try
                    {
                        chooseElements = uiSel.PickElementsByRectangle(filter, "请框选要自动避让的风管与水管");
                        HYPipeConnect hypipe = new HYPipeConnect();
                        hypipe.AutoPipeRoundBeam(chooseElements);
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        break;
                    }
                }
                // The commit is reached only after Escape. Any other exception inside the loop
                // skips it, so the finally block rolls back every round of the session.
                transaction.Commit();//此时的预提交，为了预提交

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                if (TransactionStatus.Started == transaction.GetStatus())
                {
                    transaction.RollBack();
                }
            }
            return Result.Succeeded;
        }
    }
}
