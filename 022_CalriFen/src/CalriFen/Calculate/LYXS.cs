namespace CalriFen.Calculate
{
    /// <summary>
    /// 利用系数：one cell of a lamp's utilisation-factor table, its reflectance group and room
    /// cavity ratio (or room index).
    /// </summary>
    public class LYXS
    {
        public FactorGroup factorGroup;
        public double rCR_RI;
        public double value;

        public LYXS(FactorGroup factorGroup, double rCR_RI, double value)
        {
            this.factorGroup = factorGroup;
            this.rCR_RI = rCR_RI;
            this.value = value;
        }
    }
}
