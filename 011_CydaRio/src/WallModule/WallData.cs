using Autodesk.Revit.DB;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 墙体生成参数 that the axis and curve dialogs give the wall creation: outer walls' type,
    /// level and offset, inner walls' type and level.
    /// </summary>
    public class WallData
    {
        public WallType OutType;
        public ElementId IdOutLevel;
        public double OutOffset;
        public WallType InType;
        public ElementId IdInLevel;
    }
}
