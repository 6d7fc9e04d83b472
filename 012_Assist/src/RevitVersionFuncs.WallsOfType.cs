using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// 创建墙: a wall of the given type along the curve, on the level, of the given height and
        /// base offset.
        /// </summary>
        public static Wall NewWall(Document doc, Curve curve, WallType wallType, Level level, double height, double offset, bool flip, bool structural)
        {
            return Wall.Create(doc, curve, wallType.Id, level.Id, height, offset, flip, structural);
        }
    }
}
