namespace WelviVio.Temp.Properties
{
    /// <summary>
    /// 019 的资源: the names of the data tables (files in the data folder) and the shape texts.
    /// </summary>
    internal static partial class Resources
    {
        internal static string DuctTablename { get { return "HYDuctSpecifications"; } }

        internal static string PipeTablename { get { return "HYPipeSpecifications"; } }

        internal static string WaterPropertyTableName { get { return "HYWaterProperty"; } }

        internal static string Round { get { return "圆形"; } }

        internal static string Oval { get { return "扁圆"; } }
    }
}
