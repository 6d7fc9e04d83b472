/*
 * Duct end device that inherits all behaviour from HYTerminal unchanged.
 */
namespace WelviVio.MEP
{
    public class HYDuctTerminal : HYTerminal
    {
    }
}
