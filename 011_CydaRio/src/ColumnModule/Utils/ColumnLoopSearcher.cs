/*
 * Turns 2D profile parts (poles joined at nodes) into column profile curves clipped to an XY
 * select box. The constructor builds the node graph with InitData and clips it with
 * FilterNodesBySelectBox. That filter stores each node's box membership as "True" or "False" in
 * node.Tag, which NodeInBox later parses, so tags must be filled before any box test. Callers may
 * change parts by component id (ResetLength, SetChecked) and then call GetEdgeLoopsByEdgeList.
 * That call rebuilds nodes from the checked parts, trims and extends the end parts, splits the
 * nodes into connected groups, and returns one curve list per group, plus center lines split into
 * shown and hidden lists keyed by part number.
 */
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.UI;
using CydaRio.ColumnModule.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary> 
    /// calculate the path of the beam, node and  to find the closed loop 
    /// X reference is left to right;Y reference is bottom to top  ;Z reference is up to lower       
    /// </summary>
    public class ColumnLoopSearcher : StructureLoopSearcher
    {
        /// <summary>
        /// Box-clipped node graph built by the constructor. The public query and setter methods
        /// read and change the poles held here, while GetEdgeLoopsByEdgeList works on a node set
        /// rebuilt from new part objects.
        /// </summary>
        private List<Structure2DNode> m_Nodes = new List<Structure2DNode>();
        XYZ m_SelecetBoxMin;
        XYZ m_SelecetBoxMax;

        /// <summary>
        /// ColumnLoopSearcher Constructor
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="partList"></param>
        /// <param name="isSearchEdgeLoops"></param>
        /// <param name="selecetBoxMin"></param>
        /// <param name="selecetBoxMax"></param>
        public ColumnLoopSearcher(ExternalCommandData commandData, List<ColumnProfilePart> partList, bool isSearchEdgeLoops, XYZ selecetBoxMin, XYZ selecetBoxMax)
            : base(commandData, isSearchEdgeLoops)
        {
            m_Revit = commandData;
            m_IsSearchEdgeLoops = isSearchEdgeLoops;
            m_SelecetBoxMin = selecetBoxMin;
            m_SelecetBoxMax = selecetBoxMax;
            List<Structure2DPole> otherPolesList = new List<Structure2DPole>();
            foreach (ColumnProfilePart part in partList)
            {
                otherPolesList.Add(part);
            }
            // Order matters: the nodes must exist before they can be tagged and clipped against
            // the box.
            InitData(otherPolesList, ref m_Nodes);
            FilterNodesBySelectBox(ref m_Nodes);
        }

        /// <summary>
        /// get all independent closed edge loops
        /// </summary>
        /// <param name="profileEdgeLoop"></param>
        /// <param name="showCenterCurve"></param>
        /// <param name="hideCenterCurve"></param>
        public void GetEdgeLoopsByEdgeList(ref List<List<Autodesk.Revit.DB.Curve>> profileEdgeLoop, ref List<KeyValuePair<string, Autodesk.Revit.DB.Curve>> showCenterCurve, ref List<KeyValuePair<string, Autodesk.Revit.DB.Curve>> hideCenterCurve)
        {
            // ResetLength moves the positions of end nodes, so TrimAllNode runs again to trim
            // against the updated geometry.
            List<Structure2DNode> theNodes = FindCheckedNodes();
            TrimAllNode(ref theNodes);
            ResetLength(ref theNodes);
            TrimAllNode(ref theNodes);
            // found end pole to create center line and side lines
            GetEndCenterCurves(theNodes, ref showCenterCurve, ref hideCenterCurve);
            GetProfileCurves(theNodes, ref profileEdgeLoop);
        }

        /// <summary>
        /// found  the checked poles including extend length that between two nodes
        /// </summary>
        /// <returns></returns>
        private List<Structure2DNode> FindCheckedNodes()
        {
            // A part reachable from both of its nodes is collected once, because SameAs is used to
            // skip duplicates. The list holds new ColumnProfilePart objects built from the
            // originals, so later edits such as ResetEndWithCurve act on these and not on the
            // parts in m_Nodes.
            List<Structure2DPole> checkedPoleList = new List<Structure2DPole>();
            foreach (Structure2DNode node in m_Nodes)
            {
                foreach (Structure2DPole pole in node.PoleList)
                {
                    ColumnProfilePart part = pole as ColumnProfilePart;
                    ColumnProfilePart partClone = new ColumnProfilePart(part);
                    int index = checkedPoleList.FindIndex(s => s.SameAs(part));
                    if (index > -1)
                    {
                        continue;
                    }
                    checkedPoleList.Add(partClone);
                }
            }
            // sort node 
            List<Structure2DNode> nodes = new List<Structure2DNode>();
            // Nodes are rebuilt from the collected parts. Their tags are then copied from the
            // original nodes at the same position; a position with no original node is treated as
            // outside the box.
            InitData(checkedPoleList, ref nodes);
            for (int i = 0; i < nodes.Count; i++)
            {
                Structure2DNode node = nodes[i];
                XYZ nodePos = node.Position;

                // find isolated pole and  delete it
                Structure2DNode findNode = FindNodeByPos(m_Nodes, nodePos);
                if (findNode == null)
                {
                    node.Tag = "false";
                }
                else
                {
                    node.Tag = findNode.Tag;
                }

                for (int j = 0; j < node.PoleList.Count; j++)
                {
                    Structure2DPole pole = node.PoleList[j];
                    ColumnProfilePart findPole1 = pole as ColumnProfilePart;
                    // first check not check pole
                    if (findPole1.Checked == false)
                    {
                        // get another node and sort edge list of the another node
                        Structure2DNode poleOtherNode = FindNodeByPos(nodes, pole.CurOutNodePosition(nodePos));
                        if (poleOtherNode != null)
                        {
                           List<int> indexList = poleOtherNode.FindLinkPoleWithOtherNode(nodePos);
                           poleOtherNode.RemoveSortEdges(indexList);
                           node.RemoveEdge(j);
                           j--;
                        }
                    }
                }
            }

            // Removing unchecked poles can leave nodes with no poles, and such nodes are dropped
            // here. Stepping back with i-- keeps the loop from skipping the element that shifts
            // into the freed slot.
            for (int i = 0; i < nodes.Count; i++)
            {
                Structure2DNode node = nodes[i];
                if (node.PoleList.Count == 0)
                {
                    nodes.RemoveAt(i);
                    i--;
                }
            }
            return nodes;
        }

        /// <summary>
        /// filter nodes by box 
        /// </summary>
        /// <param name="nodes"></param>
        private void FilterNodesBySelectBox(ref List<Structure2DNode> nodes)
        {
            // firct  fill the tag string of every node indicate the position is in box or not   
            foreach (Structure2DNode node in nodes)
            {
                // The tag holds bool.ToString(), "True" or "False", which NodeInBox turns back
                // into a bool with Convert.ToBoolean.
                node.Tag = PointInBox(node.Position).ToString();
            }
            // Per pole: a missing far node or both ends outside removes the pole, and both ends
            // inside keeps it. When only this node is inside, the outside node loses its link
            // back, the part's end is reset from this position, and a new node holding only this
            // part is appended at the part's recomputed far end. When only the far node is inside,
            // nothing happens here; the pole is handled when the loop reaches the inside node.
            // Appended nodes are visited later in the same loop because the bound is re-read each
            // pass.
            for (int i = 0; i < nodes.Count; i++)
            {
                Structure2DNode node = nodes[i];
                
                XYZ thePos = node.Position;
                bool nodeInBox = NodeInBox(node);
                for (int j = 0; j < node.PoleList.Count; j++)
                {
                    Structure2DPole pole = node.PoleList[j];
                    Structure2DNode poleOtherNode = FindNodeByPos(nodes, pole.CurOutNodePosition(thePos));
                    if (poleOtherNode == null)
                    {
                        // delete the pole
                        node.RemoveEdge(j);
                        j--;
                        continue;
                    }
                    // the two nodes are not in box
                    if (!NodeInBox(poleOtherNode) && !nodeInBox)
                    {
                        // delete the pole
                        node.RemoveEdge(j);
                        j--;
                        continue;
                    }
                    if (NodeInBox(poleOtherNode) && nodeInBox)
                    {
                        // this tow node are good;
                        continue;
                    }

                    // find invalid node and process it 
                    if (nodeInBox)
                    {
                        // the current node is good
                        ColumnProfilePart part = pole as ColumnProfilePart;
                        List<int> indexList = poleOtherNode.FindLinkPoleWithOtherNode(thePos);
                        poleOtherNode.RemoveSortEdges(indexList);
                        part.ResetEndWithCurve(thePos);
                        List<Structure2DPole> poleList = new List<Structure2DPole>();
                        poleList.Add(part);
                        Structure2DNode node2 = new Structure2DNode(part.CurOutNodePosition(thePos), poleList);
                        nodes.Add(node2);
                    }
                }
            }
            // Nodes stripped of every pole, such as fully outside ones, are removed.
            for (int i = 0; i < nodes.Count; i++)
            {
                Structure2DNode node = nodes[i];
                if (node.PoleList.Count == 0)
                {
                    nodes.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// get current poles both valid and invalid
        /// especially get both poles of single pole  
        /// </summary>
        /// <returns></returns>
        public List<ColumnProfilePart> GetCurrentAllPartList()
        {
            return GetCurrentAllPartList(m_Nodes);
        }

        /// <summary>
        /// get current poles both valid and invalid
        /// especially get both poles of single pole
        /// </summary>
        /// <param name="nodeList"></param>
        /// <returns></returns>
        private List<ColumnProfilePart> GetCurrentAllPartList(List<Structure2DNode> nodeList)
        {
            // Covers checked and unchecked parts alike. A part listed at both of its nodes is
            // returned once, using the first instance found.
            List<ColumnProfilePart> partList = new List<ColumnProfilePart>();
            foreach (Structure2DNode node in nodeList)
            {
                foreach (Structure2DPole pole in node.PoleList)
                {
                    ColumnProfilePart part = pole as ColumnProfilePart;
                    int index = partList.FindIndex(s => s.SameAs(part));
                    if (index > -1)
                    {
                        continue;
                    }
                    partList.Add(part);
                }
            }
            return partList;
        }

        /// <summary>
        /// get current end pole some poles sort by node may have not  the same number such as the first pole num is 5  second end num is 4th
        /// </summary>
        /// <returns></returns>
        public List<ColumnProfilePart> GetCurrentEndPartList()
        {
            return GetCurrentEndPartList(m_Nodes);
        }

        /// <summary>
        /// get current end pole some poles sort by node may have not  the same number such as the first pole num is 5  second end num is 4th
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private List<ColumnProfilePart> GetCurrentEndPartList(List<Structure2DNode> nodes)
        {
            // A lone part (two nodes, one pole each) is returned only when exactly one of its ends
            // is inside the box. With both ends inside or both outside, the list comes back empty.
            List<ColumnProfilePart> partList = new List<ColumnProfilePart>();
            if (nodes.Count == 2 && nodes[0].PoleList.Count == 1 && nodes[1].PoleList.Count == 1)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    Structure2DNode node = nodes[i];
                    XYZ pos = node.Position;
                    if (NodeInBox(nodes[0]) && NodeInBox(nodes[1]))
                    {
                        continue;
                    }

                    if (NodeInBox(node))
                    {
                        Structure2DPole pole = node.PoleList[0];
                        ColumnProfilePart part = pole as ColumnProfilePart;
                        int index = partList.FindIndex(s => s.SameAs(part));
                        if (index > -1)
                        {
                            continue;
                        }
                        partList.Add(part);
                    }
                }
                return partList;
            }
            // General case: a part counts as an end part when at least one of its nodes holds a
            // single pole and its two ends are not both in the box. Parts whose far node cannot be
            // found are skipped.
            foreach (Structure2DNode node in nodes)
            {
                XYZ pos = node.Position;
                foreach (Structure2DPole pole in node.PoleList)
                {
                    ColumnProfilePart part = pole as ColumnProfilePart;
                    Structure2DNode otherNode = FindNodeByPos(nodes, pole.CurOutNodePosition(pos));
                    if (otherNode == null)
                    {
                        continue;
                    }
                    if (node.PoleList.Count > 1 && otherNode.PoleList.Count > 1)
                    {
                        continue;
                    }
                    int index = partList.FindIndex(s => s.SameAs(part));
                    if (index > -1)
                    {
                        continue;
                    }
                    // both point can not be in box
                    if (NodeInBox(node) && NodeInBox(otherNode))
                    {
                        continue;
                    }
                    partList.Add(part);
                }
            }
            return partList;
        }

        /// <summary>
        /// found length  between start and end 
        /// </summary>
        /// <param name="componentId"></param>
        /// <returns></returns>
        public double GetLength(ElementId componentId)
        {
            // Returns ExtendLength of the first pole whose component id matches by integer value,
            // or 0.0 when no pole matches.
            foreach (Structure2DNode node in m_Nodes)
            {
                XYZ thePos = node.Position;

                foreach (Structure2DPole pole in node.PoleList)
                {
                    if (pole.ComponentId.IntegerValue == componentId.IntegerValue)
                    {
                        ColumnProfilePart profileData = pole as ColumnProfilePart;
                        return profileData.ExtendLength;
                    }
                }
            }
            return 0.0;
        }

        /// <summary>
        /// found length  between start and end 
        /// </summary>
        /// <param name="componentId"></param>
        public void ResetLength(ElementId componentId, double newLength)
        {
            // Every pole entry with a matching id is updated, so a part listed at both nodes is
            // changed through each entry.
            foreach (Structure2DNode node in m_Nodes)
            {
                XYZ thePos = node.Position;

                foreach (Structure2DPole pole in node.PoleList)
                {
                    if (pole.ComponentId.IntegerValue == componentId.IntegerValue)
                    {
                        ColumnProfilePart profileData = pole as ColumnProfilePart;
                        profileData.ExtendLength = newLength;
                    }
                }
            }
        }

        /// <summary>
        ///  reset checked flag of pole
        /// </summary>
        /// <param name="componentId"></param>
        /// <param name="isChecked"></param>
        public void SetChecked(ElementId componentId, bool isChecked)
        {
            // Sets Checked on every matching pole entry; FindCheckedNodes later drops the
            // unchecked ones from the profile.
            foreach (Structure2DNode node in m_Nodes)
            {
                XYZ thePos = node.Position;

                foreach (Structure2DPole pole in node.PoleList)
                {
                    if (pole.ComponentId.IntegerValue == componentId.IntegerValue)
                    {
                        ColumnProfilePart profileData = pole as ColumnProfilePart;
                        profileData.Checked = isChecked;
                    }
                }
            }
        }

        /// <summary>
        /// reset length end trim the start and ebd end side line
        /// </summary>
        /// <param name="theNodes"></param>
        private void ResetLength(ref List<Structure2DNode> theNodes)
        {
            // Lone-part case: for the end that is inside the box (unless both are), the part's end
            // is reset from that position and the other node is moved to the part's recomputed far
            // end. The method returns right after, so the general pass below does not run.
            if (theNodes.Count == 2 && theNodes[0].PoleList.Count == 1 && theNodes[1].PoleList.Count == 1)
            {
                for (int i = 0; i < theNodes.Count; i++)
                {
                    Structure2DNode node = theNodes[i];

                    Structure2DNode otherNode = null;
                    if (i == 0)
                    {
                        otherNode = theNodes[1];
                    }
                    else
                    {
                        otherNode = theNodes[0];
                    }
                    Structure2DPole pole = node.PoleList[0];
                    ColumnProfilePart findPole1 = pole as ColumnProfilePart;
                    XYZ pos = node.Position;

                    if (NodeInBox(otherNode) && NodeInBox(node))
                    {
                        continue;
                    }
                    if (NodeInBox(node))
                    {
                        findPole1.ResetEndWithCurve(pos);
                        otherNode.Position = findPole1.CurOutNodePosition(pos);
                    }
                }
                return;
            }
            // General case: only junction nodes (two or more poles) are visited. Given that skip,
            // the inner condition applies when the far node is a dangling end. Unless both ends
            // are in the box, the part is reset from the junction and the dangling node is moved
            // to its new end.
            foreach (Structure2DNode node in theNodes)
            {
                XYZ pos = node.Position;
                if (node.PoleList.Count < 2)
                {
                    continue;
                }
                foreach (Structure2DPole pole in node.PoleList)
                {
                    Structure2DNode otherNode = FindNodeByPos(theNodes, pole.CurOutNodePosition(pos));
                    if (otherNode == null)
                    {
                        continue;
                    }
                    // two not all end to end pole need reset invalid pole content 
                    if (node.PoleList.Count <= 1 || otherNode.PoleList.Count <= 1)
                    {
                        if (NodeInBox(node) && NodeInBox(otherNode))
                        {
                            continue;
                        }
                        ColumnProfilePart findPole1 = pole as ColumnProfilePart;
                        findPole1.ResetEndWithCurve(pos);

                        otherNode.Position = findPole1.CurOutNodePosition(pos);
                    }
                }
            }
        }

        /// <summary>
        /// point is in the select box
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool NodeInBox(Structure2DNode node)
        {
            // Any tag that is not "True" or "False" makes Convert.ToBoolean throw, and the node is
            // then treated as outside.
            bool result = false;
            try
            {
                result = Convert.ToBoolean(node.Tag);
            }
            catch (Exception)
            {
                return result;
            }
            return result;
        }
        /// <summary>
        /// The X and Y two-dimensional coordinates of the point are located within the selected box
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool PointInBox(XYZ pt)
        {
            // Only X and Y are tested, and the bounds are inclusive within Geometry's tolerance.
            // Example: with box min (0,0) and max (10,5), the point (10,3) is inside, because
            // LessThan(10,10) is false.
            if (Geometry.LessThan(pt.X, m_SelecetBoxMin.X))
            {
                return false;
            }

            if (Geometry.LessThan(m_SelecetBoxMax.X, pt.X))
            {
                return false;
            }

            if (Geometry.LessThan(pt.Y, m_SelecetBoxMin.Y))
            {
                return false;
            }

            if (Geometry.LessThan(m_SelecetBoxMax.Y, pt.Y))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// get 2nd center line   the end center need to dealt with it
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="showCenterCurves"></param>
        /// <param name="hideCenterCurve"></param>
        private void GetEndCenterCurves(List<Structure2DNode> nodes, ref List<KeyValuePair<string, Autodesk.Revit.DB.Curve>> showCenterCurves, ref List<KeyValuePair<string, Autodesk.Revit.DB.Curve>> hideCenterCurve)
        {
            // Parts are matched to end parts by Number rather than SameAs. Every non-end part goes
            // to the hidden list. An end part is shown only when both of its side lines report
            // Side2_Outside; otherwise it is hidden.
            List<ColumnProfilePart> partList = GetCurrentAllPartList(nodes);
            List<ColumnProfilePart> endPartList = GetCurrentEndPartList(nodes);
            List<ColumnProfilePart> inValidPartList = new List<ColumnProfilePart>();
            foreach (ColumnProfilePart pole in partList)
            {
                if (endPartList.FindIndex(s => s.Number == pole.Number) < 0)
                {
                    inValidPartList.Add(pole);
                }
            }
            foreach (ColumnProfilePart pole in endPartList)
            {
                bool show = true;
                if (pole.IsValidSideLineOfPositive() != BoxSide2Enum.Side2_Outside || pole.IsValidSideLineOfNegative() != BoxSide2Enum.Side2_Outside)
                {
                    show = false;
                }

                // sometime should hide center line  and  because the same number but in two arrays so need to record every one 
                KeyValuePair<string, Curve> curveKp = GetNumber2ndCenterCurve(pole);
                if (show)
                {
                    showCenterCurves.Add(curveKp);
                }
                else
                {
                    hideCenterCurve.Add(curveKp);
                }
            }
            foreach (ColumnProfilePart pole in inValidPartList)
            {
                KeyValuePair<string, Curve> curveKp = GetNumber2ndCenterCurve(pole);
                hideCenterCurve.Add(curveKp);
            }
        }
        
        /// <summary>
        /// When either side line's length differs from the axis length, the center line is rebuilt
        /// from the shorter side line: its two ends are projected onto the axis. Example: axis
        /// 3000, positive side 2800, negative side 3000 gives the feet of the positive side line's
        /// ends. An arc's bulge is recomputed from the new ends and the part's center, keeping the
        /// sign of the original bulge, and a straight part gets bulge 0. The key is the part number
        /// as a string.
        /// </summary>
        private KeyValuePair<string, Curve> GetNumber2ndCenterCurve(ColumnProfilePart pole)
        {
            double bugle = pole.Bulge;
            XYZ start = pole.StartPoint;
            XYZ end = pole.EndPoint;
            double length = pole.Length();
            double positiveLength = pole.PositiveSideLineLength();
            double negativeLength = pole.NegativeSideLineLength();
            if (Geometry.IsEqual(length, positiveLength) == false || Geometry.IsEqual(length, negativeLength) == false)
            {
                if (Geometry.LessThan(positiveLength, negativeLength))
                {
                    start = pole.CalculateFootPointOnAxis(pole.PositiveStartPoint);
                    end = pole.CalculateFootPointOnAxis(pole.PositiveEndPoint);
                }
                else
                {
                    start = pole.CalculateFootPointOnAxis(pole.NegativeStartPoint);
                    end = pole.CalculateFootPointOnAxis(pole.NegativeEndPoint);
                }
                if (pole.IsArcPole)
                {
                    bugle = Geometry.GetBulge(start, end, pole.Center, Geometry.Greaterthan_Or_Equal(pole.Bulge, 0));
                }
                else
                {
                    bugle = 0;
                }
            }

            return new KeyValuePair<string, Curve>(pole.Number.ToString(), GetCurve(start, end, bugle));
        }
        
        /// <summary>
        /// found closed lines arrau and sort it 
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="profileEdgeLoop"></param>
        private void GetProfileCurves(List<Structure2DNode> nodes, ref List<List<Curve>> profileEdgeLoop)
        {
            // A copy is used so removing grouped nodes does not change the caller's list. Each
            // pass takes the first remaining node, collects every node connected to it, and
            // removes those nodes by position. The result is one group per connected piece.
            List<Structure2DNode> nodeCopyList = new List<Structure2DNode>();
            nodeCopyList.AddRange(nodes);
            List<List<Structure2DNode>> nodeLoopList = new List<List<Structure2DNode>>();
            while (nodeCopyList.Count > 0)
            {
                Structure2DNode theNode = nodeCopyList[0];
                List<Structure2DNode> linkedNodes = new List<Structure2DNode>();
                linkedNodes.Add(theNode);
                // find all linked nodes of node
                FindLinkedNodes(nodeCopyList, theNode, ref linkedNodes);
                nodeLoopList.Add(linkedNodes);

                // formove theNode from nodeSet
                foreach (Structure2DNode node in linkedNodes)
                {
                    int index = nodeCopyList.FindIndex(s => s.Position.Equals(node.Position));
                    if (index != -1)
                    {
                        nodeCopyList.RemoveAt(index);
                    }
                }
            }

            // found profile curves
            foreach (List<Structure2DNode> loopNodes in nodeLoopList)
            {
                // Each group yields one curve list: the side lines that report Side2_Outside
                // (drawn with the part's bulge), a straight cap at each single-pole node, and
                // straight segments for any variable cross-section edges. Curves are added in part
                // order; this method does not chain them.
                List<Curve> theCurves = new List<Curve>();
                List<ColumnProfilePart> partList = GetCurrentAllPartList(loopNodes);
                foreach (ColumnProfilePart part in partList)
                {
                    XYZ start = part.StartPoint;
                    XYZ end = part.EndPoint;
                    // aslo get the side line
                    if (part.IsValidSideLineOfPositive() == BoxSide2Enum.Side2_Outside)
                    {
                        theCurves.Add(GetCurve(part.PositiveStartPoint, part.PositiveEndPoint, part.Bulge));
                    }
                    if (part.IsValidSideLineOfNegative() == BoxSide2Enum.Side2_Outside)
                    {
                        theCurves.Add(GetCurve(part.NegativeStartPoint, part.NegativeEndPoint, part.Bulge));
                    }
                    // should link some arc to solve the null value  only the end to end pole dont need to link
                    Structure2DNode startNode = FindNodeByPos(loopNodes, start);
                    if (startNode != null && startNode.PoleList.Count == 1)
                    {
                        // At a dangling node, the part's positive and negative side-line points
                        // for that end are joined by a straight cap that closes the profile.
                        XYZ inPositive = part.CurPositiveStartPoint(startNode.Position);
                        XYZ inNegative = part.CurNegativeStartPoint(startNode.Position);
                        theCurves.Add(GetCurve(inPositive, inNegative, 0));
                    }
                    Structure2DNode endNode = FindNodeByPos(loopNodes, end);
                    if (endNode != null && endNode.PoleList.Count == 1)
                    {
                        XYZ inPositive = part.CurPositiveStartPoint(endNode.Position);
                        XYZ inNegative = part.CurNegativeStartPoint(endNode.Position);
                        theCurves.Add(GetCurve(inPositive, inNegative, 0));
                    }

                    // add variable section 
                    if (part.VariableCross_SectionInPositiveStart != null)
                    {
                        theCurves.Add(GetCurve(part.VariableCross_SectionInPositiveStart.StartPoint, part.VariableCross_SectionInPositiveStart.EndPoint, 0));
                    }
                    if (part.VariableCross_SectionInPositiveEnd != null)
                    {
                        theCurves.Add(GetCurve(part.VariableCross_SectionInPositiveEnd.StartPoint, part.VariableCross_SectionInPositiveEnd.EndPoint, 0));
                    }
                    if (part.VariableCross_SectionInNegativeStart != null)
                    {
                        theCurves.Add(GetCurve(part.VariableCross_SectionInNegativeStart.StartPoint, part.VariableCross_SectionInNegativeStart.EndPoint, 0));
                    }
                    if (part.VariableCross_SectionInNegativeEnd != null)
                    {
                        theCurves.Add(GetCurve(part.VariableCross_SectionInNegativeEnd.StartPoint, part.VariableCross_SectionInNegativeEnd.EndPoint, 0));
                    }
                }
                profileEdgeLoop.Add(theCurves);
            }
        }
        
        /// <summary>
        /// found the linked node  recursive condition is the found node not in list 
        /// </summary>
        /// <param name="allSet"></param>
        /// <param name="currentNode"></param>
        /// <param name="selectSet"></param>
        private void FindLinkedNodes(List<Structure2DNode> allSet, Structure2DNode currentNode, ref List<Structure2DNode> selectSet)
        {
            // Depth-first search through the far node of each pole. A node is recursed into only
            // if its position is not already in selectSet, so cycles end, and recursion depth
            // grows with the length of the chain.
            XYZ currentPos = currentNode.Position;
            foreach (Structure2DPole pole in currentNode.PoleList)
            {
                Structure2DNode findNode = FindNodeByPos(allSet, pole.CurOutNodePosition(currentPos));
                if (findNode == null)
                {
                    continue;
                }
                int index = selectSet.FindIndex(s => s.Position.Equals(findNode.Position));
                if (index == -1)
                {
                    selectSet.Add(findNode);
                    FindLinkedNodes(allSet, findNode, ref selectSet);
                }
            }
        }

        /// <summary>
        /// create end cap line
        /// </summary>
        /// <param name="ptStart"></param>
        /// <param name="ptEnd"></param>
        /// <param name="bugle"></param>
        /// <returns></returns>
        private Curve GetCurve(XYZ ptStart, XYZ ptEnd, double bugle)
        {
            // A bulge equal to 0 within tolerance gives a straight line. Otherwise the center is
            // derived from the bulge, a third point is taken on the arc using the Z axis as the
            // normal, and the arc is built through the start, that point and the end.
            Curve retCurve = null;
            if (Geometry.IsEqual(bugle, 0))
            {
                retCurve = Line.get_Bound(ptStart, ptEnd);
            }
            else
            {
                XYZ center = null;
                Geometry.GetCenterWithBulge(ptStart, ptEnd, bugle, ref center);
                XYZ thirdPt = Geometry.CalculatMidPoint(ptStart, ptEnd, center, XYZ.BasisZ);
                retCurve = m_Revit.Application.Application.Create.NewArc(ptStart, ptEnd, thirdPt);
            }
            return retCurve;
        }
    }
}
