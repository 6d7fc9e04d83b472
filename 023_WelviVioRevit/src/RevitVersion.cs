namespace WelviVio.Revit
{
    /// <summary>
    /// The version of the program's interface this build of the plug-in is made for (one build a
    /// version; this one is built against the 2014 interface).
    /// </summary>
    public class RevitVersion
    {
        public const string Version = "2014";
    }
}
