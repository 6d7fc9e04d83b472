/*
 * Extends the tee with a second side branch. It finds that branch's first tube by walking
 * component links from Side2, refreshes the branch size from that tube, and computes the branch
 * coefficient from the previous, host and branch tubes. It then attaches the coefficient to the
 * branch tube under part index 2.
 */
using System;

namespace WelviVio.MEP
{
    public class HYCross : HYTee
    {
        protected HYTubeSize m_Side2Size;
        public Double Side2Angle { get; set; } = 0;
        // 分支管系数
        public double Side2Coefficient { get; set; } = 0;

        public HYTubeSize Side2Size
        {
            get
            {
                return m_Side2Size;
            }
            set
            {
                m_Side2Size = value;
            }
        }
        /// <summary>
        /// Follows Next from Side2 until the first HYTube and returns null if the chain ends before
        /// one is found.
        /// </summary>
        public HYTube GetSide2Tube()
        {
            HYComponent hyc = Side2;
            while(hyc != null && !(hyc is HYTube))
            {
                hyc = hyc.Next;
            }
            if(hyc==null)
            {
                return null;
            }
            else
            {
                return hyc as HYTube;
            }
        }
        /// <summary>
        /// When no side-2 tube is found, m_Side2Size keeps its previous value.
        /// </summary>
        public override void UpdateSize()
        {
            base.UpdateSize();
            HYTube s2t = GetSide2Tube();
            if(s2t!=null)
            {
                m_Side2Size = s2t.Size;
            }
        }
        /// <summary>
        /// Part index 2 selects the second side branch, and any other index falls through to the
        /// base class.
        /// </summary>
        public override void SetCoeffient(double coef, int partIndex)
        {
            if(2 == partIndex)
            {
                Side2Coefficient = coef;
                return;
            }
            base.SetCoeffient(coef, partIndex);
        }

        public override void CalCoefficient()
        {
            base.CalCoefficient(); // 总管和主管系数
            HYTube pre = GetPreviousTube();
            HYTube host = GetHostTube();
            HYTube side2 = GetSide2Tube();

            // side2 may be null here and is passed on unchanged.
            Side2Coefficient = CalSideCoefficient(pre, host,side2);
        }



        public override void AttachResistanceToTube()
        {
            base.AttachResistanceToTube(); // 总管和主管
            HYTube side2 = GetSide2Tube();
            if (null != side2)
            {
                // Index 2 marks the second side branch, matching the routing in SetCoeffient.
                side2.AddAttachment(this, Name, Side2Coefficient, 2);
            }
        }
    }
}
