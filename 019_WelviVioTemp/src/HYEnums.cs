/*
 * Pipe kinds and section shapes; their numeric values are what the table files store in the Type
 * and Value attributes.
 */
namespace WelviVio.Temp {
    public enum PipeType {
        Undefined,
        Pipe,
        Plastic,
        PPR,
        Steam,
        Duct
    }

    public enum HYShapeProfile {
        [HYShapeDescription("无效")]
        Invalid = -1,
        [HYShapeDescription("圆形")]
        Round = 0,
        [HYShapeDescription("矩形")]
        Rectangular = 1,
        [HYShapeDescription("扁圆")]
        Oval = 2
    }
}
