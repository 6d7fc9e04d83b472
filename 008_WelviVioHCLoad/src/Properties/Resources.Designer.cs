namespace WelviVio.HCLoad.Properties
{
    /// <summary>The load commands' message strings (Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("WelviVio.HCLoad.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DataChange_Saved
        {
            get { return ResourceManager.GetString("DataChange_Saved", resourceCulture); }
        }

        internal static string Error_DataChanged
        {
            get { return ResourceManager.GetString("Error_DataChanged", resourceCulture); }
        }

        internal static string Error_LoadFile_Failed
        {
            get { return ResourceManager.GetString("Error_LoadFile_Failed", resourceCulture); }
        }

        internal static string Error_SourceFileName_NotExist
        {
            get { return ResourceManager.GetString("Error_SourceFileName_NotExist", resourceCulture); }
        }

        internal static string Error_SourceFileName_Null
        {
            get { return ResourceManager.GetString("Error_SourceFileName_Null", resourceCulture); }
        }

        internal static string Error_TargetFileName_Null
        {
            get { return ResourceManager.GetString("Error_TargetFileName_Null", resourceCulture); }
        }

        internal static string Error_Transfrom_Failed
        {
            get { return ResourceManager.GetString("Error_Transfrom_Failed", resourceCulture); }
        }

        internal static string MSGBOX_TITLE
        {
            get { return ResourceManager.GetString("MSGBOX_TITLE", resourceCulture); }
        }

        internal static string MSG_Export_Succeed
        {
            get { return ResourceManager.GetString("MSG_Export_Succeed", resourceCulture); }
        }

        internal static string RIBBON_BUTTON_ANNOTATE_NAME
        {
            get { return ResourceManager.GetString("RIBBON_BUTTON_ANNOTATE_NAME", resourceCulture); }
        }
    }
}
