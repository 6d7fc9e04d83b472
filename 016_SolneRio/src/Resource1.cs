/*
 * Serves family library templates by name through a ResourceManager whose GetObject reads name.db
 * from Data\FamilyLib under the parent of the assembly's folder. It returns the file's bytes, or
 * null when the file is absent. _null returns a new blank 16×16 bitmap on every read.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;

namespace SolneRio
{
    /// <summary>
    /// 族库资源：空白图（art 不在源码中，为空白占位图），以及各专业的族库模板
    /// （按名取安装目录 Data\FamilyLib\名称.db 的内容）。
    /// </summary>
    internal class Resource1
    {
        private static ResourceManager resourceMan = new LibraryTemplates();

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan; }
        }

        internal static Bitmap _null
        {
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 族库模板：名称对应的文件内容，没有该文件时为 null
        /// </summary>
        private class LibraryTemplates : ResourceManager
        {
            public override object GetObject(string name)
            {
                // Goes up two levels, first to the assembly's folder and then to its parent. For
                // an assembly in ...\App\bin, the name X maps to ...\App\Data\FamilyLib\X.db.
                string dir = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                string fileName = Path.Combine(Path.Combine(Path.Combine(dir, "Data"), "FamilyLib"), name + ".db");
                return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
            }
        }
    }
}
