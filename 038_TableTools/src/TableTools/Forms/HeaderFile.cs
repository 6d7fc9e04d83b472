/*
 * Wraps a header file so that a list shows it by its file name without the extension, while File
 * still gives the full FileInfo.
 */
using System.IO;

namespace TableTools.Forms
{
    /// <summary>
    /// 表头文件（自定义表头的单元格），在列表中以文件名显示
    /// </summary>
    public class HeaderFile
    {
        private FileInfo m_File;

        public FileInfo File
        {
            get { return m_File; }
        }

        public HeaderFile(FileInfo file)
        {
            m_File = file;
        }

        public override string ToString()
        {
            // Only the extension is dropped: "Head.A.xml" shows as "Head.A".
            return Path.GetFileNameWithoutExtension(m_File.Name);
        }
    }
}
