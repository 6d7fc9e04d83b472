namespace DBService
{
    /// <summary>
    /// 截面类型: the shape of a section or of an opening's clearance box.
    /// </summary>
    public enum SectionType
    {
        SectionType_Rectang,
        Round
    }

    /// <summary>
    /// 截面参数: a rectangle's two sides (Parameter1, Parameter2, in the order given) or a round
    /// section's one size (Parameter1; Parameter2 is 0).
    /// </summary>
    public class SectionParameter
    {
        public SectionParameter(double parameter1, double parameter2)
        {
            SectionType = SectionType.SectionType_Rectang;
            Parameter1 = parameter1;
            Parameter2 = parameter2;
        }

        public SectionParameter(double parameter1)
        {
            SectionType = SectionType.Round;
            Parameter1 = parameter1;
        }

        public SectionType SectionType { get; private set; }
        public double Parameter1 { get; private set; }
        public double Parameter2 { get; private set; }
    }

    /// <summary>
    /// 预留量: the clearance added around a section: top, bottom, left and right
    /// (Parameter1..Parameter4) for a rectangle, or one value all round (Parameter1) for a round one.
    /// </summary>
    public class BoxParameter
    {
        public BoxParameter(double top, double bottom, double left, double right)
        {
            SectionType = SectionType.SectionType_Rectang;
            Parameter1 = top;
            Parameter2 = bottom;
            Parameter3 = left;
            Parameter4 = right;
        }

        public BoxParameter(double round)
        {
            SectionType = SectionType.Round;
            Parameter1 = round;
        }

        public SectionType SectionType { get; private set; }
        public double Parameter1 { get; private set; }
        public double Parameter2 { get; private set; }
        public double Parameter3 { get; private set; }
        public double Parameter4 { get; private set; }
    }
}
