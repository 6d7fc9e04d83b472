using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 连接件形状: the connector shapes under the names the suite compares a connector's Shape with.
    /// </summary>
    public static class ConnectorSharp
    {
        public const ConnectorProfileType Round = ConnectorProfileType.Round;
        public const ConnectorProfileType Rect = ConnectorProfileType.Rectangular;
        public const ConnectorProfileType Oval = ConnectorProfileType.Oval;
    }
}
