/*
 * Exposes the host tube of a component that has one.
 */
namespace WelviVio.MEP
{
    public interface IHasHostTube
    {
        HYTube GetHostTube();
    }
}
