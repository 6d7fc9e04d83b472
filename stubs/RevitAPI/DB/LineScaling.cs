// Stand-in for the CAD program's API: how line types are scaled in an exported drawing.
namespace Autodesk.Revit.DB
{
    public enum LineScaling { ModelSpace, PaperSpace, ViewScale }
}
