// Stand-in for the CAD program's API: how overridden graphics are written to an exported drawing.
namespace Autodesk.Revit.DB
{
    public enum PropOverrideMode { ByEntity, ByLayer, NewLayer }
}
