using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// 创建墙: a wall of the default type along the curve, on the level.
        /// </summary>
        public static Wall NewWall(Document doc, Curve curve, Level level, bool structural)
        {
            return Wall.Create(doc, curve, level.Id, structural);
        }
    }
}
