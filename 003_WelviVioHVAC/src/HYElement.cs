/*
 * Two small Revit helpers. HYElement wraps one Element and returns its geometry for given Options;
 * HYDoubleConvert turns degrees into radians.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 构件包装：取构件的几何
    /// </summary>
    public class HYElement
    {
        private Element element;

        public HYElement(Element element)
        {
            this.element = element;
        }

        /// <summary>
        /// 构件的几何对象
        /// </summary>
        public IEnumerable<GeometryObject> GetGeometry(Options options)
        {
            return element.get_Geometry(options);
        }
    }

    /// <summary>
    /// 数值换算
    /// </summary>
    public static class HYDoubleConvert
    {
        /// <summary>
        /// 角度转弧度
        /// </summary>
        public static double AngleToRadian(double angle)
        {
            // E.g. 90 gives π/2 ≈ 1.5708, the unit Math.Tan and Math.Sin expect.
            return angle * System.Math.PI / 180;
        }
    }
}
