/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace SolneRio.DataManager
{
    public class Utility
    {
        public Utility()
        {
        }
    }
}
