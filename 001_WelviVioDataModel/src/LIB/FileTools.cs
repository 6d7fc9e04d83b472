using System.Collections.Generic;
using System.IO;

namespace WelviVio.LIB
{
    /// <summary>
    /// 文件工具
    /// </summary>
    public static class FileTools
    {
        /// <summary>
        /// 获取文件夹下的所有文件 (not those of its sub-folders)
        /// </summary>
        public static List<FileInfo> GetAllFileInfo(string folder)
        {
            return new List<FileInfo>(new DirectoryInfo(folder).GetFiles());
        }
    }
}
