/*
 * Enumerates nine alignment options, each named by a two-letter code.
 */
namespace CydaRio.DictModule
{
    /// <summary>
    /// 对齐方式
    /// </summary>
    enum AlignmentType
    {
        TL,
        TC,
        TR,
        ML,
        MC,
        MR,
        BL,
        BC,
        BR
    }
}
