using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace WelviVio.Controls
{
    /// <summary>
    /// 压缩: packs files into one zip archive, each under its own file name.
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// Packs the files into zipFile. On failure it returns false with the reason in result.
        /// </summary>
        public static bool ZipFile(string[] files, string zipFile, ref string result)
        {
            try
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFile)))
                {
                    foreach (string file in files)
                    {
                        zipStream.PutNextEntry(new ZipEntry(file.Substring(file.LastIndexOfAny(new[] { '\\', '/' }) + 1)));
                        using (FileStream source = File.OpenRead(file))
                        {
                            source.CopyTo(zipStream);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                result = ex.Message;
                return false;
            }
        }
    }
}
