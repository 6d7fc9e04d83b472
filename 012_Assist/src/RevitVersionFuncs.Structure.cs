using Autodesk.Revit.DB;

namespace Assist
{
    public partial class RevitVersionFuncs
    {
        /// <summary>
        /// Saves the document under a new file name with the given options.
        /// </summary>
        public static void SaveAs(Document doc, string fileName, SaveAsOptions options)
        {
            doc.SaveAs(fileName, options);
        }

        /// <summary>
        /// A wall of the type along the curve on the level, of the height, raised by the offset.
        /// </summary>
        public static Wall NewWall(Document doc, Curve curve, WallType wallType, Level level, double height, double offset, bool flip, bool structural)
        {
            return Wall.Create(doc, curve, wallType.Id, level.Id, height, offset, flip, structural);
        }
    }
}
