using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 二维节点: a position and the poles that meet there, in the order of their directions
    /// (anticlockwise), with a free tag.
    /// </summary>
    public class Structure2DNode
    {
        private XYZ m_Position;
        private List<Structure2DPole> m_PoleList;

        public Structure2DNode(XYZ position, List<Structure2DPole> poleList)
        {
            m_Position = position;
            m_PoleList = poleList;
        }

        public XYZ Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public List<Structure2DPole> PoleList
        {
            get { return m_PoleList; }
        }

        public string Tag { get; set; }

        /// <summary>
        /// The indexes of the poles that run from this node to the other node.
        /// </summary>
        public List<int> FindLinkPoleWithOtherNode(XYZ otherNodePosition)
        {
            List<int> indexList = new List<int>();
            for (int i = 0; i < m_PoleList.Count; i++)
            {
                if (m_PoleList[i].CurOutNodePosition(m_Position).IsAlmostEqualTo(otherNodePosition))
                    indexList.Add(i);
            }
            return indexList;
        }

        /// <summary>
        /// Removes the poles at the indexes (as FindLinkPoleWithOtherNode gives them, ascending).
        /// </summary>
        public void RemoveSortEdges(List<int> indexList)
        {
            for (int i = indexList.Count - 1; i >= 0; i--)
                m_PoleList.RemoveAt(indexList[i]);
        }

        public void RemoveEdge(int index)
        {
            m_PoleList.RemoveAt(index);
        }
    }
}
