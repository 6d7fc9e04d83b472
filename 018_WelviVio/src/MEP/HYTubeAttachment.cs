/*
 * One component's entry on a tube, holding its name, value and part index. Save writes Value back
 * to its source by type.
 */
using WelviVio.MEP;

namespace WelviVio.MEP
{
    public class HYTubeAttachment
    {

        public HYComponent Object { get; set; }

        public string ShowName { get; set; }

        public double Value { get; set; }

        public bool IsTerminal { get; set; }

        public int PartIndex { get; set; }

        public void Save()
        {
            // Checked in this order; any other type is left untouched.
            if (this.Object is HYTerminal)
                (this.Object as HYTerminal).Resistance = this.Value;
            else if (this.Object is HYAccessory)
                (this.Object as HYAccessory).Coefficient = this.Value;
            else if (this.Object is HYFitting)
                (this.Object as HYFitting).SetCoeffient(this.Value, this.PartIndex);
        }

    }
}
