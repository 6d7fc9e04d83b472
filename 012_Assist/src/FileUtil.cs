using System.IO;

namespace Assist
{
    /// <summary>
    /// Files read and written whole.
    /// </summary>
    public partial class FileUtil
    {
        public static byte[] ReadFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Writes the bytes to the file, replacing what it held.
        /// </summary>
        public static void WriteFile(byte[] bytes, string fileName)
        {
            File.WriteAllBytes(fileName, bytes);
        }
    }
}
