/*
 * Holds one pipe segment of the diagram. Its end points are settable so that nodes can move the
 * end they own. The "current" start and end are chosen relative to a node position by comparing
 * distances, and ties go to the stored start. Split points are stored separately and must be
 * transformed through their own two methods, because node transforms never touch them. ToShaftSide
 * is the oblique projection that both nodes and split points use.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SystemDiagram.TypeDefinition
{
    /// <summary>
    /// 系统图的管段：管道 Id、两端点、管径（mm）、两端标高，以及俯视被遮挡处的分割点。
    /// 从某节点看，靠近节点的一端为"当前起点"，另一端为"当前终点"。
    /// </summary>
    public class PipeInfo
    {
        private ElementId m_PipeId;
        private XYZ m_StartPoint;
        private XYZ m_EndPoint;
        private int m_Diameter;
        private double m_StartElevation;
        private double m_EndElevation;
        /// <summary>
        /// Starts empty. Points are appended in any order, and SplitPipe sorts them by distance
        /// along the pipe.
        /// </summary>
        private List<XYZ> m_SplitPoints = new List<XYZ>();

        public PipeInfo(ElementId pipeId, XYZ startPoint, XYZ endPoint, int diameter, double startElevation, double endElevation)
        {
            m_PipeId = pipeId;
            m_StartPoint = startPoint;
            m_EndPoint = endPoint;
            m_Diameter = diameter;
            m_StartElevation = startElevation;
            m_EndElevation = endElevation;
        }

        public ElementId PipeId
        {
            get { return m_PipeId; }
        }

        public XYZ StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        public XYZ EndPoint
        {
            get { return m_EndPoint; }
            set { m_EndPoint = value; }
        }

        public int Diameter
        {
            get { return m_Diameter; }
            set { m_Diameter = value; }
        }

        public double StartElevation
        {
            get { return m_StartElevation; }
            set { m_StartElevation = value; }
        }

        public double EndElevation
        {
            get { return m_EndElevation; }
            set { m_EndElevation = value; }
        }

        public List<XYZ> SplitPoints
        {
            get { return m_SplitPoints; }
        }

        public bool IsEqual(PipeInfo pipe)
        {
            // Identity only. Two PipeInfo objects for the same pipe id are not equal.
            return ReferenceEquals(this, pipe);
        }

        /// <summary>
        /// Compares actual distances each call. A tie counts as the start being near.
        /// </summary>
        private bool StartIsNear(XYZ nodePosition)
        {
            return m_StartPoint.DistanceTo(nodePosition) <= m_EndPoint.DistanceTo(nodePosition);
        }

        public XYZ CurStartPoint(XYZ nodePosition)
        {
            return StartIsNear(nodePosition) ? m_StartPoint : m_EndPoint;
        }

        public XYZ CurEndPoint(XYZ nodePosition)
        {
            return StartIsNear(nodePosition) ? m_EndPoint : m_StartPoint;
        }

        /// <summary>
        /// The near end is decided from the points as they are now. After one end has been moved, a
        /// later call with the same node position can pick the other end.
        /// </summary>
        public void SetCurStartPoint(XYZ nodePosition, XYZ point)
        {
            if (StartIsNear(nodePosition))
                m_StartPoint = point;
            else
                m_EndPoint = point;
        }

        public void SetCurEndPoint(XYZ nodePosition, XYZ point)
        {
            if (StartIsNear(nodePosition))
                m_EndPoint = point;
            else
                m_StartPoint = point;
        }

        public void AddSplitePoint(XYZ point)
        {
            m_SplitPoints.Add(point);
        }

        public void TransformSplitPoints(Transform transform)
        {
            for (int i = 0; i < m_SplitPoints.Count; i++)
            {
                m_SplitPoints[i] = transform.OfPoint(m_SplitPoints[i]);
            }
        }

        /// <summary>
        /// Must use the same angle as the nodes' TransformShaftSide, so that split points stay on
        /// the projected pipe.
        /// </summary>
        public void TransformSplitPointsToShaftSide(double angle)
        {
            for (int i = 0; i < m_SplitPoints.Count; i++)
            {
                m_SplitPoints[i] = ToShaftSide(m_SplitPoints[i], angle);
            }
        }

        /// <summary>
        /// 斜轴测：X 不变，Y 轴画成与 X 成 angle 度的斜线，Z 竖直向上画在图面的 Y 上；
        /// 结果的 Z 为原 Y 的相反数，即离观察者越近越高（俯视判断遮挡时用）。
        /// </summary>
        public static XYZ ToShaftSide(XYZ point, double angle)
        {
            double radian = angle * Math.PI / 180.0;
            // With angle 45, the point (0,1,0) maps to about (0.707, 0.707, -1) and (2,0,3) maps
            // to (2,3,0). Moving depth in Y shifts a point diagonally in the drawing.
            return new XYZ(point.X + point.Y * Math.Cos(radian), point.Z + point.Y * Math.Sin(radian), -point.Y);
        }
    }
}
