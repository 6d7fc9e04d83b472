/*
 * Generic delegate type for a caller-supplied equality test on two values.
 */
namespace SystemDiagram.Utils.Generics
{
    public delegate bool EqualsComparer<T>(T x, T y);
}
