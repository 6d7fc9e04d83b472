/*
 * Pairs one Fitting name set for rectangular ducts with one for round ducts; both are created up
 * front, so neither is null unless a setter assigns null.
 */
namespace WelviVio.LIB
{
    /// <summary>
    /// 风管管件参数
    /// </summary>
    public class DuctFittingSet
    {
        private Fitting rectFitting = new Fitting();
        private Fitting roundFitting = new Fitting();

        public Fitting RectFitting
        {
            get { return rectFitting; }
            set { rectFitting = value; }
        }
        public Fitting RoundFitting
        {
            get { return roundFitting; }
            set { roundFitting = value; }
        }
    }
}
