/*
 * Re-grades a run of pipes picked in Revit. The user picks a start pipe, the connected branch is
 * searched, and each near-horizontal pipe's end points are rewritten so its outlet lies slope ×
 * length off its inlet. MovePipe drives the run: GetAllElemNode flattens the searched tree into a
 * list, then GetPipeElevation handles each node in that list order. The fields ptIn, ptOut, newIn,
 * newOut and newZ carry state from one node to the next. A null ptIn marks the first pipe, and the
 * newZ left by a pipe is what a following non-pipe node is set to. One instance serves one run,
 * since ptIn is never set back to null.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    public class HYPipeSlope
    {
        /// <summary>
        /// Rise per unit length, multiplied by the parsed pipe length; PipeSlope passes the form
        /// value divided by 100.
        /// </summary>
        private double slope;
        /// <summary>
        /// Outlet height in internal units worked out for the last pipe; it starts at 0 and is also
        /// written to non-pipe nodes.
        /// </summary>
        private double newZ;

        /// <summary>
        /// Inlet and outlet ends of the pipe in hand; ptIn stays null until the first pipe is
        /// processed, which is what selects the first-pipe branch in GetPipeElevation.
        /// </summary>
        private XYZ ptIn;
        private XYZ ptOut;
        private XYZ newIn;
        private XYZ newOut;
        /// <summary>
        /// Text of the user's start elevation; when empty the first pipe keeps its inlet height,
        /// otherwise it is parsed as a number and divided by 304.8.
        /// </summary>
        private string startElevation = "";

        public HYPipeSlope(double slope,string startElevation)
        {
            this.slope = slope;
            this.startElevation = startElevation;
        }

        /// <summary>
        /// Runs the whole re-grade; it changes pipe curves, so it must run inside an open
        /// transaction, as PipeSlope provides.
        /// </summary>
        public void MovePipe(UIDocument uiDoc)
        {
            // Any exception from picking, searching or grading stops the loop and is caught below
            // without rethrow, so the caller still commits the pipes already changed.
            try
            {
                Document doc = uiDoc.Document;
                View v = uiDoc.ActiveView;
                Autodesk.Revit.UI.Selection.Selection sel = uiDoc.Selection;

                WelviVio.Revit.PipeFilter pipeFilter = new WelviVio.Revit.PipeFilter();
                WelviVio.Revit.SearchBranch searchBranch = new WelviVio.Revit.SearchBranch(uiDoc);
                searchBranch.PickFirstElement(pipeFilter, "请选择起始排水管道");
                searchBranch.DoSearch();
                WelviVio.Revit.ElementNode rootENode = searchBranch.GetListRoot();
                List<WelviVio.Revit.ElementNode> listENode = new List<WelviVio.Revit.ElementNode>();
                // Pipes are graded in this list order, and each later pipe takes its inlet height
                // from its neighbours' connectors as they stand at that moment.
                GetAllElemNode(rootENode, sel, doc, v, ref  listENode);

                foreach (var item in listENode)
                {
                    GetPipeElevation(doc, item, slope);
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Grades one node. The first pipe is worked from its own ends and the optional start
        /// elevation; every later pipe goes through GetNewPoint. Curve direction is kept: when end
        /// 0 is the inlet the new line runs inlet to outlet, otherwise outlet to inlet.
        /// </summary>
        private void GetPipeElevation(Document doc, WelviVio.Revit.ElementNode item, double dSlope)
        {
            Autodesk.Revit.DB.Plumbing.Pipe pipe = item.Element as Autodesk.Revit.DB.Plumbing.Pipe;
            // The inlet end is the one whose X and Y exactly equal this connector's origin, with
            // no tolerance; this is read for every node, pipe or not.
            XYZ inletOrigin = item.ConnectorIn.Origin;
            if (pipe != null)
            {
                LocationCurve lc = pipe.Location as LocationCurve;
                // Treated as millimetres: it is divided by 304.8 wherever it is combined with a
                // coordinate.
                double dLength = Double.Parse(pipe.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsValueString());

                Line line = lc.Curve as Line;
               
                // Not the first pipe: the inlet height comes from the neighbours via GetNewPoint,
                // which needs ptIn and ptOut set just before.
                if (ptIn != null)
                {
                    ptIn = line.get_EndPoint(1);
                    ptOut = line.get_EndPoint(0);
                    if (inletOrigin.X == ptOut.X && inletOrigin.Y == ptOut.Y)
                    {
                        ptIn = line.get_EndPoint(0);
                        ptOut = line.get_EndPoint(1);

                        GetNewPoint(pipe);
                        Line line1 = Line.get_Bound(newIn, newOut);
                        lc.Curve = line1;
                    }
                    else
                    {
                        GetNewPoint(pipe);
                        Line line2 = Line.get_Bound(newOut, newIn);
                        lc.Curve = line2;

                    }
                }
                else
                {
                    Line line2;
                    // With slope 0.02 and a 5000 mm pipe, dElevation is 100, and 100 / 304.8 ≈
                    // 0.328 is added to the inlet Z to give newZ.
                    double dElevation = slope * dLength;
                    ptIn = line.get_EndPoint(1);
                    ptOut = line.get_EndPoint(0);
                    // No start elevation given: the inlet end keeps its current height.
                    if(startElevation == "")
                    {
                        if (inletOrigin.X == ptOut.X && inletOrigin.Y == ptOut.Y)
                        {
                            ptIn = line.get_EndPoint(0);
                            ptOut = line.get_EndPoint(1);
                            // When both ends are level, either Z gives the same newZ.
                            if (ptIn.Z == ptOut.Z)
                            {
                                newZ = ptOut.Z + dElevation / 304.8;
                            }
                            else
                            {
                                newZ = ptIn.Z + dElevation / 304.8;
                            }

                            newOut = new XYZ(ptOut.X, ptOut.Y, newZ);
                            line2 = Line.get_Bound(ptIn, newOut);
                        }
                        else
                        {
                            newZ = ptIn.Z + dElevation / 304.8;

                            newOut = new XYZ(ptOut.X, ptOut.Y, newZ);
                            line2 = Line.get_Bound(newOut, ptIn);

                        }
                    }
                    else
                    {
                        // A start elevation was given: it becomes the inlet Z after the same
                        // division by 304.8, and the outlet is that plus the rise; text that is
                        // not a number throws and ends the run in MovePipe.
                        double dstartElevation = Double.Parse(startElevation);
                        newZ = dstartElevation/304.8 + dElevation / 304.8;

                        if (inletOrigin.X == ptOut.X && inletOrigin.Y == ptOut.Y)
                        {
                            ptIn = line.get_EndPoint(0);
                            ptOut = line.get_EndPoint(1);
                            newOut = new XYZ(ptOut.X, ptOut.Y, newZ);
                            XYZ newInt = new XYZ(ptIn.X, ptIn.Y, dstartElevation/304.8);
                            line2 = Line.get_Bound(newInt, newOut);
                        }
                        else
                        {
                            newOut = new XYZ(ptOut.X, ptOut.Y, newZ);

                            XYZ newInt = new XYZ(ptIn.X, ptIn.Y, dstartElevation/304.8);
                            line2 = Line.get_Bound(newOut, newInt);
                        }
                    }
                    lc.Curve = line2;

                }
                // This move and the equal reverse move below cancel out, leaving the pipe where
                // the new curve placed it.
                ElementTransformUtils.MoveElement(doc, pipe.Id,
                    new XYZ(0.00001, 0.00001, 0.00001));
                ElementTransformUtils.MoveElement(doc, pipe.Id,
              -1 * (new XYZ(0.00001, 0.00001, 0.00001)));
            }
            else
            {
                // For any other element this parameter is set to newZ as left by the last pipe
                // processed, or 0 if no pipe came first.
                item.Element.get_Parameter((BuiltInParameter)(-1001364)).Set(newZ);
            }
        }

        /// <summary>
        /// Sets newIn at the highest Z among the connected neighbours' connectors, and sets newOut
        /// higher than that by slope × length. If no neighbour is connected, the inlet goes to 0.
        /// </summary>
        private void GetNewPoint(Autodesk.Revit.DB.Plumbing.Pipe pipe)
        {
            double dLength = Double.Parse(pipe.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsValueString());
            double dZ = slope * dLength;

            // Every connector of the pipe counts, so a neighbour at the outlet end can also set
            // the inlet height.
            double dMaxZ = double.MinValue;

            ConnectorSetIterator Iterator = pipe.ConnectorManager.Connectors.ForwardIterator();

            while (Iterator.MoveNext())
            {
                Autodesk.Revit.DB.Connector connector = Iterator.Current as Autodesk.Revit.DB.Connector;
                if (connector != null && GetConnectConnector(connector) != null)
                {
                    if (GetConnectConnector(connector).Origin.Z > dMaxZ)
                    {
                        dMaxZ = GetConnectConnector(connector).Origin.Z;
                    }
                }
            }

            if (dMaxZ == double.MinValue)
            {
                dMaxZ = 0;
            }

            // Only dZ is converted by 304.8; the neighbours' Z is already in internal units.
            newZ = dMaxZ + dZ / 304.8;

            // X and Y stay at the old ends, so only heights change.
            newIn = new XYZ(ptIn.X, ptIn.Y, dMaxZ);

            newOut = new XYZ(ptOut.X, ptOut.Y, newZ);
        }

        /// <summary>
        /// Returns the first connector in the reference set that belongs to another element and is
        /// of type End, Curve or Physical; null if the connector is null, not connected, or has no
        /// such partner. Comparing owners' UniqueId skips the connector's own element.
        /// </summary>
        private Autodesk.Revit.DB.Connector GetConnectConnector(Autodesk.Revit.DB.Connector connector)
        {
            Autodesk.Revit.DB.Connector connectConnector = null;

            if (connector != null && connector.IsConnected)
            {
                ConnectorSet set = connector.AllRefs;

                ConnectorSetIterator Iterator = set.ForwardIterator();
                while (Iterator.MoveNext())
                {
                    Autodesk.Revit.DB.Connector refConnector = Iterator.Current as Autodesk.Revit.DB.Connector;

                    if (refConnector != null && refConnector.Owner.UniqueId != connector.Owner.UniqueId)
                    {
                        if (refConnector.ConnectorType == ConnectorType.End ||
                          refConnector.ConnectorType == ConnectorType.Curve ||
                         refConnector.ConnectorType == ConnectorType.Physical)
                        {
                            connectConnector = refConnector;
                            break;
                        }
                    }
                }
            }

            return connectConnector;
        }
        /// <summary>
        /// Walks the searched tree depth first: the node itself, then its whole Next chain, then
        /// each sub-branch, appending to listENode, which it also returns. Non-pipe nodes are
        /// always kept.
        /// </summary>
        private List<WelviVio.Revit.ElementNode> GetAllElemNode(WelviVio.Revit.ElementNode eNode, Autodesk.Revit.UI.Selection.Selection sel, Document doc, View view, ref List<WelviVio.Revit.ElementNode> listENode)
        {
            if (eNode == null)
            {
                return listENode;
            }
            Autodesk.Revit.DB.Plumbing.Pipe pipe = eNode.Element as Autodesk.Revit.DB.Plumbing.Pipe;
           
            if (pipe != null)
            {
                //获取水管标高，如果满足条件就移动，否则不作处理
                LocationCurve lc = pipe.Location as LocationCurve;
                Line line = lc.Curve as Line;
                double dLength = Double.Parse(pipe.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsValueString());
                XYZ xyz1 = line.get_EndPoint(0);
                XYZ xyz2 = line.get_EndPoint(1);
                // Keeps a pipe only if its height change is under a third of its length: for 3000
                // mm, 3000 / 304.8 / 3 ≈ 3.28, so ends differing by less than 3.28 in Z are kept
                // and steeper pipes are left out.
                if (Math.Abs(xyz1.Z - xyz2.Z) < ((dLength / 304.8) / 3))
                {
                    listENode.Add(eNode);
                }
            }
            else
            {
                listENode.Add(eNode);
            }
           
            // Recursion follows Next, so stack depth grows with the length of the chain.
            GetAllElemNode(eNode.Next, sel, doc, view, ref listENode);
  
            if (eNode.SubElementNode != null)
            {
                foreach (WelviVio.Revit.ElementNode item in eNode.SubElementNode)
                {
                    GetAllElemNode(item, sel, doc, view, ref listENode);
                }
               

            }

            return listENode;
            
        }



    }
}
