/*
 * Describes a named legend group: a legend kind plus up to four neighbouring legends linked on the
 * left, right, top and bottom. Values are set through either constructor. After that only the name
 * can change, because the kind and all four links have getters only.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using SolneRio;
using Assist;

namespace SystemDiagram.SystemDiagramLegend.DataDefine
{
    /// <summary>
    /// legend group
    /// </summary>
    public class LegendGroup
    {
        /// <summary>
        /// Each link field may hold null when there is no neighbour on that side; this class never
        /// checks for it.
        /// </summary>
        private string       m_Name;         //名称
        private LegendKind   m_LegendKind;   //类型
        private Legend       m_LeftLink;     //左链接
        private Legend       m_RightLink;    //右链接
        private Legend       m_TopLink;      //上链接
        private Legend       m_BottomLink;   //下链接

        /// <summary>
        /// copy constrructor
        /// </summary>
        /// <param name="orig"></param>
        public LegendGroup(LegendGroup orig)
        {
            // Copies references only, so the new group points at the same Legend objects as orig
            // and sees any change made inside them; orig itself must not be null.
            m_Name        = orig.TheName;
            m_LegendKind  = orig.TheLegendKind;
            m_LeftLink    = orig.LeftLink;
            m_RightLink   = orig.RightLink;
            m_TopLink     = orig.TopLink;
            m_BottomLink  = orig.BottomLink;
        }


        /// <summary>
        /// constrructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="legendKind"></param>
        /// <param name="leftLink"></param>
        /// <param name="rightLink"></param>
        /// <param name="topLink"></param>
        /// <param name="bottomLink"></param>
        public LegendGroup( string name,
                            LegendKind legendKind,
                            Legend leftLink,
                            Legend rightLink, 
                            Legend topLink,
                            Legend bottomLink)
        {
            // Nothing is validated, so callers reading LeftLink, RightLink, TopLink or BottomLink
            // must be ready for null.
            m_Name        = name;
            m_LegendKind  = legendKind;
            m_LeftLink    = leftLink;
            m_RightLink   = rightLink;
            m_TopLink     = topLink;
            m_BottomLink  = bottomLink;
        }


        /// <summary>
        /// 名称
        /// </summary>
        public string TheName
        {
            get
            {
                return m_Name;
            }
            set
            {
                // This setter is the only way to change a group after it is built.
                m_Name = value;
            }
        }

        /// <summary>
        /// 图例类型
        /// </summary>
        public LegendKind TheLegendKind
        {
            get
            {
                return m_LegendKind;
            }
        }

        //连接左边图例
        public Legend LeftLink
        {
            get
            {
                return m_LeftLink;
            }
        }

        //连接右边图例
        public Legend RightLink
        {
            get
            {
                return m_RightLink;
            }
        }

        //连接上面的图例
        public Legend TopLink
        {
            get
            {
                return m_TopLink;
            }
        }

        //连接下面的图例
        public Legend BottomLink
        {
            get
            {
                return m_BottomLink;
            }
        }
    }//end class
}
