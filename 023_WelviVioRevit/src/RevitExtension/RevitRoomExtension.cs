/*
 * Finds the level a room belongs to by resolving the room's LevelId in the room's own document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

namespace WelviVio.Revit.RevitExtension
{
    public static class RevitRoomExtension
    {
        /// <summary>
        /// 获得房间对象所属的标高
        /// </summary>
        /// <param name="revitRoom">房间对象</param>
        /// <returns></returns>
        public static Level GetLevel(this Room revitRoom)
        {
            Level level = null;
            Document doc = revitRoom.Document;
            // The as cast gives null when the id resolves to nothing or to an element that is not
            // a Level.
            level = doc.GetElementById(revitRoom.LevelId) as Level;
            return level;
        }
    }
}
