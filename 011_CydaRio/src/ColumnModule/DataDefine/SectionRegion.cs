/*
 * Holds the closed section loops of a column profile and turns them into Revit curve arrays or a
 * profile type. A region with exactly one loop takes its type from that loop, and any other loop
 * count, including zero, is reported as irregular.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace CydaRio.ColumnModule.DataDefine
{
    /// <summary>
    /// 截面的标志
    /// </summary>
    public class SectionRegion
    {
        /// <summary>
        /// 通过闭环返回曲线集合
        /// </summary>
        /// <param name="revitApp">Revit应用程序</param>
        /// <returns>曲线集合</returns>
        public List<CurveArrArray> GetCurvesByEdgeLoops(Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            // Each loop's curves are appended to the one outCurves array, so the returned list
            // always holds exactly one CurveArrArray with one CurveArray per loop, in loop order.
            List<CurveArrArray> retCurves = new List<CurveArrArray>();
            CurveArrArray outCurves = revitApp.Create.NewCurveArrArray();
            CurveArrArray inCurves = revitApp.Create.NewCurveArrArray();
            foreach (SectionLoop edge in m_EdgeLoops)
            {
                CurveArray newArray = edge.GetEdgeLoopCurves(revitApp);
                outCurves.Append(newArray);
            }
            retCurves.Add(outCurves);
            return retCurves;
        }

        /// <summary>
        /// The constructor stores the caller's list itself rather than a copy, so later changes to
        /// that list are seen by both methods here.
        /// </summary>
        private List<SectionLoop> m_EdgeLoops = new List<SectionLoop>();

        /// <summary>
        /// 截面的闭环集合
        /// </summary>
        /// <param name="edgeLoops">边缘闭环集合</param>
        public SectionRegion(List<SectionLoop> edgeLoops)
        {
            m_EdgeLoops = edgeLoops;
        }

        /// <summary>
        /// 获取柱的类型
        /// </summary>
        /// <returns>剖面枚举类型</returns>
        public SectionLoop.ProfileType GetRegionType()
        {
            // This default is returned for any count other than one: two or more loops, or an
            // empty list, are reported as PT_IRREGULAR.
            CydaRio.ColumnModule.DataDefine.SectionLoop.ProfileType columnType = CydaRio.ColumnModule.DataDefine.SectionLoop.ProfileType.PT_IRREGULAR;
            if (m_EdgeLoops.Count == 1)
            {
                return m_EdgeLoops[0].GetRegionType();
            }
            return columnType;
        }
    }
}
