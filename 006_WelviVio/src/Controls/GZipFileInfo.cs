namespace WelviVio.Controls
{
    /// <summary>
    /// One file of a GZip operation's result (<see cref="GZipResult.Files"/>).
    /// </summary>
    public class GZipFileInfo
    {
    }
}
