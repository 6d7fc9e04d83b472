/*
 * Reads and writes the duct size table, an XML root holding ShapeProfile elements that are matched
 * to HYShapeProfile by their integer Value attribute. Loading turns one shape's Specification
 * children into an HYDuctSpecifications. Saving rewrites the round and rectangular sections in
 * place and then saves the whole file.
 */
namespace WelviVio.Temp {
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public static partial class HYDataAccess {
        public static bool GetDuctSpecifications(out HYDuctSpecifications ductSpecifications,HYShapeProfile secType = HYShapeProfile.Rectangular) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            // Init runs on every read, so a missing table is copied in first; an existing file is
            // not overwritten.
            Init();
            var xe = XElement.Load( DuctStandardFilename );
            ductSpecifications = new HYDuctSpecifications();
            var specificationShape = from xeSec in xe.Elements( "ShapeProfile" )
                                     where ( int )xeSec.Attribute( "Value" ) == ( int )secType
                                     select xeSec;
            // First throws if the file has no ShapeProfile whose Value matches the requested
            // shape.
            var xeSec1 = specificationShape.First();
            ductSpecifications.ReadXml( xeSec1 );
            // Returns false when the section held no valid specification; ductSpecifications is
            // still assigned even when it is empty.
            return ductSpecifications.Count > 0;
        }

        public static void SaveDuctSpecifications(HYDuctSpecifications RoundSpecifications,HYDuctSpecifications RectSpecifications) {
            if(string.IsNullOrEmpty( DataFolder )) {
                throw new Exception( "HYDataAccess DataFolder is null" );
            }
            var filepath = DuctStandardFilename;
            var xe = XElement.Load( filepath );
            foreach(XElement xeShape in xe.Elements( "ShapeProfile" )) {
                // ShapeProfile elements whose Value is neither round nor rectangular are left
                // untouched.
                if(( int )xeShape.Attribute( "Value" ) == ( int )HYShapeProfile.Round) {
                    SaveDuctSpecifications( RoundSpecifications,xeShape );
                } else if(( int )xeShape.Attribute( "Value" ) == ( int )HYShapeProfile.Rectangular) {
                    SaveDuctSpecifications( RectSpecifications,xeShape );
                }
            }
            xe.Save( filepath );
        }

        private static void SaveDuctSpecifications(HYDuctSpecifications ductSpecifications,XElement xeShape) {
            // RemoveNodes drops the children but keeps attributes such as Value. The section then
            // holds exactly the given set, written in that set's sorted order.
            xeShape.RemoveNodes();
            XElement xeSec;
            foreach(var sec in ductSpecifications) {
                xeSec = new XElement( "Specification" );
                sec.WriteXml( xeSec );
                xeShape.Add( xeSec );
            }
        }

    }
}
