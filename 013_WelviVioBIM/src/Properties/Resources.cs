using System.Drawing;

namespace WelviVio.BIM.Properties
{
    /// <summary>
    /// The launcher's strings and images. The splash art is not in the sources: it is the blank
    /// placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static string Trial { get { return "试用版"; } }
        internal static string Standalone { get { return "单机版"; } }
        internal static string Network { get { return "网络版"; } }
        internal static string NoSelectRevit { get { return "请选择Revit版本"; } }
        internal static string NoInstallRevit { get { return "没有安装Revit"; } }
        /// <summary>The single "0" is replaced by the seconds left.</summary>
        internal static string LastTimeToStart { get { return "剩余0秒启动 Revit"; } }
        internal static string Second { get { return " 秒"; } }
        internal static Bitmap StartUp { get { return new Bitmap(16, 16); } }
    }
}
