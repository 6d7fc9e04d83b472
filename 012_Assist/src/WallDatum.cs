/*
 * Carries the data for one wall: its type, whether it follows a line or an arc, its base and top
 * levels, its width, and the two end points of its curve.
 */
using Autodesk.Revit.DB;

namespace Assist
{
    public class WallDatum
    {
        public WallType           wallType;     // 墙类型
        public WallCurveType      curveType;    // 所在曲线类型（直线或者弧线）
        public Level              level;        // 底层标高
        public ElementId          idTopLevel;   // 顶界面
        public double             width;        // 墙宽度
        public XYZ                ptStart;      // 曲线起点
        public XYZ                ptEnd;        // 曲线重点
    }
}
