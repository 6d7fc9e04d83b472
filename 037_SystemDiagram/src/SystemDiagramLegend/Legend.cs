/*
 * Holds one legend drawing relative to its base point, which is where the legend is inserted:
 * curves, text notes and fill regions. ScalingTransformation applies a transform about that point.
 * Curves and fill regions are rebuilt as new objects in the same list slots, while text notes are
 * edited in place, so any other holder of those text objects sees the change.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 一个方向的图例图形：基点（插入点）和相对它画出的曲线、文字、填充区域。
    /// </summary>
    public class Legend
    {
        /// <summary>
        /// The defaults are the origin and empty lists, so no member is null unless the other
        /// constructor is given nulls.
        /// </summary>
        private XYZ m_Position = XYZ.Zero;
        private List<TextNoteInfo> m_TextNoteInfoList = new List<TextNoteInfo>();
        private List<CurveInfo> m_CurveInfoList = new List<CurveInfo>();
        private List<FillRegion> m_FillRegionList = new List<FillRegion>();

        public Legend()
        {
        }

        public Legend(XYZ position, List<TextNoteInfo> textNoteInfoList, List<CurveInfo> curveInfoList, List<FillRegion> fillRegionList)
        {
            m_Position = position;
            m_TextNoteInfoList = textNoteInfoList;
            m_CurveInfoList = curveInfoList;
            m_FillRegionList = fillRegionList;
        }

        public XYZ Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public List<TextNoteInfo> TextNoteInfoList
        {
            get { return m_TextNoteInfoList; }
        }

        public List<CurveInfo> CurveInfoList
        {
            get { return m_CurveInfoList; }
        }

        public List<FillRegion> FillRegionList
        {
            get { return m_FillRegionList; }
        }

        /// <summary>
        /// 以基点为中心缩放图形（变换只取其基向量）；文字的外框与字高同比缩放。
        /// </summary>
        public void ScalingTransformation(Transform trans)
        {
            // Moves the base point to the origin, applies trans, then moves back. With base
            // (10,0,0) and a scale of 2, the point (12,0,0) becomes (14,0,0) while the base point
            // itself stays where it is.
            Transform aboutPosition = Transform.get_Translation(m_Position).Multiply(trans).Multiply(Transform.get_Translation(-m_Position));
            for (int i = 0; i < m_CurveInfoList.Count; i++)
            {
                CurveInfo curveInfo = m_CurveInfoList[i];
                m_CurveInfoList[i] = new CurveInfo(curveInfo.CurveObj.Transform(aboutPosition), curveInfo.Color, curveInfo.LineWidth);
            }
            foreach (TextNoteInfo text in m_TextNoteInfoList)
            {
                text.m_Center = aboutPosition.OfPoint(text.m_Center);
                // Sizes are lengths, so they are multiplied by the transform's scale rather than
                // transformed as points.
                text.m_Height *= trans.Scale;
                text.m_BoundingBoxWidth *= trans.Scale;
                text.m_BoundingBoxHeight *= trans.Scale;
            }
            for (int i = 0; i < m_FillRegionList.Count; i++)
            {
                List<EdgeInfo> edgeLoop = new List<EdgeInfo>();
                foreach (EdgeInfo edge in m_FillRegionList[i].EdgeLoop)
                {
                    edgeLoop.Add(edge.Transform(aboutPosition));
                }
                m_FillRegionList[i] = new FillRegion(edgeLoop, m_FillRegionList[i].Color);
            }
        }
    }
}
