/*
 * Reads connectors off ducts and HVAC family instances, and classifies where an air terminal sits
 * vertically relative to a duct connector. HYDuctConnect relies on the two getter methods for its
 * geometry. CheckPositionBetweenElement is static, so it needs no helper instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.Revit
{
    /// <summary>
    /// 连接辅助：取风管、构件的连接件，判断风口与风管的上下位置
    /// </summary>
    public partial class ConnectHelper
    {
        /// <summary>
        /// 获取风管两端的连接件
        /// </summary>
        public IList<Connector> GetDuctConnector(Duct duct)
        {
            // Only End connectors count, so a straight duct yields its two ends in the manager's
            // order. Callers index [0] and [1] on this list.
            return duct.ConnectorManager.Connectors.Cast<Connector>().Where(c => c.ConnectorType == ConnectorType.End).ToList();
        }

        /// <summary>
        /// 获取构件（风口、设备）的第一个风管连接件，没有则为null
        /// </summary>
        public Connector GetHYElementConnector(Element element)
        {
            FamilyInstance familyInstance = element as FamilyInstance;
            // Non-family elements and instances without an MEP model give null instead of
            // throwing.
            if (familyInstance == null || familyInstance.MEPModel == null)
            {
                return null;
            }
            return familyInstance.MEPModel.ConnectorManager.Connectors.Cast<Connector>().FirstOrDefault(c => c.Domain == Domain.DomainHvac);
        }

        /// <summary>
        /// 判断风口与风管的上下位置：0 可以连接；1 风口朝上却在风管上方（应在风管下方）；
        /// 2 风口朝下却在风管下方（应在风管上方）；3 风口不朝上也不朝下
        /// </summary>
        public static int CheckPositionBetweenElement(Connector terminalConnector, Connector ductConnector)
        {
            // The test uses the terminal connector's facing direction. Example: a connector facing
            // up (0,0,1) at Z 3.0 with the duct connector at Z 2.5 gives 1; at Z 2.0 it gives 0,
            // and equal heights also give 0.
            XYZ direction = terminalConnector.CoordinateSystem.BasisZ;
            if (direction.IsAlmostEqualTo(XYZ.BasisZ, 0.0001))
            {
                return terminalConnector.Origin.Z > ductConnector.Origin.Z ? 1 : 0;
            }
            if (direction.IsAlmostEqualTo(XYZ.BasisZ.Negate(), 0.0001))
            {
                return terminalConnector.Origin.Z < ductConnector.Origin.Z ? 2 : 0;
            }
            return 3;
        }
    }
}
