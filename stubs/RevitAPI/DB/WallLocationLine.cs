// Stand-in for the CAD program's API: the line of a wall that its location curve follows (the
// values of its WALL_KEY_REF_PARAM parameter).
namespace Autodesk.Revit.DB
{
    public enum WallLocationLine
    {
        WallCenterline = 0,
        CoreCenterline = 1,
        FinishFaceExterior = 2,
        FinishFaceInterior = 3,
        CoreExterior = 4,
        CoreInterior = 5
    }
}
