namespace WelviVio.Temp.Properties
{
    /// <summary>
    /// 014 的资源: the duct-system checker's menu and grid columns (Resources.resx beside this file).
    /// </summary>
    internal static partial class Resources
    {
        private static readonly System.Resources.ResourceManager m_DuctResources =
            new System.Resources.ResourceManager("WelviVio.Temp.Properties.Resources", typeof(Resources).Assembly);

        internal static string Menu { get { return m_DuctResources.GetString("Menu"); } }

        internal static string DuctSystemTreeGridViewStyle { get { return m_DuctResources.GetString("DuctSystemTreeGridViewStyle"); } }
    }
}
