using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    /// <summary>
    /// Revit工具: detail lines in the active view, the grid lines of a region, and shared
    /// parameters bound to a category.
    /// </summary>
    public partial class HYRevitTools
    {
        /// <summary>
        /// 画圆形范围线: a full circle of the radius about the centre, in the active view.
        /// </summary>
        public static DetailCurve DrawRangLine(Document doc, XYZ center, double radius)
        {
            Plane plane = doc.Application.Create.NewPlane(XYZ.BasisZ, center);
            Arc arc = doc.Application.Create.NewArc(plane, radius, 0, 2 * Math.PI);
            return doc.Create.NewDetailCurve(doc.ActiveView, arc);
        }

        /// <summary>
        /// 画详图线: a detail line from start to end, in the active view.
        /// </summary>
        public static DetailLine DrawDetailLine(Document doc, XYZ start, XYZ end)
        {
            Line line = doc.Application.Create.NewLineBound(start, end);
            return doc.Create.NewDetailCurve(doc.ActiveView, line) as DetailLine;
        }

        /// <summary>
        /// 区域对角点: the lower left and upper right corners of the picked box, each side moved in
        /// by the side distances (xSide along X, ySide along Y).
        /// </summary>
        public static IList<XYZ> GetDiagonalPoint(XYZ point1, XYZ point2, double xSide, double ySide)
        {
            XYZ min = new XYZ(Math.Min(point1.X, point2.X) + xSide, Math.Min(point1.Y, point2.Y) + ySide, point1.Z);
            XYZ max = new XYZ(Math.Max(point1.X, point2.X) - xSide, Math.Max(point1.Y, point2.Y) - ySide, point1.Z);
            return new List<XYZ> { min, max };
        }

        /// <summary>
        /// 区域角点: the start and end of the base line and the boundary point, each moved into the
        /// parallelogram they span by the side distances (xSide along the base line, ySide along
        /// the direction from its end to the boundary point).
        /// </summary>
        public static IList<XYZ> GetDiagonalPoint(XYZ start, XYZ end, XYZ boundary, double xSide, double ySide)
        {
            XYZ xDirection = (end - start).Normalize();
            XYZ yDirection = (boundary - end).Normalize();
            return new List<XYZ>
            {
                start + xSide * xDirection + ySide * yDirection,
                end - xSide * xDirection + ySide * yDirection,
                boundary - xSide * xDirection - ySide * yDirection
            };
        }

        /// <summary>
        /// 网格线端点: the lines across the region from min to max, every xDis along X (from the
        /// bottom edge to the top) and every yDis along Y (from the left edge to the right); start
        /// to end.
        /// </summary>
        public static Dictionary<XYZ, XYZ> GetDLEndPoint(XYZ minPoint, XYZ maxPoint, double xDis, double yDis)
        {
            Dictionary<XYZ, XYZ> lines = new Dictionary<XYZ, XYZ>();
            for (double x = minPoint.X; xDis > 0 && x <= maxPoint.X + 1e-9; x += xDis)
            {
                lines.Add(new XYZ(x, minPoint.Y, minPoint.Z), new XYZ(x, maxPoint.Y, minPoint.Z));
            }
            for (double y = minPoint.Y; yDis > 0 && y <= maxPoint.Y + 1e-9; y += yDis)
            {
                lines.Add(new XYZ(minPoint.X, y, minPoint.Z), new XYZ(maxPoint.X, y, minPoint.Z));
            }
            return lines;
        }

        /// <summary>
        /// 网格线端点: the lines across the parallelogram of the base line (start to end) and the
        /// boundary point, every xDis along the base line and every yDis towards the boundary.
        /// </summary>
        public static Dictionary<XYZ, XYZ> GetDLEndPoint(XYZ start, XYZ end, XYZ boundary, double xDis, double yDis)
        {
            Dictionary<XYZ, XYZ> lines = new Dictionary<XYZ, XYZ>();
            XYZ side = boundary - end;
            XYZ xDirection = (end - start).Normalize();
            XYZ yDirection = side.Normalize();
            for (double d = 0; xDis > 0 && d <= start.DistanceTo(end) + 1e-9; d += xDis)
            {
                lines.Add(start + d * xDirection, start + d * xDirection + side);
            }
            for (double d = 0; yDis > 0 && d <= side.GetLength() + 1e-9; d += yDis)
            {
                lines.Add(start + d * yDirection, end + d * yDirection);
            }
            return lines;
        }

        /// <summary>
        /// 显示详图线: selects the lines drawn in the active view, so that they are shown to the user.
        /// </summary>
        public static void SetDetailLineView(ICollection<ElementId> elementIds, ExternalCommandData cmdData)
        {
            cmdData.Application.ActiveUIDocument.Selection.SetElementIds(elementIds);
        }

        /// <summary>
        /// 绑定共享参数: binds the parameter of the group in the shared parameter file to the
        /// category's instances; a parameter that the file lacks is added to it (text, visible or
        /// not as asked).
        /// </summary>
        public static bool SetInstanceParameter(UIApplication uiApp, string sharedParameterFile, string groupName, string parameterName, BuiltInCategory category, bool visible)
        {
            Application app = uiApp.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            app.SharedParametersFilename = sharedParameterFile;
            DefinitionFile definitionFile = app.OpenSharedParameterFile();
            DefinitionGroup group = definitionFile.Groups[groupName] ?? definitionFile.Groups.Create(groupName);
            Definition definition = group.Definitions[parameterName] ?? group.Definitions.Create(parameterName, ParameterType.Text, visible);
            CategorySet categories = app.Create.NewCategorySet();
            categories.Insert(doc.Settings.Categories.get_Item(category));
            InstanceBinding binding = app.Create.NewInstanceBinding(categories);
            return doc.ParameterBindings.Insert(definition, binding) || doc.ParameterBindings.ReInsert(definition, binding);
        }
    
        /// <summary>
        /// 删除元素的标记: deletes the tags of the category that tag the element.
        /// </summary>
        public static void DeleteTagOfElement(Document doc, BuiltInCategory tagCategory, Element elem)
        {
            List<ElementId> tagIds = new List<ElementId>();
            foreach (Element tag in new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).OfCategory(tagCategory))
            {
                if ((tag as IndependentTag).TaggedLocalElementId == elem.Id)
                {
                    tagIds.Add(tag.Id);
                }
            }
            doc.Delete(tagIds);
        }

        /// <summary>
        /// The loaded type of the family of that name in the category; null when it is not loaded.
        /// </summary>
        public static FamilySymbol GetFamilySymbol(Document doc, string familyName, BuiltInCategory category)
        {
            foreach (Element elem in new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(category))
            {
                FamilySymbol symbol = elem as FamilySymbol;
                if (symbol.Family != null && symbol.Family.Name == familyName)
                {
                    return symbol;
                }
            }
            return null;
        }
    }
}
