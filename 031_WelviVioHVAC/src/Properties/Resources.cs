using System.Drawing;

namespace WelviVio.HVAC.Properties
{
    /// <summary>
    /// The layout windows' images. Their art is not in the sources: each is the one blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Placeholder
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap laypoint { get { return Placeholder; } }
        internal static Bitmap layline { get { return Placeholder; } }
        internal static Bitmap laygrid { get { return Placeholder; } }
        internal static Bitmap layrect { get { return Placeholder; } }
        internal static Bitmap laymid { get { return Placeholder; } }
        internal static Bitmap laymidbig2 { get { return Placeholder; } }
        internal static Bitmap layWindow { get { return Placeholder; } }
        internal static Bitmap 居中布置示意图 { get { return Placeholder; } }
        internal static Bitmap 喷头矩形布置 { get { return Placeholder; } }
    }
}
