/*
 * Sizes and checks a pipe system. Design picks a section for each straight pipe by velocity, load
 * or specific friction loss, and shares a FlowToSpecifications cache so pipes with equal flow (or
 * load) get the same section and status; it then runs Check. Check computes velocities, then
 * attached objects, then straight pipes, then branches, and rates each branch against the branch
 * with the greatest resistance. SystemType is stored as an integer XML attribute beside the base
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelviVio.LIB;
using WelviVio.Temp;
using System.Xml.Linq;

namespace WelviVio.Temp
{
	public class HYPipeSystem : HYSystem
	{
		/// <summary>
		/// 管道系统类型：给水 回水 冷凝泵回水
		/// </summary>
		public enum PipeSystemType
		{
			Supply,		//给水
			Return,		//回水
			Condensation//冷凝泵回水
		}

		/// <summary>
		/// 管道系统类型
		/// </summary>
		public PipeSystemType SystemType { get; set; }

		public HYPipeSystem()
		{
			Name = "示例水系统";
			SystemType = PipeSystemType.Supply;
		}

		/// <summary>
		/// 输出xml
		/// </summary>
		public override void WriteXml(XElement xe)
		{
			// SystemType is written as its integer value, so reordering the enum members changes
			// what saved files mean.
			base.WriteXml(xe);

			// 管道系统类型
			xe.SetAttributeValue("SystemType", (int)SystemType);
		}
		/// <summary>
		/// 读xml
		/// </summary>
		public override void ReadXml(XElement xe)
		{
			// The default 0 passed here corresponds to Supply, the first member.
			base.ReadXml(xe);

			// 管道系统类型
			SystemType = (PipeSystemType)xe.GetIntAttribute("SystemType", 0);
		}

		

		// 根据流速设计计算
		private bool DesignByVelocity(HYPipeSystemOption option, HYPipeSpecifications Specs, FlowToSpecifications flowToSpecs)
		{
			// 管道各流量的流速都大于指定的流速,按该流速选择的管径
			var straights = m_Objects.Where(pl => pl is HYPipeStraight).OrderBy(pl => pl.Flow);
			// Pipes run in ascending flow; the first pipe of each distinct flow fills the cache,
			// and later equal-flow pipes copy that result.
			foreach (HYPipeStraight s in straights)
			{
				FlowToSpecification map = flowToSpecs.GetSpecification(s.Flow);
				if (map != null)
				{
					s.Section = map.Specification;
					s.Status = map.Status;
				}
				else
				{
					HYPipeSpecification spec = new HYPipeSpecification();
					// The out value replaces the placeholder above; a false result still assigns
					// the spec, marked Unsuitable.
					bool isOk = Specs.SelectSpecificationByVelocity(s.Flow, out spec);
					s.Section = spec;
					s.Status = isOk ? PipeSizeStatus.Suitable : PipeSizeStatus.Unsuitable;
					flowToSpecs.Add(new FlowToSpecification()
					{
						Flow = s.Flow,
						Specification = spec,
						Status = s.Status
					});
				}
			}

			return true;
		}

		// 按照计算流量不大于负荷计算
		private bool DesignByLoad(HYPipeSystemOption option, HYPipeSpecifications Specs,
			FlowToSpecifications flowToSpecs)
		{
			// Same scheme as DesignByVelocity but keyed on Load, so the cache's Flow field holds
			// load values here.
			var straights = m_Objects.Where(pl => pl is HYPipeStraight).OrderBy(pl => (pl as HYPipeStraight).Load);
			foreach (HYPipeStraight s in straights)
			{
				FlowToSpecification map = flowToSpecs.GetSpecification(s.Load);
				if (map != null)
				{
					s.Section = map.Specification;
					s.Status = map.Status;
				}
				else
				{
					HYPipeSpecification spec = new HYPipeSpecification();
					bool isOk = Specs.SelectSpecificationByLoad(s.Load, out spec);
					s.Section = spec;
					s.Status = isOk ? PipeSizeStatus.Suitable : PipeSizeStatus.Unsuitable;
					flowToSpecs.Add(new FlowToSpecification()
					{
						Flow = s.Load,
						Specification = spec,
						Status = s.Status
					});
				}
			}

			return true;
		}
		// 按照比摩阻设计
		private bool DesignByRm(HYPipeSystemOption option, HYPipeSpecifications Specs, FlowToSpecifications flowToSpecs)
		{
			// 落在范围内的选择最近的，否则选择最接近的
			var straights = m_Objects.Where(pl => pl is HYPipeStraight).OrderBy(pl => pl.Flow);
			foreach (HYPipeStraight s in straights)
			{
				FlowToSpecification map = flowToSpecs.GetSpecification(s.Flow);
				if (map != null)
				{
					s.Section = map.Specification;
					s.Status = map.Status;
				}
				else
				{
					// 比摩阻在指定范围最近的或者最接近的管径
					double minDistance = Double.MaxValue;
					HYPipeSpecification res = null;

					// 循环所有的管道规格
					bool isFound = false;
					// Each trial sets Section and velocity on s itself, so a match breaks with s
					// already holding that spec. Otherwise the spec whose Rm lies nearest its
					// range is kept; for example, distances 30, 12 and 20 choose the second spec.
					foreach (HYPipeSpecification spec in Specs)
					{
						// 计算s的比摩阻  管道横截面积是用s规格计算,RM是与规格spec无关的
						s.Section = spec;

						// 计算流速
						s.CalVelocity();
						double rm = s.CalRm(option);

						// 在范围内 不大于上限也不小于下限  给出合理，并退出
						if (spec.RmRange.Contains(rm))
						{
							s.Status = PipeSizeStatus.Suitable;
							isFound = true;
							break;
						}
						double distance = spec.RmRange.GetMinDistance(rm);
						// The strict comparison means a tie keeps the earlier spec.
						if (minDistance > distance)
						{
							minDistance = distance;
							res = spec;
						}
					}
					if (!isFound)
					{
						s.Section = res;
						s.Status = PipeSizeStatus.Unsuitable;
					}
					// s.Section is now either the matching spec or the closest one, and that is
					// what the cache stores.
					flowToSpecs.Add(new FlowToSpecification()
					{
						Flow = s.Flow,
						Specification = s.Section,
						Status = s.Status
					});
				}
			}
			return true;
		}
		#region 接口

		/// <summary>
		/// 管道水系统设计：
		/// 1 按设计规范规定的流速范围的上限进行初选管径
		/// 2 校核
		/// </summary>
		/// <param name="option">设计选项</param>
		/// <param name="Specs">管线规格范围：已经排序了</param>
		/// <returns></returns>
		public bool Design(HYPipeSystemOption option, HYPipeSpecifications Specs)
		{
			// Each call starts with a fresh cache, so only pipes within this run share results.
			var flowToSpecs = new FlowToSpecifications();
			switch (option.Method)
			{
				case HYPipeSystemOption.CalMethod.ByVelocity:
					DesignByVelocity(option, Specs, flowToSpecs);
					break;

				case HYPipeSystemOption.CalMethod.ByRm:
					DesignByRm(option, Specs, flowToSpecs);
					break;

				case HYPipeSystemOption.CalMethod.ByLoad:
					DesignByLoad(option, Specs, flowToSpecs);
					break;
			}

			// The result comes from Check, not from the sizing step, and Check as written returns
			// true.
			return Check(option);
		}

		/// <summary>
		/// 重新计算附属装置阻力
		/// </summary>
		/// <param name="option"></param>
		public void CalAttachedObjects(HYPipeSystemOption option)
		{
			// Everything that is not a pipeline, meaning the fittings and other elements, is
			// recalculated.
			var all = from att in m_Objects where !(att is HYPipeline) select att;
			foreach (HYMEPObject item in all)
			{
				item.Cal(option);
			}
		}

		/// <summary>
		/// 校核：检查设计结果在指定条件下是否合理
		/// </summary>
		/// <param name="option"></param>
		/// <returns></returns>
		public bool Check(HYPipeSystemOption option)
		{
			List<HYPipeline> pipelines;
			GetAllPipelines(out pipelines);

			// 计算直管管段
			foreach (HYPipeline item in pipelines)
			{
				// Velocities for every pipeline are computed before attached objects and the
				// straight-pipe Cal run.
				item.CalVelocity();
			}

			// 计算管件以及其他元素阻力
			CalAttachedObjects(option);

			foreach (HYPipeline item in pipelines)
			{
				HYPipeStraight st = item as HYPipeStraight;
				st.Cal(option);
			}

			// 计算支路
			foreach (HYBranch item in m_Branches)
			{
				item.Cal();
			}

			// 计算各支路的阻力和不平衡率
			HYBranch maxResistanceBranch = GetMaxResistanceBranch();
			foreach (HYBranch item in m_Branches)
			{
				item.CalUnbalanceRate(maxResistanceBranch.Resistance);
			}
			return true;
		}
		#endregion
	}
}
