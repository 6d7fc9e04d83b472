/*
 * Wraps a loop of Edge objects describing a column cross-section. GetEdgeLoopCurves turns each
 * edge into a Revit Curve and gathers them in a CurveArray for drawing the outline. GetRegionType
 * reads the same list to classify the loop as rectangular, circular or irregular, and relies on
 * the edges being stored end-to-end in loop order.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;

namespace CydaRio.ColumnModule.DataDefine
{
    /// <summary>
    /// 截面环数据类，最后都是画成轮廓线的模式
    /// </summary>
    public class SectionLoop
    {
        /// <summary>
        /// 截面轮廓线,首尾相连的一系列Edge
        /// </summary>
        private List<Edge> m_EdgeLoop = new List<Edge>();

        /// <summary>
        /// Curves are appended in edge order, so the array follows the loop; an empty loop yields
        /// an empty array.
        /// </summary>
        public CurveArray GetEdgeLoopCurves(Application revitApp)
        {
            CurveArray curveArray = revitApp.Create.NewCurveArray();
            Curve curve;
            foreach (var edge in m_EdgeLoop)
            {
                curve = edge.GetCurve(revitApp);
                curveArray.Append(curve);
            }
            return curveArray;
        }

        /// <summary>
        /// The list is kept by reference, not copied, so later changes the caller makes to it also
        /// change this loop.
        /// </summary>
        public SectionLoop(List<Edge> edgeLoop)
        {
            m_EdgeLoop = edgeLoop;
        }

        public enum ProfileType
        {
            PT_RECTANGLE,
            PT_CIRCULAR,
            PT_IRREGULAR
        } ;
        /// <summary>
        ///  获取轮廓环的类型,判断是矩形还是圆形,其他都不是
        /// </summary>
        public ProfileType GetRegionType()
        {
            // Irregular is the result for any edge count other than two or four, and for any check
            // that fails.
            ProfileType ptype = ProfileType.PT_IRREGULAR;

            if (m_EdgeLoop.Count == 4)
            {
                Edge edge1 = m_EdgeLoop[0];
                Edge edge2 = m_EdgeLoop[1];
                Edge edge3 = m_EdgeLoop[2];
                Edge edge4 = m_EdgeLoop[3];
                if (edge1.IsArc || edge2.IsArc || edge3.IsArc || edge4.IsArc)
                {
                    return ptype;
                }
                // Each adjacent pair of edge direction vectors must pass Geometry.IsVertical,
                // including the pair that wraps from the fourth edge back to the first.
                if (Geometry.IsVertical(edge1.EndPoint - edge1.StartPoint, edge2.EndPoint - edge2.StartPoint) &&
                    Geometry.IsVertical(edge2.EndPoint - edge2.StartPoint, edge3.EndPoint - edge3.StartPoint) &&
                    Geometry.IsVertical(edge3.EndPoint - edge3.StartPoint, edge4.EndPoint - edge4.StartPoint) &&
                    Geometry.IsVertical(edge4.EndPoint - edge4.StartPoint, edge1.EndPoint - edge1.StartPoint))
                {
                    return ProfileType.PT_RECTANGLE;
                }
            }
            else if (m_EdgeLoop.Count == 2)
            {
                Edge edge1 = m_EdgeLoop[0];
                Edge edge2 = m_EdgeLoop[1];
                // Both edges must be arcs, so a two-edge loop that contains a straight edge is
                // irregular.
                if (!edge1.IsArc || !edge2.IsArc)
                {
                    return ptype;
                }
                XYZ center1 = null;
                Geometry.GetCenterWithBulge(edge1.StartPoint, edge1.EndPoint, edge1.Bulge, ref center1);
                XYZ center2 = null;
                Geometry.GetCenterWithBulge(edge2.StartPoint, edge2.EndPoint, edge2.Bulge, ref center2);
                if (Geometry.IsEqual((center1 - center2).GetLength(), 0))
                {
                    return ProfileType.PT_CIRCULAR;
                }
            }
            return ptype;
        }
    }
}
