/*
 * Gathers Revit elements by category and class, creates MEP spaces from architectural rooms, and
 * finds the tags and spaces that belong to a given room. CreatSpace links each new space to its
 * room by writing the room's element id as text into the "房间ID" parameter. It binds that shared
 * parameter to the spaces category first if a space lacks it. IsExsitTag and IsExsitSpace look
 * items up by comparing that same string with room.Id.ToString(). Both CreatSpace overloads change
 * the document, so they must run inside an open Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit.MEP.Calculator
{
    public class Common
    {
       
        /// <summary>
        /// 获取图元预定义类型对象
        /// </summary>
        public static FilteredElementCollector GetElementsOfType( Autodesk.Revit.DB.Document doc, Type type, Autodesk.Revit.DB.BuiltInCategory bic)
        {
            // OfCategory and OfClass combine as an AND, so only elements of both the category and
            // the class remain; the collector is returned unevaluated and is only scanned when the
            // caller iterates it.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfCategory(bic);
            collector.OfClass(type);
            return collector;
        }

        /// <summary>
        /// 根据BuiltInCategory类别获取元素
        /// </summary>
        public static List<Element> GetElementByCategory(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // With only a category filter, both element types and placed instances of that
            // category are returned.
            return collector.OfCategory(builtInCategory).ToElements().ToList();
        }




        /// <summary>
        /// 根据房间创建空间
        /// </summary>
        public static Space CreatSpace(Autodesk.Revit.DB.Document doc, Room room)
        {
            Space space = null;
            // An unplaced room has no LocationPoint, so location is null and the method returns
            // null without creating anything.
            LocationPoint location = room.Location as LocationPoint;
            Level level = room.Level;
            if (level != null && location != null)
            {
                // Only X and Y of the room point are used; the level supplies the elevation.
                Space baseSpace = doc.Create.NewSpace(level, new UV(location.Point.X, location.Point.Y));
                // Keeps the text before the first space, so "Office 101" becomes "Office"; a name
                // with no space is kept whole.
                baseSpace.Name = room.Name.Split(' ')[0];
                Autodesk.Revit.DB.Parameter pa = null;
                pa = baseSpace.get_Parameter("房间ID");
                if (pa == null)
                {
                    Dictionary<string, Autodesk.Revit.DB.ParameterType> ParaName = new Dictionary<string, Autodesk.Revit.DB.ParameterType>() { //必需的字典名称,为了方便扩展大量参数
									{"房间ID",Autodesk.Revit.DB.ParameterType.Text}
                    };

                    foreach (KeyValuePair<string, Autodesk.Revit.DB.ParameterType> keyValue in ParaName)
                    {
                        pa = baseSpace.get_Parameter(keyValue.Key);
                        if (pa == null)
                        {
                            // The whole dictionary is passed in one call, so after the first
                            // missing entry triggers the binding, the loop breaks instead of
                            // inserting again.
                            Assist.SharedParameter.InsertSharedParameter(doc, Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces, "电气数据", ParaName, true);
                            break;
                        }
                    }
                    pa = baseSpace.get_Parameter("房间ID");
                }
                // Stores the room id as text, for example element id 12345 becomes "12345", which
                // is the value the lookup methods compare against.
                pa.Set(room.Id.ToString());
                space = baseSpace;
            }
            return space;
        }


        /// <summary>
        /// Overload for rooms read from another document, where tsForm carries that document's
        /// placement; only its Origin translation is applied, and rotation is ignored.
        /// </summary>
        public static Space CreatSpace(Autodesk.Revit.DB.Document doc, Room room, Transform tsForm)
        {
            Space space = null;
            LocationPoint location = room.Location as LocationPoint;
            UV uv = new UV();
            // The location point is offset only when the room is placed.
            if (location != null)
            {
                // Example: a room point at (10, 5, 0) with origin (100, 0, 0) places the space at
                // UV (110, 5).
                XYZ pot = location.Point + tsForm.Origin;
                uv = new UV(pot.X, pot.Y);
            }
            Level level = room.Level;
            // The room's Level belongs to the room's own document, so the host level is found by
            // name instead; when several levels share the name, the last one scanned wins.
            string levelName = level != null ? level.Name : null;
            level = null;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Autodesk.Revit.DB.Level)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Levels);
            foreach (var item in collector)
            {
                if (item.Name == levelName)
                {
                    level = item as Autodesk.Revit.DB.Level;
                }
            }
            // If no host level has the name, level is null and no space is created.
            if (level != null && location != null)
            {
                Space baseSpace = doc.Create.NewSpace(level, uv);
                baseSpace.Name = room.Name.Split(' ')[0];
                Autodesk.Revit.DB.Parameter pa = null;
                pa = baseSpace.get_Parameter("房间ID");
                if (pa == null)
                {
                    Dictionary<string, Autodesk.Revit.DB.ParameterType> ParaName = new Dictionary<string, Autodesk.Revit.DB.ParameterType>() { //必需的字典名称,为了方便扩展大量参数
									{"房间ID",Autodesk.Revit.DB.ParameterType.Text}
                    };

                    foreach (KeyValuePair<string, Autodesk.Revit.DB.ParameterType> keyValue in ParaName)
                    {
                        pa = baseSpace.get_Parameter(keyValue.Key);
                        if (pa == null)
                        {
                            Assist.SharedParameter.InsertSharedParameter(doc, Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces, "电气数据", ParaName, true);
                            break;
                        }
                    }
                    pa = baseSpace.get_Parameter("房间ID");
                }
                // room.Id here is the id within the room's own document, not within doc.
                pa.Set(room.Id.ToString());
                space = baseSpace;
            }
            return space;
        }

        /// <summary>
        /// Returns the first tag whose "房间ID" text equals the room id, or null. A tag without the
        /// parameter makes AsString fail on null, and the empty catch skips it.
        /// </summary>
        public static AnnotationSymbol IsExsitTag(Room room, IList<AnnotationSymbol> allRoomTag)
        {
            foreach (var tag in allRoomTag)
            {
                try
                {
                    Parameter p1 = tag.get_Parameter("房间ID");
                    if (p1.AsString() == room.Id.ToString())
                    {
                        return tag;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        public static Space IsExsitSpace(Room room, IList<Space> listSpace)
        {
            foreach (var space in listSpace)
            {
                // Spaces with no boundary segments, such as unbounded ones, are never matched even
                // if their id text agrees.
                if (space.GetBoundarySegments(new SpatialElementBoundaryOptions()).Count > 0)
                {
                    try
                    {
                        Parameter p1 = space.get_Parameter("房间ID");
                        if (p1.AsString() == room.Id.ToString())
                        {
                            return space;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the user-visible absolute paths of Revit links only; other external reference
        /// types are skipped.
        /// </summary>
        public static List<string> GetLinkFilePaths(Document doc)
        {
            List<string> list = new List<string>();
            foreach (ElementId eid in ExternalFileUtils.GetAllExternalFileReferences(doc))
            {
                if (doc.GetElement(eid).IsExternalFileReference())
                {
                    ExternalFileReference refer = doc.GetElement(eid).GetExternalFileReference();
                    if (ExternalFileReferenceType.RevitLink == refer.ExternalFileReferenceType)
                    {
                        list.Add(ModelPathUtils.ConvertModelPathToUserVisiblePath(refer.GetAbsolutePath()));

                    }
                }
            }
            return list;
        }
    }

    /// <summary>
    /// 选择房间标记
    /// </summary>
    public class SelectionRoomTagFilter : ISelectionFilter
    {
        /// <summary>
        /// Lets the user pick only annotation symbols whose Name is exactly "房间照明标记".
        /// </summary>
        public bool AllowElement(Element element)
        {
            if (element is Autodesk.Revit.DB.AnnotationSymbol)
            {
                Autodesk.Revit.DB.AnnotationSymbol tag = element as Autodesk.Revit.DB.AnnotationSymbol;
                if (tag.Name == "房间照明标记")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returning false blocks picking faces, edges and other sub-element references.
        /// </summary>
        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
    }
}
