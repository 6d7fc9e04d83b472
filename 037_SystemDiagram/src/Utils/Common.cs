/*
 * Converts millimetres to feet by dividing by 304.8 millimetres per foot.
 */
namespace SystemDiagram.Utils
{
    /// <summary>
    /// 单位换算：毫米到程序内部单位（英尺）。
    /// </summary>
    public class Common
    {
        public static double MMtoIntch(double val)
        {
            return val / 304.8;
        }
    }
}
