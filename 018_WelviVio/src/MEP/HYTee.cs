namespace WelviVio.MEP
{
    /// <summary>
    /// 三通: a fitting with a straight run (Next) and one branch (Side1), each with its own loss
    /// coefficient; part index 1 is the branch.
    /// </summary>
    public class HYTee : HYFitting
    {
        /// <summary>
        /// 旁通管系数
        /// </summary>
        public double SideCoefficient { get; set; }

        /// <summary>
        /// The first tube along the branch, or null.
        /// </summary>
        public HYTube GetSideTube()
        {
            HYComponent hyc = Side1;
            while (hyc != null && !(hyc is HYTube))
            {
                hyc = hyc.Next;
            }
            return hyc as HYTube;
        }

        public override void SetCoeffient(double coef, int partIndex)
        {
            if (1 == partIndex)
            {
                SideCoefficient = coef;
                return;
            }
            base.SetCoeffient(coef, partIndex);
        }

        public override void CalCoefficient()
        {
            HYTube pre = GetPreviousTube();
            HYTube host = GetHostTube();
            Coefficient = (pre == null || host == null) ? 0.0
                : Hydrokinetics.DistributaryCLR_90Circle_S(pre.Flow, pre.Size.Area, host.Flow, host.Size.Area);
            SideCoefficient = CalSideCoefficient(pre, host, GetSideTube());
        }

        /// <summary>
        /// 分支系数: the diverging branch's coefficient from the tube before the tee and the
        /// branch tube; 0 when either is missing.
        /// </summary>
        protected double CalSideCoefficient(HYTube pre, HYTube host, HYTube side)
        {
            if (pre == null || side == null)
            {
                return 0.0;
            }
            return Hydrokinetics.DistributaryCLR_90Circle_B(pre.Flow, pre.Size.Area, side.Flow, side.Size.Area);
        }

        public override void AttachResistanceToTube()
        {
            base.AttachResistanceToTube();
            HYTube side = GetSideTube();
            if (null != side)
            {
                side.AddAttachment(this, Name, SideCoefficient, 1);
            }
        }
    }
}
