using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Temp
{
    /// <summary>
    /// 图元取值与赋值: lengths in metres to and from the program's internal feet, an element's
    /// connectors, in the forms RevitDuctSystemUpdate and Search call them.
    /// </summary>
    static class RevitElementExtern
    {
        /// <summary>Metres to the program's internal feet.</summary>
        public static double DistanceToStd(this double metres)
        {
            return UnitUtils.ConvertToInternalUnits(metres, DisplayUnitType.DUT_METERS);
        }

        /// <summary>The program's internal feet to metres.</summary>
        public static double DistanceToMetric(this double feet)
        {
            return UnitUtils.ConvertFromInternalUnits(feet, DisplayUnitType.DUT_METERS);
        }

        /// <summary>Sets a length parameter given in metres.</summary>
        public static void SetDistance(this Element element, BuiltInParameter parameter, double metres)
        {
            element.get_Parameter(parameter).Set(metres.DistanceToStd());
        }

        public static List<Connector> GetElementConnectors(this Element element)
        {
            ConnectorManager manager = DbUtils.GetElementConnectorManager(element);
            return manager == null ? new List<Connector>() : manager.Connectors.Cast<Connector>().ToList();
        }
    }
}
