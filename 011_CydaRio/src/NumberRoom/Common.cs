/*
 * Static helpers for room numbering in one view. They find rooms and room tags through view-scoped
 * collectors and read or write each room's ROOM_NAME parameter. They also replace a room's tags
 * with a single new one and regenerate and refresh the view. CreateRoomTag builds on GetTagsOfRoom
 * and SetRoomName, and HasTagOfRoom wraps GetTagsOfRoom. The methods that delete, create or set
 * parameters need an open transaction supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace CydaRio.NumberRoom
{
    public class Common
    {
        //是否存在标记
        public static bool HasTagOfRoom(Document doc, ElementId viewId, Room room)
        {
            // True when at least one tag in the view points at this room.
            List<ElementId> ids = GetTagsOfRoom(doc, viewId, room);
            if (ids.Count > 0)
                return true;

            return false;
        }

        //获取标记的Ids
        public static List<ElementId> GetTagsOfRoom(Document doc, ElementId viewId, Room room)
        {
            List<ElementId> ids = new List<ElementId>();
            // Only tags visible in the given view are collected, so tags of the same room in other
            // views are ignored.
            FilteredElementCollector elements = new FilteredElementCollector(doc, viewId).WherePasses(new RoomTagFilter());
            ICollection<Element> eles = elements.ToElements();
            // Tags whose Room is null, such as orphaned tags, are dropped before the id
            // comparison.
            var roomTags = eles.Select(elem => new
                {
                    ele = elem,
                    roomTag = elem as RoomTag
                }
            ).Where(a => a.roomTag != null && a.roomTag.Room != null)
            .Select(a => a.roomTag);

            if (roomTags != null)
            {
                foreach (RoomTag tag in roomTags)
                {
                    Room rooms = tag.Room;
                    // Compare returns 0 only when both ids are equal.
                    if (room.Id.Compare(rooms.Id) == 0)
                    {
                        ids.Add(tag.Id);
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// 判断指定视图的房间标记中是否存在同名标记
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="viewId"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static bool HasSameNameRoomTag(Document doc, ElementId viewId, String tagName)
        {
            // Compares tagName against the ROOM_NAME of each room in the view, not against tag
            // text; the match is an exact, culture-sensitive string comparison.
            FilteredElementCollector roomCollector = new FilteredElementCollector(doc, viewId).WherePasses(new RoomFilter());
            ICollection<Element> elements = roomCollector.ToElements();
            var roomEle = elements.Select(elem => new
                    {
                        ele = elem,
                        room = elem as Room
                    }
                ).Where(a => a.room != null).Select(a => a.room);
            if (roomEle == null)
                return false;
            foreach (Room room in roomEle)
            {
                // 获取房间名称
                String roomName = GetRoomName(room);
                if (roomName.CompareTo(tagName) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 将选择标记的房间名称设置一个临时名称用以显示创建更新图元后的临时名称
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selRefs"></param>
        public static void ChangeToTempNameWithRoom(Document doc, IList<Reference> selRefs)
        {
            // The counter advances only for references that resolve to rooms, so names stay
            // consecutive, e.g. refs [room, non-room, room] give HY_TempName_1 and HY_TempName_2.
            int cnt = 1;
            foreach (Reference re in selRefs)
            {
                Room room = doc.GetElement(re) as Room;
                if (room != null)
                {
                    string tempName = "HY_TempName_" + cnt.ToString();
                    SetRoomName(room, tempName);
                    cnt++;
                }
            }
        }

        //获取所有的房间
        public static List<Room> GetRooms(Document doc, ElementId viewId)
        {
            List<Room> rooms = new List<Room>();
            FilteredElementCollector roomCollector = new FilteredElementCollector(doc, viewId).WherePasses(new RoomFilter());
            ICollection<Element> allRoom = roomCollector.ToElements();
            var assaY = allRoom.Select(elem => new
            {
                ele = elem,
                theRoom = elem as Room
            }).Where(a => a.theRoom != null).Select(a => a.theRoom);
            if (assaY != null)
            {
                foreach (Room rm in assaY)
                {
                    rooms.Add(rm);
                }
            }
            return rooms;
        }

        public static void CreateRoomTag(Document doc, View view, Room room, XYZ pt, string tagName)
        {
            // Assumes the room has a point location; the tag goes at that point's X and Y.
            Location rLocation = room.Location;
            LocationPoint p = rLocation as LocationPoint;
            XYZ p1 = p.Point;
            UV tagPoint = new UV(p1.X, p1.Y);

            // Every existing tag of this room in the view is deleted, so the room ends with
            // exactly one tag here.
            List<ElementId> tagIds = GetTagsOfRoom(doc, view.Id, room);
            //在现有的视图内删除存在的一个以上的标记
            if (tagIds.Count > 0)
            {
                foreach (ElementId id in tagIds)
                {
                    doc.Delete(id);
                }
            }

            // The name is set before the tag is created.
            SetRoomName(room, tagName);
            doc.Create.NewRoomTag(room, tagPoint, view);
        }

        #region 设置房间的名称

        public static void SetRoomName(Room room, String strName)
        {
            Parameter param = room.get_Parameter(BuiltInParameter.ROOM_NAME);
            param.Set(strName);
        }

        //获取房间的名称
        public static String GetRoomName(Room room)
        {
            Parameter param = room.get_Parameter(BuiltInParameter.ROOM_NAME);
            return param.AsString();
        }

        #endregion

        //格式转换，String to Int
        public static Boolean ConvertToInt(String str, ref int value)
        {
            try
            {
                // "12" gives 12 and true; "a" gives false and leaves value unchanged; only
                // FormatException is caught, so overflowing or null input still throws.
                value = int.Parse(str);
            }
            catch (FormatException ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当前视图更新模型
        /// </summary>
        /// <param name="uiDoc"></param>
        public static void UpdateModel(UIDocument uiDoc, Boolean autoJoin)
        {
            //更新模型
            uiDoc.Document.Regenerate();
            // Joining runs only after the regeneration and only when asked.
            if (autoJoin == true)
                uiDoc.Document.AutoJoinElements();
            //刷新视图
            uiDoc.RefreshActiveView();
        }
    }
}
