using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using CydaRio.Assist;



using View = Autodesk.Revit.DB.View;

namespace CydaRio.ImportStructureProject.ImportObjects
{
    /// <summary>
    /// 构件主类型
    /// </summary>
    public enum ImportComponentStyleOption
    {
        /// <summary>
        /// 无
        /// </summary>
        ICS_NULL = 0x00000000,
        /// <summary>
        /// 柱
        /// </summary>
        ICS_COLUMN = 0x00000001,
        /// <summary>
        /// 墙
        /// </summary>
        ICS_WALL = 0x00000002,
        /// <summary>
        /// 地坪
        /// </summary>
        ICS_FLOOR = 0x00000004,
        /// <summary>
        /// 梁
        /// </summary>
        ICS_BEAM = 0x00000008
    }

    /// <summary>
    /// 柱截面样式
    /// </summary>  
    public enum PoleSectionStyle : uint
    {
        /// <summary>
        /// 矩形柱
        /// </summary>
        CSS_RECTANG = 0x00000001,
        /// <summary>
        /// 圆形柱
        /// </summary>
        CSS_CIRCLE = 0x00000002,
    }
}
