/*
 * Enumerates branch positions and tube cross-section shapes, each shape tagged with a descriptive
 * attribute.
 */
namespace WelviVio.MEP
{
    public enum HYBranchPlace:int
    {
        Main = 0,
        Side = 1,
        SideSide = 2
    };

    public enum HYTubeShape : int
    {
        [HYTubeShapeDescription("无效")]
        Invalid = -1,
        [HYTubeShapeDescription("圆形")]
        Round = 0,
        [HYTubeShapeDescription("矩形")]
        Rectangular = 1,
        [HYTubeShapeDescription("扁圆")]
        Oval = 2
    };
}
