/*
 * Works out where the duct and pipe size tables live and seeds them. Each table's file name is a
 * resource string plus ".xml", joined onto DataFolder, which callers must set first. Init copies
 * the bundled tables from a Data folder into DataFolder whenever the target file is absent or an
 * overwrite is asked for.
 */
namespace WelviVio.Temp {
    using System.IO;

    public static partial class HYDataAccess {
        /// <summary>
        /// 风道尺寸表
        /// </summary>
        private static string DuctTablename {
            get {
                return Properties.Resources.DuctTablename + ".xml";
            }
        }

        private static string DuctStandardFilename {
            get {
                return Path.Combine( DataFolder,DuctTablename );
            }
        }

        private static string PipeTablename {
            get {
                return Properties.Resources.PipeTablename + ".xml";
            }
        }

        private static string PipeStandardFilename {
            get {
                return Path.Combine( DataFolder,PipeTablename );
            }
        }

        /// <summary>
        /// 水物理参数表
        /// </summary>
        private static string WaterPropertyTableName {
            // Unlike the duct and pipe table names, this name gets no ".xml" suffix.
            get {
                return Properties.Resources.WaterPropertyTableName;
            }
        }

        /// <summary>
        /// 通用数据文件夹
        /// </summary>
        public static string DataFolder {
            get;set;
        }

        public static void Init(bool overWriterData = false) {
            string executeingAssemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            DirectoryInfo di = new DirectoryInfo( executeingAssemblyLocation );
            // The assembly's file path is wrapped as a DirectoryInfo. Its Parent is therefore the
            // folder holding the assembly, and Parent.Parent is the folder above that one, where
            // Data is looked for.
            var folder = di.Parent.Parent.FullName;
            string hyDataFolder = Path.Combine( folder,"Data" );
            // With overWriterData false, an existing table in DataFolder is kept, so edits saved
            // there survive later calls. Passing true puts the bundled copy back over it.
            if(overWriterData || !File.Exists( DuctStandardFilename )) {
                var localFile = Path.Combine( hyDataFolder,DuctTablename );
                File.Copy( localFile,DuctStandardFilename,true );
            }
            if(overWriterData || !File.Exists( PipeStandardFilename )) {
                var localFile = Path.Combine( hyDataFolder,PipeTablename );
                File.Copy( localFile,PipeStandardFilename,true );
            }
        }
    }
}
