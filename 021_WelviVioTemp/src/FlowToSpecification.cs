/*
 * Pairs a flow value with the pipe specification and size status chosen for it.
 * FlowToSpecification orders by Flow with a 1e-8 tolerance. FlowToSpecifications keeps these
 * records in a SortedSet, which treats a record within tolerance of an existing one as a duplicate
 * and does not add it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelviVio.LIB;

namespace WelviVio.Temp
{
	/// <summary>
	/// 流量计算结果与规格结果对应
	/// </summary>
	class FlowToSpecification : IComparable
	{
		public static bool FlowEqual(double flow1, double flow2)
		{
			return WelviVio.MEP.HYMathUtility.IsEqual(flow1, flow2, 0.00000001);
		}

		/// <summary>
		/// 流量
		/// </summary>
		public double Flow { get; set; }

		/// <summary>
		/// 规范情况
		/// </summary>
		public PipeSizeStatus Status { get; set; }

		/// <summary>
		/// 规格
		/// </summary>
		public HYPipeSpecification Specification { get; set; }

		/// <summary>
		/// 比较对象
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			if (obj == null || !(obj is FlowToSpecification))
			{
				// A null or foreign object sorts before this one.
				return 1;
			}
			FlowToSpecification flowToSpecification = obj as FlowToSpecification;
			if (FlowEqual(this.Flow, flowToSpecification.Flow))
			{
				return 0;
			}
			if (!(this.Flow < flowToSpecification.Flow))
			{
				return 1;
			}
			return -1;
		}
	}

	class FlowToSpecifications : SortedSet<FlowToSpecification>
	{
		public FlowToSpecification GetSpecification(double flow)
		{
			// Scans linearly with the same tolerance as CompareTo and gives null when no record
			// matches, which callers take as "not sized yet".
			var result = from sp in this where FlowToSpecification.FlowEqual(sp.Flow, flow) select sp;
			if (result == null || result.Count() == 0)
			{
				return null;
			}
			return result.First();
		}
	}
}
