using System.Drawing;

namespace WelviVio.LIB
{
    /// <summary>
    /// 公共资源: the shared strings and images of the suite. The images' art is not in the
    /// sources: each is the one blank placeholder.
    /// </summary>
    public static class Resources
    {
        private static Bitmap Placeholder
        {
            get { return new Bitmap(16, 16); }
        }

        public static string MessageBoxTitle
        {
            get { return "提示"; }
        }

        public static Icon WelviVioIcon { get { return Icon.FromHandle(Placeholder.GetHicon()); } }
        public static Bitmap HYRegister { get { return Placeholder; } }
        public static Bitmap ArrowDown16 { get { return Placeholder; } }
        public static Bitmap AddNew16 { get { return Placeholder; } }
        public static Bitmap modify16 { get { return Placeholder; } }
        public static Bitmap delete16 { get { return Placeholder; } }
        public static Bitmap error16 { get { return Placeholder; } }
        public static Bitmap successface16 { get { return Placeholder; } }
        public static Bitmap failedface16 { get { return Placeholder; } }
        public static Bitmap waitingface16 { get { return Placeholder; } }

        /// <summary>The image of a name (menu and tool items): the placeholder.</summary>
        public static Bitmap GetImage(string name) { return Placeholder; }
    }
}
