/*
 * Shared string constants in two groups, one prefixed ColName_ and one prefixed xmlAtt_, where
 * each value spells its own suffix (ColName_Cofficient holds "Cofficient"). Because they are
 * const, C# compiles the values into every place that reads them, so a renamed value takes effect
 * elsewhere only after that code is rebuilt.
 */
using System;
using System.Windows.Forms;


namespace WelviVio.Temp
{
	/// <summary>
	/// 属性定义
	/// </summary>
	class Defines
	{
		public const string ColName_Status = "Status";
		public const string ColName_Node = "Node";
		public const string ColName_Index = "Index";
		public const string ColName_Section = "Section";
		public const string ColName_Flow = "Flow";
		public const string ColName_AdditionalFlow = "AdditionalFlow";	//附加的流量
		public const string ColName_DN = "DN";
		public const string ColName_Diameter = "Diameter";
		public const string ColName_Velocity = "Velocity";
		public const string ColName_Length = "Length";
		public const string ColName_R = "R";
		public const string ColName_PL = "PL";
		public const string ColName_Cofficient = "Cofficient";
		public const string ColName_PJ = "PJ";
		public const string ColName_P = "P";
		public const string ColName_FZP = "FZP";
		public const string ColName_ZYP = "ZYP";
		public const string ColName_Dif = "Dif";

		public const string xmlAtt_Name = "Name";
		public const string xmlAtt_Header = "Header";
		public const string xmlAtt_Width = "Width";
		public const string xmlAtt_Visible = "Visible";
	}
}
