/*
 * Public whole-file access to the pipe table. The reader hands the entire root element to
 * HYPipeSpecifications.ReadXml. The writer removes every child of the root, lets the collection
 * write the full contents back, and saves the file.
 */
namespace WelviVio.Temp {
    using System.IO;
    using System.Xml.Linq;

    public static partial class HYDataAccess {
        public static HYPipeSpecifications GetPipeSpecifications() {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new System.Exception( "HYDataAccess DataFolder is null" );
            }
            HYPipeSpecifications pipeSpecifications = new HYPipeSpecifications();
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            pipeSpecifications.ReadXml( xe );
            return pipeSpecifications;
        }

        public static void SavePipeSpecifications(HYPipeSpecifications specifications) {
            var filepath = Path.Combine( DataFolder,PipeTablename );
            // The file must already exist: it is loaded so the root element and its attributes
            // survive, since RemoveNodes clears children only.
            var xe = XElement.Load( filepath );
            xe.RemoveNodes();
            specifications.WriteXml( xe );
            xe.Save( filepath );
        }
    }
}
