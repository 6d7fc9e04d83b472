/*
 * Fitting between tube segments. It takes its size from the nearest tube found by following Next.
 * In Cal it works out its coefficient and records it on that tube as an attachment keyed by its
 * Id. GetPreviousTube walks the other way through Previous.
 */
using WelviVio.Temp;
namespace WelviVio.MEP
{
    /// <summary>
    /// 管件
    /// </summary>
    public class HYFitting : HYComponent, IHasHostTube, IUpdateByHost
    {
        protected HYTubeSize m_Size2;
        public double Angle { get; set; }

        public double Coefficient { get; set; }
        public HYTubeSize Size2
        {
            get { return m_Size2; }
            set
            {
                m_Size2 = value;
            }
        }
        /// <summary>
        /// Only part 0 is stored here; other part indices are ignored unless a subclass overrides
        /// this.
        /// </summary>
        public virtual void SetCoeffient(double coef, int partIndex)
        {
            if (partIndex == 0)
                this.Coefficient = coef;
        }

        public HYTube GetPreviousTube()
        {
            HYComponent tube = this.Previous;
            while (tube != null && !(tube is HYTube)) tube = tube.Previous;
            if (tube == null)
                return null;
            else return tube as HYTube;
        }
        /// <summary>
        /// 获取主送风或回风管道
        /// </summary>
        /// <returns></returns>
        public HYTube GetHostTube()
        {
            // Skips non-tube components until a tube or the end of the chain.
            var tube = this.Next;
            while (tube != null && !(tube is HYTube)) tube = tube.Next;
            if (tube == null)
                return null;
            return tube as HYTube;
        }

        /// <summary>
        /// 使管件的截面尺寸等于宿主管段的尺寸
        /// </summary>
        public virtual void UpdateSize()
        {
            HYTube t = this.GetHostTube();
            if (null != t)
            {
                m_Size = t.Size;
            }
        }
        /// <summary>
        /// The coefficient must be worked out before it is attached, or the tube would receive the
        /// old value.
        /// </summary>
        public override void Cal(HYSystemOption op)
        {
            base.Cal(op);
            this.CalCoefficient();
            this.AttachResistanceToTube();
        }

        public virtual void CalCoefficient()
        {

        }

        public virtual void AttachResistanceToTube()
        {
            HYTube t = GetHostTube();
            if (t != null)
            {
                t.AddAttachment(this, this.Name, this.Coefficient, 0);
            }
        }
    }
}
