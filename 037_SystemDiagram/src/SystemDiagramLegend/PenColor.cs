/*
 * Drawing pen colours, stored with an unsigned integer underlying type.
 */
namespace SystemDiagram.SystemDiagramLegend
{
    public enum PenColor : uint
    {
        PC_Red,
        PC_Blue,
        PC_Green,
        PC_White,
        PC_Gray,
        PC_Yellow,
        PC_Black,
    };
}
