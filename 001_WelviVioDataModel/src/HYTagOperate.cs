using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.LIB;

namespace WelviVio.DataModel
{
	/// <summary>
	/// 标注操作: tags duct terminals, pipes and ducts in the active view, and keeps the tag dialogs'
	/// settings (Data\HYTagSetting.xml, one element per dialog, a setting per attribute).
	/// Distances are given in millimetres.
	/// </summary>
	public class HYTagOperate
	{
		#region 字段面板
		private ExternalCommandData cmmData;
		private UIDocument uiDoc;
		private Document doc;
		private Selection sel;
		private View view;
		private string tagPath = Path.Combine(Product.DataLocation, "HYTagSetting.xml");
		public string imagePath = Path.Combine(Product.DataLocation, "TagImage") + Path.DirectorySeparatorChar;
		private XmlDocument xmlDoc = new XmlDocument();
		#endregion

		public HYTagOperate()
		{
			xmlDoc.Load(tagPath);
		}

		public HYTagOperate(ExternalCommandData exCommand) : this()
		{
			this.cmmData = exCommand;
			this.uiDoc = cmmData.Application.ActiveUIDocument;
			this.doc = uiDoc.Document;
			this.sel = uiDoc.Selection;
			this.view = doc.ActiveView;
		}

		#region 标注设置
		/// <summary>
		/// 读取设置: null when the element or the attribute is not in the file.
		/// </summary>
		public string GetNodeValue(string nodeName, string attName)
		{
			XmlElement node = xmlDoc.DocumentElement.SelectSingleNode(nodeName) as XmlElement;
			if (node == null || !node.HasAttribute(attName))
			{
				return null;
			}
			return node.GetAttribute(attName);
		}

		public void SetNodeValue(string nodeName, string attName, string value)
		{
			XmlElement node = xmlDoc.DocumentElement.SelectSingleNode(nodeName) as XmlElement;
			if (node == null)
			{
				node = (XmlElement)xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement(nodeName));
			}
			node.SetAttribute(attName, value);
		}

		public void SaveXml()
		{
			xmlDoc.Save(tagPath);
		}
		#endregion

		#region 风口标注
		/// <summary>
		/// 标注一个风口: the picked duct terminal is tagged at its insertion point, with the tag
		/// type that shows the air flow when isHaveFlow.
		/// </summary>
		public void MarkTerminalTag(bool isHaveFlow)
		{
			Reference reference = sel.PickObject(ObjectType.Element, new CategorySelectionFilter(BuiltInCategory.OST_DuctTerminal), "请选择要标注的风口");
			Element terminal = doc.GetElement(reference);
			XYZ point = ((LocationPoint)terminal.Location).Point;
			IndependentTag tag = doc.Create.NewTag(view, terminal, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, point);
			SetTagType(tag, isHaveFlow ? "风口风量标注" : "风口标注");
		}
		#endregion

		#region 水管标注
		/// <summary>
		/// 单管标注: the picked pipe gets one tag at its middle, offset from it by tagDis.
		/// </summary>
		public void MarkSinglePipe(string tagName, double tagDis)
		{
			Pipe pipe = doc.GetElement(sel.PickObject(ObjectType.Element, new CategorySelectionFilter(BuiltInCategory.OST_PipeCurves), "请选择要标注的水管")) as Pipe;
			Line line = (Line)((LocationCurve)pipe.Location).Curve;
			CreatPipeTag(pipe, tagName, line.Evaluate(0.5, true) + OffsetOf(line, tagDis));
		}

		/// <summary>
		/// 自动标注: each picked pipe gets a tag every markDistance of its length (at least one),
		/// each in the middle of its stretch and offset from the pipe by tagDis.
		/// </summary>
		public void MarkAutoPipe(string tagName, double tagDis, double markDistance)
		{
			IList<Reference> references = sel.PickObjects(ObjectType.Element, new CategorySelectionFilter(BuiltInCategory.OST_PipeCurves), "请选择要标注的水管");
			foreach (Reference reference in references)
			{
				Pipe pipe = doc.GetElement(reference) as Pipe;
				Line line = (Line)((LocationCurve)pipe.Location).Curve;
				int count = Math.Max(1, (int)(line.Length * 304.8 / markDistance));
				for (int i = 0; i < count; i++)
				{
					CreatPipeTag(pipe, tagName, line.Evaluate((i + 0.5) / count, true) + OffsetOf(line, tagDis));
				}
			}
		}

		/// <summary>
		/// 多管标注: the picked pipes are tagged in a column that starts at the picked point and
		/// goes up the view, tagDis apart, nearest pipe first; with isHaveSlash each pipe gets a
		/// slash where the column's line crosses it.
		/// </summary>
		public void MarkMultiplyPipe(string tagName, double tagDis, bool isHaveSlash)
		{
			IList<Reference> references = sel.PickObjects(ObjectType.Element, new CategorySelectionFilter(BuiltInCategory.OST_PipeCurves), "请选择要标注的水管");
			XYZ basePoint = sel.PickPoint("请选择标注位置");
			List<Pipe> pipes = references.Select(r => doc.GetElement(r) as Pipe)
				.OrderBy(p => ((LocationCurve)p.Location).Curve.Distance(basePoint)).ToList();
			double step = tagDis / 304.8;
			for (int i = 0; i < pipes.Count; i++)
			{
				CreatPipeTag(pipes[i], tagName, basePoint + view.UpDirection * (step * i));
				if (isHaveSlash)
				{
					Line line = (Line)((LocationCurve)pipes[i].Location).Curve;
					XYZ cross = line.Project(basePoint).XYZPoint;
					XYZ slash = (line.Direction + line.Direction.CrossProduct(XYZ.BasisZ)).Normalize() * (step / 4);
					doc.Create.NewDetailCurve(view, Line.CreateBound(cross - slash, cross + slash));
				}
			}
		}

		private IndependentTag CreatPipeTag(Pipe pipe, string tagName, XYZ point)
		{
			IndependentTag tag = doc.Create.NewTag(view, pipe, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, point);
			SetTagType(tag, tagName);
			return tag;
		}

		/// <summary>
		/// The plan offset of a tag from a pipe: tagDis to the left of its direction.
		/// </summary>
		private XYZ OffsetOf(Line line, double tagDis)
		{
			return XYZ.BasisZ.CrossProduct(line.Direction).Normalize() * (tagDis / 304.8);
		}
		#endregion

		#region 风管标注
		/// <summary>
		/// 风管标注: by hand one picked duct is tagged at its middle; automatically (isAuto) each
		/// picked duct every markDistance of its length (at least once), in the middle of each
		/// stretch. There each tag type of tagNames gives one tag, the first tagDis to the left of
		/// the duct (on it for the style 管线中) and each next one tagDis further; the leader styles
		/// (引出线…, 引线…) draw a leader.
		/// </summary>
		public void MarkDuct(List<string> tagNames, string style, bool isAuto, double tagDis, double markDistance)
		{
			CategorySelectionFilter filter = new CategorySelectionFilter(BuiltInCategory.OST_DuctCurves);
			IList<Reference> references = isAuto ? sel.PickObjects(ObjectType.Element, filter, "请选择要标注的风管")
				: new List<Reference> { sel.PickObject(ObjectType.Element, filter, "请选择要标注的风管") };
			bool hasLeader = !style.StartsWith("管线");
			double firstDis = style == "管线中" ? 0 : tagDis;
			foreach (Reference reference in references)
			{
				Element duct = doc.GetElement(reference);
				Line line = (Line)((LocationCurve)duct.Location).Curve;
				int count = isAuto ? Math.Max(1, (int)(line.Length * 304.8 / markDistance)) : 1;
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < tagNames.Count; j++)
					{
						XYZ point = line.Evaluate((i + 0.5) / count, true) + OffsetOf(line, firstDis + j * tagDis);
						IndependentTag tag = doc.Create.NewTag(view, duct, hasLeader, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, point);
						SetTagType(tag, tagNames[j]);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// 设置标注类型: the tag takes the tag type of that name when the document holds one,
		/// else it keeps the category's default.
		/// </summary>
		private void SetTagType(IndependentTag tag, string tagName)
		{
			FamilySymbol symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
				.FirstOrDefault(s => s.Name == tagName);
			if (symbol != null)
			{
				tag.ChangeTypeId(symbol.Id);
			}
		}

		private class CategorySelectionFilter : ISelectionFilter
		{
			private BuiltInCategory category;

			public CategorySelectionFilter(BuiltInCategory category)
			{
				this.category = category;
			}

			public bool AllowElement(Element elem)
			{
				return elem.Category != null && elem.Category.Id.IntegerValue == (int)category;
			}

			public bool AllowReference(Reference reference, XYZ position)
			{
				return false;
			}
		}
	}
}
