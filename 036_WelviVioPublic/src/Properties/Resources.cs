/*
 * Fixed Chinese texts for the start-up settings: the three edition names and the prompt asking the
 * user to choose a Revit version.
 */
namespace WelviVio.Public.Properties
{
    /// <summary>
    /// The start-up settings' strings.
    /// </summary>
    internal static class Resources
    {
        internal static string Trial { get { return "试用版"; } }
        internal static string Standalone { get { return "单机版"; } }
        internal static string Network { get { return "网络版"; } }
        internal static string NoSelectRevit { get { return "请选择Revit版本"; } }
    }
}
