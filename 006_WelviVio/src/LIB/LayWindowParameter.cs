/*
 * Holds a single Distance double, starting at 0, with no checks.
 */
namespace WelviVio.LIB
{
    public class LayWindowParameter
    {
        private double distance;

        public double Distance
        {
            get { return distance; }
            set { distance=value; }
        }
    }
}
