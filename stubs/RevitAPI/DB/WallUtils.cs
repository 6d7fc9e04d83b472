// Stand-in for the CAD program's API: whether a wall may join others at each end, kept on the wall
// as its parameters "Join Allowed At End 0" and "Join Allowed At End 1" (1 allowed, 0 not).
namespace Autodesk.Revit.DB
{
    public static class WallUtils
    {
        public static void AllowWallJoinAtEnd(Wall wall, int end) { SetJoinAllowed(wall, end, 1); }
        public static void DisallowWallJoinAtEnd(Wall wall, int end) { SetJoinAllowed(wall, end, 0); }

        private static void SetJoinAllowed(Wall wall, int end, int allowed)
        {
            wall.Document?.CheckModifiable();
            string name = "Join Allowed At End " + end;
            (wall.get_Parameter(name) ?? wall.AddParameter(name, StorageType.Integer, 1)).Set(allowed);
        }
    }
}
