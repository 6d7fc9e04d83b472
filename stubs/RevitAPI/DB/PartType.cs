// Stand-in for the CAD program's API: the kind of an MEP fitting.
namespace Autodesk.Revit.DB
{
    public enum PartType { Undefined = 0, Elbow = 5, Tee = 6, Cross = 8, Transition = 7, TapAdjustable = 12, TapDrain = 13 }
}
