/*
 * End device whose host is the nearest tube found by walking Previous. In Cal it records its
 * Resistance on that tube as an attachment.
 */
using WelviVio.Temp;
namespace WelviVio.MEP
{
    public class HYTerminal : HYComponent, IHasHostTube
    {
        #region IHasHostTube 成员

        public HYTube GetHostTube()
        {
            HYComponent tube = this.Previous;
            while (tube != null && !(tube is HYTube)) tube = tube.Previous;
            if (tube == null)
                return null;
            else return tube as HYTube;
        }

        #endregion

        /// <summary>
        /// 精确阻力
        /// </summary>
        public double Resistance { get; set; }
        /// <summary>
        /// 非标准
        /// </summary>
        public double PressureDrop { get; set; }
        /// <summary>
        /// 自由出口
        /// </summary>
        public double DynamicPressure { get; set; }

        /// <summary>
        /// Left empty so a terminal's assigned Flow is kept; the base version would reset it to 0
        /// because a terminal has no children.
        /// </summary>
        public override void AllocateFlow()
        {

        }
        public override void Cal(HYSystemOption op)
        {
            base.Cal(op);

            this.AttachResistanceToTube();
        }

        /// <summary>
        /// 将自身阻力添加到上游管段。
        /// </summary>
        public virtual void AttachResistanceToTube()
        {
            var t = GetHostTube();
            if (t != null)
            {
                // Because this is a terminal, the tube sums the attachment as added pressure, not
                // as a coefficient.
                t.AddAttachment(this, this.Name, this.Resistance, 0);
            }
        }

    }
}
