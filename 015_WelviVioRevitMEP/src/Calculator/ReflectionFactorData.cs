/*
 * Pairs a reflection factor value with its description, which ToString returns so bound lists show
 * the text.
 */
namespace WelviVio.Revit.MEP.Calculator
{
    public class ReflectionFactorData
    {
        //描述
        public string Describe { get; set; }
        //值
        public double Value { get; set; }

        public ReflectionFactorData()
        {
            Describe = "";
            Value = 0.0;
        }

        public override string ToString()
        {
            return this.Describe;
        }

    }
}
