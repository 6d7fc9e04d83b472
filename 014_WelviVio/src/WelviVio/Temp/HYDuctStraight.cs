/*
 * Models a straight duct run in the HYPipeline chain. Its cross-section is an HYDuctSpecification
 * held in the inherited m_Section, and the shape and size properties forward to it. Tapers
 * attached through AddTaper are kept sorted and are included in the traversals: RebuildIndex
 * numbers them right after this run, and ReAllocateFlow adds their flows onto this run's flow.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.Temp
{
    /// <summary>
    /// 直段
    /// </summary>
    public class HYDuctStraight : HYPipeline
    {
        /// <summary>
        /// These accessors require m_Section to hold an HYDuctSpecification. Otherwise the as-cast
        /// yields null and the member access throws NullReferenceException.
        /// </summary>
        public HYShapeProfile Shape
        {
            get
            {
                return (m_Section as HYDuctSpecification).Shape;
            }
            set
            {
                (m_Section as HYDuctSpecification).Shape = value;
            }
        }
        public string ShapeString
        {
            get
            {
                return (m_Section as HYDuctSpecification).ShapeString;
            }
        }
        public int Width
        {
            get
            {
                return (m_Section as HYDuctSpecification).Width;
            }
            set
            {
                (m_Section as HYDuctSpecification).Width = value;
            }
        }
        public int Height
        {
            get
            {
                return (m_Section as HYDuctSpecification).Height;
            }
            set
            {
                (m_Section as HYDuctSpecification).Height = value;
            }
        }
        public int Diameter
        {
            get
            {
                return (m_Section as HYDuctSpecification).Diameter;
            }
            set
            {
                (m_Section as HYDuctSpecification).Diameter = value;
            }
        }

        /// <summary>
        /// This set stays null until the first AddTaper, so Tapers can return null. Taper order
        /// follows HYDuctTaper's default comparison.
        /// </summary>
        private SortedSet<HYDuctTaper> m_tapers;

        public bool IsLinkTerminal
        {
            get
            {
                return this.Next != null && this.Next is HYDuctTerminal;
            }
        }

        public HYDuctStraight()
            : base()
        {
            Name = "管段";
            // A new run starts with a rectangular section, with 800 and 320 as its two size
            // arguments.
            m_Section = new HYDuctSpecification(HYShapeProfile.Rectangular, 800, 320);
        }

        /// <summary>
        /// Returns true even when the set already holds an equal taper and Add leaves this one out.
        /// Previous and Place are set on the passed taper either way.
        /// </summary>
        public bool AddTaper(HYDuctTaper taper)
        {
            if (m_tapers == null)
            {
                m_tapers = new SortedSet<HYDuctTaper>();
            }
            m_tapers.Add(taper);
            taper.Previous = this;
            taper.Place = Down(Place);
            return true;
        }

        public bool HasTaper
        {
            get
            {
                return m_tapers != null && m_tapers.Count > 0;
            }
        }

        public ICollection<HYDuctTaper> Tapers
        {
            get
            {
                return m_tapers;
            }
        }

        /// <summary>
        /// The ref counter carries on from the base numbering through each taper in sorted order,
        /// so the tapers get the indices directly after this run.
        /// </summary>
        public override void RebuildIndex(ref int index)
        {
            base.RebuildIndex(ref index);
            if (HasTaper)
            {
                foreach (HYDuctTaper item in m_tapers)
                {
                    item.RebuildIndex(ref index);
                }
            }
        }

        /// <summary>
        /// Flow ends as the base result plus each taper's recomputed Flow. For example, a base
        /// result of 100 with tapers of 30 and 20 gives 150.
        /// </summary>
        public override void ReAllocateFlow()
        {
            base.ReAllocateFlow();
            
            double extra = 0;
            if (HasTaper)
            {
                foreach (HYDuctTaper item in m_tapers)
                {
                    item.ReAllocateFlow();
                    extra += item.Flow;
                }
            }
            Flow += extra;
        }

        protected void ReCalCoefficient()
        {
            m_Coefficient = 0;
        }

        public override void Cal(HYSystemOption option)
        {
            base.Cal(option);
        }
    }
}
