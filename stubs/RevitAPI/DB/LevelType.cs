// Stand-in for the CAD program's API: a level's type (its head style).
namespace Autodesk.Revit.DB
{
    public class LevelType : ElementType { }
}
