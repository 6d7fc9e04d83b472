/*
 * Each loop pass asks for two points, joins them with a bound line, and intersects that line with
 * the curves of walls and of elements in the Lines category. Only arcs and circles are tested, and
 * one intersection is kept per curve. The hits are sorted by distance from the first pick, and a
 * linear dimension is added between each consecutive pair. Cancelling a pick rolls back the open
 * transaction and ends the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Assist;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.DimensionModule
{
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Manual)]
	public class CmdArcDim : HYCommandManual
	{
		protected override Autodesk.Revit.UI.Result HYExcute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			UIApplication uiapp = commandData.Application;
			UIDocument uidoc = uiapp.ActiveUIDocument;
			Document doc = uidoc.Document;
			//得到View和GenLevel
			View viewP = doc.ActiveView;
			Level gl = viewP.GenLevel;

			XYZ p1 = null;
			XYZ p2 = null;

			while (true)
			{
				Transaction trans = new Transaction(doc, "create");
				trans.Start();

				
				try
				{
					p1 = uidoc.Selection.PickPoint("请选择一个点");
					p2 = uidoc.Selection.PickPoint("请选择第二个点");
				}
				catch (Exception ex)
				{
					trans.RollBack();
					break;
				}

				Line line = uiapp.Application.Create.NewLineBound(p1, p2);
				IntersectionResultArray results = null;



				List<Element> objs = new List<Element>();


				IList<Element> walls=null;
				try
				{
					// If collecting either category throws, that category simply adds nothing to
					// objs.
					walls = ElementFiltering.FindSpecialElements(doc, typeof(Wall), BuiltInCategory.OST_Walls);
					objs.AddRange(walls);
				}
				catch (Exception ex)
				{
					
				}

				IList<Element> details = null;
				try
				{
						
					details = ElementFiltering.FindSpecialElements(doc, typeof(CurveElement), BuiltInCategory.OST_Lines);
					objs.AddRange(details);
				}
				catch (Exception ex)
				{

				}

				List<XYZ> lstPoint = new List<XYZ>();
				
				ReferenceArray arrRefer = new ReferenceArray();
				// Only walls and model arcs are examined; any other element in objs is skipped.
				foreach (var item in objs)
				{
					if (item is Wall)
					{
						Wall wall = item as Wall;

						LocationCurve lc = wall.Location as LocationCurve;
						Curve c = lc.Curve;
						// IsCyclic limits the test to arcs and circles. Only the first
						// intersection is used, even if the line crosses a curve twice.
						if (c.IsCyclic)
						{
							line.Intersect(c, out results);
							if (results != null)
							{
								XYZ point = results.get_Item(0).XYZPoint;
								lstPoint.Add(point);
							}
						}
					}
					else if (item is ModelArc)
					{
						ModelArc wall = item as ModelArc;

						LocationCurve lc = wall.Location as LocationCurve;
						Curve c = lc.Curve;
						if (c.IsCyclic)
						{
							line.Intersect(c, out results);
							if (results != null)
							{
								XYZ point = results.get_Item(0).XYZPoint;
								lstPoint.Add(point);
							}
						}
					}
				}

				// With no hits an error dialog is shown, and the pass is rolled back before the
				// loop asks for points again.
				if (lstPoint.Count == 0)
				{
					TaskDialog.Show("错误", "没有相交的元素");	
					trans.RollBack();	
				}
				else
				{
					// Points are sorted along the line from the first pick before dimensioning. n
					// points give n−1 dimensions.
					lstPoint.Sort((a, b) => a.DistanceTo(p1).CompareTo(b.DistanceTo(p1)));
					for (int i = 0; i < lstPoint.Count - 1; i++)
					{
						CreateLinearDimension(doc, uiapp, lstPoint[i], lstPoint[i + 1]);
					}
					trans.Commit();
					lstPoint.Clear();
				}
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Draws a model line between the two points on a sketch plane whose normal is point1 ×
		/// point2, through point2. For example, (1,2,0) × (3,4,0) = (0,0,-2), a horizontal plane.
		/// The line's end references are dimensioned along a copy shifted +5 in Y, so
		/// (0,0,0)-(10,0,0) gives a dimension line from (0,5,0) to (10,5,0).
		/// </summary>
		public Dimension CreateLinearDimension(Document doc, UIApplication app, XYZ point1, XYZ point2)
		{
			XYZ s = point1;
			XYZ e = point2;
			Line line = app.Application.Create.NewLine(s, e, true);
			Plane plane = app.Application.Create.NewPlane(s.CrossProduct(e), e);
			SketchPlane sketchPlane = doc.Create.NewSketchPlane(plane);
			ModelCurve modelCurve = doc.Create.NewModelCurve(line, sketchPlane);

			ReferenceArray refArr = new ReferenceArray();
			refArr.Append(modelCurve.GeometryCurve.get_EndPointReference(0));
			refArr.Append(modelCurve.GeometryCurve.get_EndPointReference(1));
			s = new XYZ(point1.X, point1.Y + 5, point1.Z);
			e = new XYZ(point2.X, point2.Y + 5, point2.Z);
			line = app.Application.Create.NewLine(s, e, true);
			return doc.Create.NewDimension(doc.ActiveView, line, refArr);
		}
	}
}
