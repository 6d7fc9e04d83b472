using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// 向量扩展方法
    /// </summary>
    public static class XYZExtension
    {
        /// <summary>
        /// The vector turned by the angle about the axis.
        /// </summary>
        public static XYZ RotateTo(this XYZ vector, double angle, XYZ axis)
        {
            return AxisAssistFunc.RotateTo(vector, angle, axis);
        }
    }
}
