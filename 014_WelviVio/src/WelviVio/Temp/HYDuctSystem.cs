/*
 * Sizes and checks a duct system. Design refreshes flows from the root, then walks straight ducts
 * from smallest to largest flow. For each one it picks a design velocity by branch place and a
 * section, either from a rectangular standard table through a per-place cache of flow-to-section
 * results, or from the round table. Check then computes velocities, runs attached-object, pipeline
 * and branch calculations, and rates each branch's imbalance against the branch with the greatest
 * resistance.
 */
using WelviVio.LIB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace WelviVio.Temp
{
    /// <summary>
    /// 系统
    /// </summary>
    public class HYDuctSystem : HYSystem
    {
        /// <summary>
        /// 是否是合流风系统;
        /// </summary>
        public bool IsConfluence { get; set; }

        public HYDuctSystem()
        {
            this.Name = "示例风系统";
            this.IsConfluence = false;
        }

        public override void WriteXml(XElement xe)
        {
            base.WriteXml(xe);
            xe.SetAttributeValue("IsConfluence", this.IsConfluence);
        }

        public override void ReadXml(XElement xe)
        {
            base.ReadXml(xe);
            this.IsConfluence = XElementExterns.ToBool(xe, "IsConfluence", false);
        }

        /// <summary>
        /// Maps a straight's place to the option's velocity; any place other than Main, Side or
        /// SideSide falls back to the main velocity.
        /// </summary>
        private double GetDesignVelocity(HYDuctStraight straight, HYDuctSystemOption option)
        {
            switch (straight.Place)
            {
                case HYMEPObject.BranchPlace.Main:
                    return option.DesignVelocity_Main;
                case HYMEPObject.BranchPlace.Side:
                    return option.DesignVelocity_Side;
                case HYMEPObject.BranchPlace.SideSide:
                    return option.DesignVelocity_SideSdie;
            }
            return option.DesignVelocity_Main;
        }

        public bool Design(HYDuctSystemOption option,HYDuctSpecifications mainSpecs,
            HYDuctSpecifications sideSpecs,HYDuctSpecifications roundSpecs)
        {
            // Flows are redistributed before sizing because the sort below and each section choice
            // both read each straight's Flow.
            m_RootObject.ReAllocateFlow();

            FlowToSpecifications mainFtss=new FlowToSpecifications();
            FlowToSpecifications sideFtss=new FlowToSpecifications();
            // Each place gets its own cache, so a section chosen for main ducts never limits side
            // or side-side ducts; side and side-side share the side table but keep separate
            // caches.
            FlowToSpecifications sideSideFtss=new FlowToSpecifications();


            // Ascending flow order matters: each cache only grows, and CalSection can then limit
            // later choices to sections larger than the largest one already cached.
            IOrderedEnumerable<HYMEPObject> straights = from pl in m_Objects
                                                        where pl is HYDuctStraight
                                                        orderby pl.Flow
                                                        select pl;
            foreach (HYDuctStraight straight in straights)
            {
                double duct_dv = GetDesignVelocity(straight, option);
                // This default is kept when the shape is neither rectangular nor round, so such
                // straights receive 800 by 320.
                HYDuctSpecification duct_ds = new HYDuctSpecification(HYShapeProfile.Rectangular,800,320);

               //矩形风管
               if (HYShapeProfile.Rectangular == straight.Shape)
               {
                   HYDuctSpecifications aimSpecs=null;
                   FlowToSpecifications aimFtss=null;
                   switch (straight.Place)
                   {
                       case HYMEPObject.BranchPlace.Side:
                           aimSpecs = sideSpecs;
                           aimFtss = sideFtss;
                           break;
                       case HYMEPObject.BranchPlace.SideSide:
                           aimSpecs = sideSpecs;
                           aimFtss = sideSideFtss;
                           break;
                       default:
                           aimSpecs = mainSpecs;
                           aimFtss = mainFtss;
                           break;
                   }
                   duct_ds = CalSection(straight.Flow, duct_dv, aimSpecs, aimFtss);
               }
               else if(straight.Shape==HYShapeProfile.Round)
               {
                   duct_ds = roundSpecs.SelectSectionByVelocity(straight.Flow, duct_dv);
               }
               straight.Width = duct_ds.Width;
               straight.Diameter = duct_ds.Diameter;
               straight.Height = duct_ds.Height;
            }
            return Check(option);
        }

        /// <summary>
        /// 计算附属部件
        /// </summary>
        /// <param name="option"></param>
        public void CalAttachedObjects(HYDuctSystemOption option)
        {
            // Every object that is not an HYPipeline calculates itself with the option.
            IEnumerable<HYMEPObject> attachedObjects = from att in m_Objects
                                                       where !(att is HYPipeline)
                                                       select att;
            foreach (HYMEPObject attached in attachedObjects)
            {
                attached.Cal(option);
            }
        }

        /// <summary>
        /// The order matters: velocities first; then attached objects, which, as HYDuctTerminal.Cal
        /// shows, add themselves to their host pipeline; then each pipeline's own calculation; then
        /// branch totals; then imbalance against the highest-resistance branch. Every pipeline is
        /// cast to HYDuctStraight, so the pipelines must all be duct straights. The method always
        /// returns true.
        /// </summary>
        public bool Check(HYDuctSystemOption option)
        {
            List<HYPipeline> ductstraights;
            GetAllPipelines(out ductstraights);

            foreach (HYPipeline straight in ductstraights)
            {
                HYDuctStraight ducts=straight as HYDuctStraight;
                ducts.CalVelocity();    
            }
            CalAttachedObjects(option);

            foreach (HYPipeline straight in ductstraights)
            {
                HYDuctStraight ducts=straight as HYDuctStraight;
                ducts.Cal(option);
            }

            foreach (HYBranch branch in m_Branches)
            {
                branch.Cal();
            }
            HYBranch maxResBranch = GetMaxResistanceBranch();
            foreach (HYBranch branch in m_Branches)
            {
                branch.CalUnbalanceRate(maxResBranch.Resistance);
            }
            return true;
        }
        /// <summary>
        /// 计算截面
        /// </summary>
        /// <param name="flow"></param>
        /// <param name="designVelocity"></param>
        /// <param name="sections"> 所有标准截面， 或者如果有某个流量相同的管段已经计算过，那么就选取截面大于这个相同流量截面的尺寸，
        /// 这样就加快了计算速度。 </param>
        /// <param name="flowToSpecs">流量截面表。缓存目前已经计算过的流量截面。</param>
        /// <returns></returns>
        private HYDuctSpecification CalSection(double flow, double designVelocity, HYDuctSpecifications sections, FlowToSpecifications flowToSpecs)
        {
            // A cached entry whose flow matches under FlowEqual (tolerance 0.1) is reused as it
            // is.
            HYDuctSpecification ds = flowToSpecs.GetSpecification(flow);

            if (ds != null)
                return ds;
            HYDuctSpecifications section = new HYDuctSpecifications();

            // Once entries are cached, only sections greater than the one stored for the largest
            // cached flow remain candidates. For example, after 1000 has been mapped, a flow of
            // 1500 is sized only from larger sections, which keeps sizes non-decreasing along the
            // sorted walk.
            if (flowToSpecs.Count > 0)
            {
                HYDuctSpecification dsMax = flowToSpecs.Max.Specification;
                section.UnionWith(from pair in sections
                                  where pair > dsMax
                                  select pair);
            }
            else
            {
                section.UnionWith(sections);
            }
            ds = section.SelectSectionByVelocity(flow, designVelocity);
            // The new pair is cached, and because the set compares by flow, later flows within
            // tolerance map to it.
            flowToSpecs.Add(new FlowToSpecification { Flow = flow, Specification = ds });
            return ds;
        }

        public void Update()
        {
        }
    }
    class FlowToSpecification : IComparable
    {
        /// <summary>
        /// Two flows count as equal when HYMathUtility.IsEqual accepts them with tolerance 0.1;
        /// this equality also drives CompareTo.
        /// </summary>
        public static bool FlowEqual(double flow1, double flow2)
        {
            return WelviVio.MEP.HYMathUtility.IsEqual(flow1, flow2, 0.1);
        }
        /// <summary>
        /// 流量
        /// </summary>
        public double Flow{get;set;}

        public double DesignVelocity { get; set; }
        
        public HYDuctSpecification Specification
        {
            get;set;
        }

        /// <summary>
        /// Orders by Flow but returns 0 for flows that are equal within tolerance, so the SortedSet
        /// treats them as one element and does not add the second; this object compares greater
        /// than null or any other type.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null || !(obj is FlowToSpecification))
            {
                return 1;
            }
            FlowToSpecification flowToSpec = obj as FlowToSpecification;
            if (FlowToSpecification.FlowEqual(Flow, flowToSpec.Flow))
            {
                return 0;
            }
            else if (Flow < flowToSpec.Flow)
            {
                return -1;
            }
            return 1;
        }
    }
    class FlowToSpecifications : SortedSet<FlowToSpecification>
    {
        public HYDuctSpecification GetSpecification(double flow)
        {
            foreach (FlowToSpecification fs in this)
            {
                if (FlowToSpecification.FlowEqual(fs.Flow, flow))
                {
                    return fs.Specification;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the specification of the largest cached flow strictly below the given flow, or
        /// null when none is below; with cached flows 500 and 900, a flow of 800 gives 500's
        /// section.
        /// </summary>
        public HYDuctSpecification GetMaxSpecifictaion(double flow)
        {
            var less = from fs in this
                       where fs.Flow < flow
                       orderby fs.Flow descending
                       select fs;
            if (less == null || less.Count() == 0)
            {
                return null;
            }
            return less.First().Specification;

        }
    }
}
