/*
 * Holds one CoolingDesign value as a double that starts at 0 and is not checked.
 */
namespace WelviVio.LIB
{
    public class LayToSelectionParameter
    {
        private double coolingDesign;

        public double CoolingDesign
        {
            get { return coolingDesign; }
            set { coolingDesign=value; }
        }
    }
}
