// Stand-in for the CAD program's API: the level an element stands on.
namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        public Level Level { get { return Document?.GetElement(LevelId) as Level; } }
    }
}
