/*
 * Holds one row of water's physical properties at a whole-number temperature and moves that row to
 * and from XML attributes on a single element. Ordering uses Temperature alone. CompareTo
 * subtracts temperatures, and the < and > operators compare them, so sorting these rows orders
 * them by temperature and ignores density, specific heat and viscosity.
 */
namespace WelviVio.Temp.Fluid {
    using System;
    using System.Xml.Linq;

    public class Water : System.IComparable, IHYXmlSerial {
        /// <summary>
        /// 温度
        /// </summary>
        public int Temperature {
            get;
            set;
        }

        /// <summary>
        /// 密度，kg/m³
        /// </summary>
        public double Density {
            get;
            set;
        }

        /// <summary>
        /// 比热，kJ/(kg·℃)
        /// </summary>
        public double SpecificHeat {
            get;
            set;
        }

        /// <summary>
        /// 运动黏度，(㎡/s)
        /// </summary>  
        public double Viscosity {
            get;
            set;
        }

        public int CompareTo(object obj) {
            if(obj is Water) { // 大于小于
                Water water = obj as Water;
                // Only the sign of the result matters. For example, 20 against 10 returns 10, so
                // this row sorts after; equal temperatures give 0.
                return this.Temperature - water.Temperature;
            }
            // An object that is not a Water, including null, makes this row compare as the greater
            // one.
            return 1;
        }

        /// <summary>
        /// Both operands must be non-null, because reading Temperature on a null side throws.
        /// </summary>
        public static bool operator <(Water left,Water right) {
            return left.Temperature < right.Temperature;
        }

        public static bool operator >(Water left,Water right) {
            return left.Temperature > right.Temperature;
        }

        public void ReadXml(XElement xe) {
            // Each cast throws if its attribute is missing or its text does not parse, so the
            // element must carry all four attributes. Properties assigned before a failing cast
            // keep their new values.
            Temperature = (int)xe.Attribute( "Temperature" );
            Density = (double)( double )xe.Attribute( "Density" );
            SpecificHeat = (double)( double )xe.Attribute( "SpecificHeat" );
            Viscosity = (double)( double )xe.Attribute( "Viscosity" );
        }

        public void WriteXml(XElement xe) {
            xe.Add( new XAttribute( "Temperature",Temperature ) );
            xe.Add( new XAttribute( "Density",Density ) );
            xe.Add( new XAttribute( "SpecificHeat",SpecificHeat ) );
            xe.Add( new XAttribute( "Viscosity",Viscosity ) );
        }
    }
}
