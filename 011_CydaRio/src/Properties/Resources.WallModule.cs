using System.Drawing;

namespace CydaRio.Properties
{
    /// <summary>
    /// The wall module's images (the outer-wall results window's fold button). Their art is not in
    /// the sources: each is the one blank placeholder.
    /// </summary>
    internal static partial class Resources
    {
        internal static Bitmap Fold { get { return new Bitmap(16, 16); } }
        internal static Bitmap Unfold { get { return new Bitmap(16, 16); } }
    }
}
