/*
 * Declares a parameterless size refresh operation that returns nothing.
 */
namespace WelviVio.MEP
{
    public interface IUpdateByHost
    {
        void UpdateSize();
    }
}
