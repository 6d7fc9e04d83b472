using Autodesk.Revit.DB;

namespace CydaRio.Assist
{
    /// <summary>
    /// 门窗扩展方法
    /// </summary>
    public static class DoorWinExtension
    {
        /// <summary>
        /// One of the two ends (index 0 or 1) of the opening along its host wall.
        /// </summary>
        public static XYZ GetBoundPt(this FamilyInstance instance, Wall host, int index)
        {
            return global::Assist.DoorWinAssistFunc.GetBoundPt(instance, host, index);
        }
    }
}
