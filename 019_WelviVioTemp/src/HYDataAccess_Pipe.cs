/*
 * Private helpers over the pipe table file, whose root holds Material elements. Each helper checks
 * DataFolder and loads the whole file afresh. It then selects Material elements by Type, Name or
 * Id and either parses the result or, for a save, replaces the matched element's Specification
 * children and writes the file back. Lookups by name or Id read the first match in document order.
 */
namespace WelviVio.Temp {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public static partial class HYDataAccess {
        /// <summary>
        /// Reads every Material regardless of Type and returns how many were read. A call that
        /// passes only the out argument binds to this overload rather than to the one below with a
        /// default pipeType.
        /// </summary>
        private static int GetPipeMaterials(out List<HYMaterial> hyMatls) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            hyMatls = new List<HYMaterial>();
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            HYMaterial matl;
            foreach(var xeMatl in xe.Elements( "Material" )) {
                matl = new HYMaterial();
                matl.ReadXml( xeMatl );
                hyMatls.Add( matl );
            }

            return hyMatls.Count;
        }

        /// <summary>
        /// 获取管道材料
        /// </summary>
        /// <param name="hyMatls">管道材料列表</param>
        /// <param name="pipeType">管道类型</param>
        /// <returns>返回材料的个数</returns>
        private static int GetPipeMaterials(out List<HYMaterial> hyMatls,PipeType pipeType = PipeType.Pipe) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            hyMatls = new List<HYMaterial>();
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            // The Type attribute is cast to int and compared with the enum's numeric value; for
            // example, Plastic is 2. A Material with no Type attribute makes the cast throw when
            // the query is enumerated.
            var xeMatls = from xeMatl in xe.Elements( "Material" )
                          where ( int )xeMatl.Attribute( "Type" ) == ( int )pipeType
                          select xeMatl;
            HYMaterial matl;
            // Each matching material element is read as its own HYMaterial.
            foreach(var xeMatl in xeMatls) {
                matl = new HYMaterial();
                matl.ReadXml( xeMatl );
                hyMatls.Add( matl );
            }

            // A result of zero means no material has that type; the list is still non-null.
            return hyMatls.Count;
        }
        /// <summary>
        /// 保存管道材料列表
        /// </summary>
        /// <param name="hyMatls"></param>
        private static void SavePipeMaterials(List<HYMaterial> hyMatls) {
        }

        /// <summary>
        /// Returns null when no material has this name. The comparison is exact and case-sensitive,
        /// and every Material must have a Name attribute or reading its Value throws.
        /// </summary>
        private static HYMaterial GetPipeMaterial(string materialName) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            var xeMatls = from xeMatl in xe.Elements( "Material" )
                          where xeMatl.Attribute( "Name" ).Value.ToString() == materialName
                          select xeMatl;
            // Count enumerates the query once and First enumerates it again; when names repeat,
            // the first one in document order is read.
            if(xeMatls == null || xeMatls.Count() == 0)
                return null;
            HYMaterial hyMatl = new HYMaterial();
            XElement xeMatl1 = xeMatls.First();
            hyMatl.ReadXml( xeMatl1 );
            return hyMatl;
        }

        /// <summary>
        /// 获取材料对应的管道表
        /// </summary>
        private static int GetPipeSpecifications(out HYPipeSpecifications specifications,string materialName) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            specifications = new HYPipeSpecifications();
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            var xeMatls = from xeMatl in xe.Elements( "Material" )
                          where xeMatl.Attribute( "Name" ).Value.ToString() == materialName
                          select xeMatl;
            // First throws InvalidOperationException when no material has this name, so callers
            // must pass a name that exists in the table.
            var xeMatl1 = xeMatls.First();
            specifications.ReadXml( xeMatl1 );

            return specifications.Count;
        }

        private static int GetPipeSpecifications(out HYPipeSpecifications specifications,int matlId) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }

            specifications = new HYPipeSpecifications();
            var xe = XElement.Load( Path.Combine( DataFolder,PipeTablename ) );
            var xeMatls = from xeMatl in xe.Elements( "Material" )
                          where xeMatl.GetIntAttribute( "Id",0 ) == matlId
                          select xeMatl;
            // First throws when no Material carries this Id.
            var xeMatl1 = xeMatls.First();
            specifications.ReadXml( xeMatl1 );

            return specifications.Count;
        }

        private static void SavePipeSpecifications(HYPipeSpecifications PipeSpecifications,int MatlId) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            var file = PipeStandardFilename;
            var xeAll = XElement.Load( file );
            var xeMatls = from xeMatl in xeAll.Elements( "Material" )
                          where xeMatl.GetIntAttribute( "Id",0 ) == MatlId
                          select xeMatl;
            XElement xeMatl1;
            // When no Material has this Id, a new element carrying only the Id attribute is
            // appended to the root, so it has no Name or Type. Otherwise the first match keeps its
            // attributes and loses all of its children.
            if(xeMatls == null || xeMatls.Count() == 0) {
                xeMatl1 = new XElement( "Material" );
                xeMatl1.SetAttributeValue( "Id",MatlId );
                xeAll.Add( xeMatl1 );
            } else {
                xeMatl1 = xeMatls.First();
                xeMatl1.RemoveNodes();
            }
            XElement xePipe;
            // Each specification becomes one Specification child, in the order the collection
            // enumerates them.
            foreach(var pipe in PipeSpecifications) {
                xePipe = new XElement( "Specification" );
                pipe.WriteXml( xePipe );
                xeMatl1.Add( xePipe );
            }

            // The whole file is rewritten, including the Material elements this method did not
            // touch.
            xeAll.Save( file );
        }
    }
}
