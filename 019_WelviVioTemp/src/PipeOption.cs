/*
 * Pipe calculation settings shown in a property grid: wall roughness, water temperature, viscosity
 * and density. The constructor's defaults equal the DefaultValue attributes, so a grid shows a
 * fresh object as unchanged. The object writes itself with an XmlWriter as a PipeOption element
 * holding four child elements, and reads them back with an XmlReader that expects exactly that
 * element order.
 */
namespace WelviVio.Temp {
    using System.ComponentModel;
    using System.Xml;

    //管道配置项
    [DefaultProperty( "Density" )]
    public class PipeOption {
        /// <summary>
        /// 粗糙度
        /// </summary>
        [Category( "参数设置" ), DefaultValue( 0.0002 ), DisplayName( "管壁粗糙度(m)" )]
        public double Roughness { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        [Category( "参数设置" ), DefaultValue( 10 ), DisplayName( "水温(℃)" )]
        public int Temperature { get; set; }

        /// <summary>
        /// 运动黏度
        /// </summary>
        [Category( "自定义参数" ), DefaultValue( 1.3e-06 ), DisplayName( "运动黏度(㎡/s)" )]
        public double Viscosity { get; set; }

        /// <summary>
        /// 密度
        /// </summary>
        [Category( "自定义参数" ), DefaultValue( 999.73 ), DisplayName( "密度(kg/m³)" )]
        public double Density { get; set; }

        /// <summary>
        /// WriteXml and ReadXml both use this element name, so changing it makes previously written
        /// settings unreadable.
        /// </summary>
        public static string ClassName {
            get {
                return "PipeOption";
            }
        }


        /// <summary>
        /// The constructor sets viscosity to 1.3e-06, matching the DefaultValue attribute, so a
        /// property grid resets it to the same value.
        /// </summary>
        public PipeOption() {
            Roughness = 0.0002;	// 默认管壁糙率
            Temperature = 10;
            Viscosity = 1.3e-06;
            Density = 999.73;
        }

        public void WriteXml(XmlWriter writer) {
            // Children are written in the order Roughness, Viscosity, Density, Temperature, and
            // ReadXml requires that same order.
            writer.WriteStartElement( ClassName );
            writer.WriteStartElement( "Roughness" );
            writer.WriteValue( Roughness );
            writer.WriteEndElement();
            writer.WriteStartElement( "Viscosity" );
            writer.WriteValue( Viscosity );
            writer.WriteEndElement();
            writer.WriteStartElement( "Density" );
            writer.WriteValue( Density );
            writer.WriteEndElement();
            writer.WriteStartElement( "Temperature" );
            writer.WriteValue( Temperature );
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader) {
            // The reader must be positioned at the PipeOption start element. Each ReadStartElement
            // throws XmlException if the next element has another name, so reordered or missing
            // children fail.
            reader.ReadStartElement( ClassName );
            reader.ReadStartElement( "Roughness" );
            Roughness = reader.ReadContentAsDouble();
            reader.ReadEndElement();
            reader.ReadStartElement( "Viscosity" );
            Viscosity = reader.ReadContentAsDouble();
            reader.ReadEndElement();
            reader.ReadStartElement( "Density" );
            Density = reader.ReadContentAsDouble();
            reader.ReadEndElement();
            reader.ReadStartElement( "Temperature" );
            Temperature = reader.ReadContentAsInt();
            reader.ReadEndElement();
            // Consumes the PipeOption end tag, leaving the reader just past this element.
            reader.ReadEndElement();
        }
    }
}
