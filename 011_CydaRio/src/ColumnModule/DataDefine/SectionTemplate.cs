/*
 * Holds one SectionRegion and passes both queries straight to it: the Revit curve loops that
 * outline the profile, and the profile type. Nothing is computed here, so results and failures
 * come from SectionRegion.
 */
using System.Collections.Generic;

namespace CydaRio.ColumnModule.DataDefine
{
    public class SectionTemplate
    {

        // 剖面轮廓区域
        private SectionRegion m_InitializeSectionRegion;

        /// <summary>
        /// 获取剖面在族编辑器中生成的作为拉伸、扫掠、融合、放样融合轮廓边界的curveLoop，
        /// 前提是轮廓区域满足拉伸、扫掠、融合、放样融合的要求
        /// </summary>
        public List<Autodesk.Revit.DB.CurveArrArray> GetCurvesByEdgeLoops(Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            return this.m_InitializeSectionRegion.GetCurvesByEdgeLoops(revitApp);
        }

        public SectionTemplate(SectionRegion sectionRegion)
        {
            // The region must be non-null, because both forwarding methods dereference it.
            this.m_InitializeSectionRegion = sectionRegion;
        }

        public SectionLoop.ProfileType GetRegionType()
        {
            return this.m_InitializeSectionRegion.GetRegionType();
        }
    }
}
