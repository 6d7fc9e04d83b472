/*
 * Field-only record of the outcome of a gzip run: the files handled, the sizes and paths of the
 * temporary and compressed files, and whether errors occurred.
 */
using ICSharpCode.SharpZipLib.GZip;

namespace WelviVio.Controls
{
    public class GZipResult
    {
        public GZipFileInfo[] Files;
        public int FileCount;
        public long TempFileSize;
        public long ZipFileSize;
        public int CompressionPercent;
        public string TempFile;
        public string ZipFile;
        public bool TempFileDeleted;
        public bool Errors;
    }
}
