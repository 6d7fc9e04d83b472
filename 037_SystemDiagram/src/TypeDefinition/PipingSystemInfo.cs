/*
 * Models one piping system section as a name plus a list of nodes, where each node carries the
 * pipes attached to it. The list-taking constructor sorts the nodes by Z, then Y, then X through
 * NodePositionComparer. Transform and TransformShaftSide move each node first and then each
 * distinct pipe's split points. PipeInfoList gathers those pipes, dropping duplicates shared
 * between nodes. Nodes can be found by position within a tolerance or removed by equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

using SystemDiagram.Utils;
using SystemDiagram.SystemDiagramLegend;
using Assist;

namespace SystemDiagram.TypeDefinition
{
    /// <summary>
    /// 管道系统的某一段的信息
    /// </summary>
    public class PipingSystemInfo
    {
        /// <summary>
        /// 管道系统名称
        /// </summary>
        public string SysName { get { return m_SysName; } }

        /// <summary>
        /// 管道节点列表
        /// </summary>
        public List<Node> NodeList { get { return m_NodeList; } }

        /// <summary>
        /// 返回元素是否为空
        /// </summary>
        public bool IsNull
        {
            get
            {
                // Only an empty list counts as null; a system with a single node does not.
                if (m_NodeList.Count < 1) //不能为.Root（因为不同子系统具有不同的Node.Root
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Both fields start non-null, but the list-taking constructor replaces m_NodeList with the
        /// caller's list, which must not be null because Sort and IsNull read it.
        /// </summary>
        private string m_SysName = "";                     //管道系统名称
        private List<Node> m_NodeList = new List<Node>(); //管道节点列表


        /// <summary>
        /// 复制构造
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        public PipingSystemInfo(PipingSystemInfo pipingSysInfo)
        {
            m_SysName = pipingSysInfo.m_SysName;
            // Assigns the reference, so both instances share one list and a RomoveNode on either
            // is seen by the other; no re-sort happens.
            m_NodeList = pipingSysInfo.m_NodeList;
        }


        public PipingSystemInfo(string sysName, List<Node> nodeList)
        {
            // The caller's list is kept, not copied, and Sort reorders it in place, so the caller
            // sees its own list reordered.
            m_SysName = sysName;
            m_NodeList = nodeList;

            Sort();
        }

        /// <summary>
        /// 变化
        /// </summary>
        /// <param name="transform"></param>
        public void Transform(Transform transform)
        {
            // Nodes are moved before the pipe split points.
            foreach (Node node in m_NodeList)
            {
                node.Transform(transform);
            }

            //变换分割点
            List<PipeInfo> pipeInfoList = PipeInfoList();
            foreach (PipeInfo pipeInfo in pipeInfoList)
            {
                pipeInfo.TransformSplitPoints(transform);
            }
        }

        public void TransformShaftSide(double angle)
        {
            foreach (Node node in m_NodeList)
            {
                node.TransformShaftSide(angle);
            }

            //变换分割点
            List<PipeInfo> pipeInfoList = PipeInfoList();
            // Uses the same deduplicated pipe list as Transform, so each shared pipe is rotated to
            // the shaft side only once.
            foreach (PipeInfo pipeInfo in pipeInfoList)
            {
                pipeInfo.TransformSplitPointsToShaftSide(angle);
            }
        }

        //返回所有管道列表
        public List<PipeInfo> PipeInfoList()
        {
            List<PipeInfo> pipeInfoList = new List<PipeInfo>();

            foreach (Node node in m_NodeList)
            {
                List<PipeInfo> currentPipeList = node.PipeList;//当前节点关联管道列表

                for (int i=0; i<currentPipeList.Count; ++i)
                {
                    PipeInfo pipe = currentPipeList[i];

                    // Keeps the first instance seen, in node order; for example, nodes A {p1,p2}
                    // and B {p2,p3} give p1,p2,p3.
                    int idx = pipeInfoList.FindIndex(s => s.IsEqual(pipe));
                    if (idx == -1)
                    {
                        pipeInfoList.Add(currentPipeList[i]);
                    }
                }
            }

            return pipeInfoList;
        }

        //移除节点
        public void RomoveNode(Node node)
        {
            // Removes only the first node matching IsEqual and does nothing if none matches.
            int idx = m_NodeList.FindIndex(s => s.IsEqual(node));
            if (idx!=-1)
            {
                m_NodeList.RemoveAt(idx);
            }
        }

        /// <summary>
        /// 升序排列
        /// </summary>
        private void Sort()
        {
            // List.Sort is not stable, so nodes the comparer cannot order keep no guaranteed
            // relative order.
            m_NodeList.Sort(new NodePositionComparer());          
        }

        /// <summary>
        /// 根据位置查找节点
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool FindNodeByPosition(XYZ pos, ref Node node)
        {
            // Matches within 0.0001 on each axis and returns the first hit in sorted order; node
            // is left untouched when false is returned.
            int idx = m_NodeList.FindIndex(s => s.Position.IsAlmostEqualTo(pos,0.0001));
            if (idx>-1)
            {
                node = m_NodeList[idx];
                return true;
            }

            return false;
        }


        /// <summary>
        /// 根据位置查找节点
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Node FindNodeByPosition(XYZ pos, List<Node> nodeList,List<PipeInfo> nodePoleList)
        {
            // When a node is found, every pipe in nodePoleList is appended to it. Otherwise a new
            // NT_NULL node at pos is returned, carrying the list, and nodeList is not changed.
            int idx = nodeList.FindIndex(s => s.Position.IsAlmostEqualTo(pos, 0.0001));
            if (idx > -1)
            {
                Node node = nodeList[idx];
                foreach(PipeInfo pole in nodePoleList)
                {
                    node.AddPipe(pole);
                }
                return node;
            }

            return new Node(Node.NodeType.NT_NULL, null,pos, nodePoleList);
        }
    }//end PipingSystemInfo


    /// <summary>
    /// 节点位置比较器
    /// </summary>
    public class NodePositionComparer : IComparer<Node>
    {
        public NodePositionComparer()
        {
        }

        /// <summary>
        /// IComparer
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(Node node1, Node node2)
        {
            // Each axis is compared with Geometry's tolerance, and a tie moves on to the next
            // axis; for example, (5,2,1) against (0,9,1) has equal Z and 2 < 9 on Y, so it returns
            // -1.
            XYZ pos1 = node1.Position;
            XYZ pos2 = node2.Position;

            //先按Z排，然后按Y排，最后按X排
            if (Geometry.IsEqual(pos1.Z, pos2.Z))
            {
                if (Geometry.IsEqual(pos1.Y, pos2.Y))
                {
                    if (Geometry.LessThan(pos1.X, pos2.X))
                    {
                        return -1;
                    }
                }
                else
                {
                    if (Geometry.LessThan(pos1.Y, pos2.Y))
                    {
                        return -1;
                    }
                }
            }
            else
            {
                if (Geometry.LessThan(pos1.Z, pos2.Z))
                {
                    return -1;
                }
            }

            // Every pair where node1 is not found smaller returns 1, for example node1 with the
            // higher Z.
            return 1;
        }
    }//end NodePositionComparer
}//end
