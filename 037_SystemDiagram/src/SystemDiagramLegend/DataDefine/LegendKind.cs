/*
 * Lists the legend categories of the diagram: water services, valves, fixtures, hydrants,
 * sprinkler heads and symbols.
 */
namespace SystemDiagram.SystemDiagramLegend.DataDefine
{
    public enum LegendKind
    {
        LK_Water,
        LK_ColdWater,
        LK_HotWater,
        LK_Drain,
        LK_Valves,
        LK_ApplianceText,
        LK_ArchSymbols,
        LK_SanitaryWare,
        LK_Hydrant,
        LK_SprinklerHead,
    };
}
