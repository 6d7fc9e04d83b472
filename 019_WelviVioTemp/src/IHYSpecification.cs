/*
 * Contract for a sized section: comparable, XML-serializable, with geometric measures, a validity
 * flag and a velocity for a given flow.
 */
namespace WelviVio.Temp {
    using System;
    using System.Xml.Linq;

    public interface IHYSpecification : System.IComparable, IHYXmlSerial {
        double Factor { get; }
        double Area { get; }
        double Circumference { get; }
        double Rs { get; }
        double D { get; }
        bool IsValid { get; }

        // 获取流速
        double GetVelocity( double flow );
    }
}
