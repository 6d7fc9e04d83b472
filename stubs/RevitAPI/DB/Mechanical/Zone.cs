// Stand-in for the CAD program's API: an HVAC zone (a group of spaces on a level).
namespace Autodesk.Revit.DB.Mechanical
{
    public class Zone : Element
    {
        public Level Level { get { return Document?.GetElement(LevelId) as Level; } }
    }
}
