/*
 * A node is a diagram vertex: either a component or a free pipe end, together with the PipeInfo
 * segments that meet there. When a pipe is attached, the node records whether the pipe's start or
 * its end is the one nearer the node. Transform and TransformShaftSide then move only that
 * recorded end and the node position. Applying a transform to every node moves both ends of a pipe
 * when each end belongs to a node, and later moves don't confuse the nearest-end test. Two nodes
 * count as the same when they are the same object or share a component id.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace SystemDiagram.TypeDefinition
{
    /// <summary>
    /// 系统图的节点：一个构件（管件、阀门、喷头、卫生器具、设备）或管段的自由端，
    /// 及与它相连的管段。
    /// </summary>
    public class Node
    {
        public enum NodeType
        {
            /// <summary>
            /// Also returned by GetNodeType for a category that is null or not in this list.
            /// </summary>
            NT_NULL,                    //管段端点（未连接所选构件）
            NT_PIPEFITTING,             //管件
            NT_PIPE_TRANSITION_PIECE,   //过渡件
            NT_PIPEACCESSORY,           //管路附件（阀门等）
            NT_SPRINKLERS,              //喷头
            NT_PLUMBING_FIXTURES,       //卫生器具
            NT_MECHANICAL_EQUIPMENT     //机械设备
        }

        private NodeType m_NodeType;
        private ElementId m_ComponentId;
        private XYZ m_Position;
        private List<PipeInfo> m_PipeList;
        /// <summary>
        /// PipeInfo doesn't override Equals or GetHashCode, so entries are keyed by object
        /// identity, not by pipe id.
        /// </summary>
        private Dictionary<PipeInfo, bool> m_StartAtNode = new Dictionary<PipeInfo, bool>();  //管段的起点是否在本节点一端

        public Node(NodeType nodeType, ElementId componentId, XYZ position, List<PipeInfo> pipeList)
        {
            m_NodeType = nodeType;
            m_ComponentId = componentId;
            m_Position = position;
            m_PipeList = pipeList;
            // Each pipe's flag is true when its start is no farther from the node than its end. A
            // tie counts as the start.
            foreach (PipeInfo pipe in pipeList)
            {
                m_StartAtNode[pipe] = pipe.CurStartPoint(position) == pipe.StartPoint;
            }
        }

        public NodeType TheNodeType
        {
            get { return m_NodeType; }
        }

        /// <summary>
        /// 构件的 Id；管段自由端为 null
        /// </summary>
        public ElementId ComponentId
        {
            get { return m_ComponentId; }
        }

        public XYZ Position
        {
            get { return m_Position; }
        }

        public List<PipeInfo> PipeList
        {
            get { return m_PipeList; }
        }

        /// <summary>
        /// 按构件类别定节点类型；管件中的过渡件单列
        /// </summary>
        public static NodeType GetNodeType(FamilyInstance familyInstance)
        {
            if (familyInstance.Category == null)
            {
                return NodeType.NT_NULL;
            }
            // Maps the category's integer id onto BuiltInCategory. Any category not listed falls
            // to NT_NULL, the same value used for a free pipe end.
            switch ((BuiltInCategory)familyInstance.Category.Id.IntegerValue)
            {
                case BuiltInCategory.OST_PipeFitting:
                    MechanicalFitting fitting = familyInstance.MEPModel as MechanicalFitting;
                    // Only fittings whose MEP model is a MechanicalFitting with PartType
                    // Transition become transition pieces. Every other pipe fitting is an ordinary
                    // fitting.
                    if (fitting != null && fitting.PartType == PartType.Transition)
                    {
                        return NodeType.NT_PIPE_TRANSITION_PIECE;
                    }
                    return NodeType.NT_PIPEFITTING;
                case BuiltInCategory.OST_PipeAccessory:
                    return NodeType.NT_PIPEACCESSORY;
                case BuiltInCategory.OST_Sprinklers:
                    return NodeType.NT_SPRINKLERS;
                case BuiltInCategory.OST_PlumbingFixtures:
                    return NodeType.NT_PLUMBING_FIXTURES;
                case BuiltInCategory.OST_MechanicalEquipment:
                    return NodeType.NT_MECHANICAL_EQUIPMENT;
                default:
                    return NodeType.NT_NULL;
            }
        }

        /// <summary>
        /// 加入一根管段（同一管段只加一次）
        /// </summary>
        public void AddPipe(PipeInfo pipe)
        {
            // The duplicate test is by object identity. m_PipeList is the same list object the
            // constructor received, so the caller's list grows too.
            if (m_PipeList.FindIndex(s => s.IsEqual(pipe)) == -1)
            {
                m_PipeList.Add(pipe);
                m_StartAtNode[pipe] = pipe.CurStartPoint(m_Position) == pipe.StartPoint;
            }
        }

        /// <summary>
        /// 同一对象，或同一构件
        /// </summary>
        public bool IsEqual(Node node)
        {
            if (ReferenceEquals(this, node))
            {
                return true;
            }
            // Free ends have null ids, so two different free-end nodes never compare equal, even
            // at the same position.
            return m_ComponentId != null && node.m_ComponentId != null && m_ComponentId.IntegerValue == node.m_ComponentId.IntegerValue;
        }

        /// <summary>
        /// 节点是否为该构件
        /// </summary>
        public bool Finded(ElementId id)
        {
            // Free-end nodes never match any id.
            return m_ComponentId != null && m_ComponentId.IntegerValue == id.IntegerValue;
        }

        /// <summary>
        /// 变换节点位置及其管段在本节点一端的端点（哪一端在加入管段时已定，
        /// 不受其他节点先变换了管段另一端的影响）
        /// </summary>
        public void Transform(Transform transform)
        {
            // Example: for a pipe from (0,0,0) to (10,0,0), a node at (10,0,0) holds the flag
            // false and moves only EndPoint. The node at the other end moves StartPoint.
            foreach (PipeInfo pipe in m_PipeList)
            {
                if (m_StartAtNode[pipe])
                    pipe.StartPoint = transform.OfPoint(pipe.StartPoint);
                else
                    pipe.EndPoint = transform.OfPoint(pipe.EndPoint);
            }
            m_Position = transform.OfPoint(m_Position);
        }

        /// <summary>
        /// 转到轴测方向：节点位置及其管段在本节点一端的端点
        /// </summary>
        public void TransformShaftSide(double angle)
        {
            // The angle is in degrees and is passed unchanged to PipeInfo.ToShaftSide. Split
            // points are not moved here.
            foreach (PipeInfo pipe in m_PipeList)
            {
                if (m_StartAtNode[pipe])
                    pipe.StartPoint = PipeInfo.ToShaftSide(pipe.StartPoint, angle);
                else
                    pipe.EndPoint = PipeInfo.ToShaftSide(pipe.EndPoint, angle);
            }
            m_Position = PipeInfo.ToShaftSide(m_Position, angle);
        }
    }
}
