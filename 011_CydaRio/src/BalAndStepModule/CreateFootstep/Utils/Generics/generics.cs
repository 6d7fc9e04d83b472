/*
 * Declares a delegate type that tests two values of T for equality.
 */
namespace CydaRio.BalAndStepModule.CreateFootstep.Utils.Generics
{
    public delegate bool EqualsComparer<T> (T x, T y);
}
