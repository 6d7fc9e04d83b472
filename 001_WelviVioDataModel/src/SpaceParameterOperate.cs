using System;
using System.Collections.Generic;
using System.Xml;
using WelviVio.BIM;
using WelviVio.LIB;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 房间参数库: the room uses and their design parameters, kept in Data\SpaceParameter.xml
    /// (RoomType elements holding Room elements holding Param key/value elements), and the day
    /// schedules that the parameters name.
    /// </summary>
    public class SpaceParameterOperate
    {
        private static string pathSpaceParameter = Product.InstallLocation + "\\Data\\SpaceParameter.xml";

        /// <summary>All room uses, type by type, in the file's order.</summary>
        public static IList<SpaceParameterInfo> GetAllSpaceInfo()
        {
            IList<SpaceParameterInfo> listSPI = new List<SpaceParameterInfo>();
            XmlDocument xmlDoc = XMLOperating.LoadXml(pathSpaceParameter);
            foreach (XmlElement xmlType in xmlDoc.DocumentElement.SelectNodes("RoomType"))
            {
                foreach (XmlElement xmlRoom in xmlType.SelectNodes("Room"))
                {
                    SpaceParameterInfo spi = new SpaceParameterInfo();
                    spi.RoomTypeId = Convert.ToInt32(xmlType.GetAttribute("id"));
                    spi.RoomTypeName = xmlType.GetAttribute("name");
                    spi.RoomId = Convert.ToInt32(xmlRoom.GetAttribute("id"));
                    spi.RoomName = xmlRoom.GetAttribute("name");
                    spi.Operation = "无操作";
                    foreach (XmlElement xmlParam in xmlRoom.SelectNodes("Param"))
                    {
                        spi.Param.Add(new SpacePara { Key = xmlParam.GetAttribute("key"), Value = xmlParam.GetAttribute("value") });
                    }
                    listSPI.Add(spi);
                }
            }
            return listSPI;
        }

        /// <summary>All day schedules (时间指派).</summary>
        public static IList<TimeAssign> GetAllTimeInfo()
        {
            return TimeXMLOperate.GetTimeAssign("时间指派");
        }

        /// <summary>Adds the room use under its type; false when the type is not in the file.</summary>
        public static bool AddSpaceParameterInfo(SpaceParameterInfo spi)
        {
            XmlDocument xmlDoc = XMLOperating.LoadXml(pathSpaceParameter);
            XmlElement xmlType = xmlDoc.DocumentElement.SelectSingleNode("RoomType[@id='" + spi.RoomTypeId + "']") as XmlElement;
            if (xmlType == null)
            {
                return false;
            }
            XmlElement xmlRoom = xmlDoc.CreateElement("Room");
            xmlType.AppendChild(xmlRoom);
            WriteRoom(xmlRoom, spi);
            xmlDoc.Save(pathSpaceParameter);
            return true;
        }

        /// <summary>Writes the room use's name and parameters over its record; false when it is not in the file.</summary>
        public static bool UpdateSpaceParameterInfo(SpaceParameterInfo spi)
        {
            XmlDocument xmlDoc = XMLOperating.LoadXml(pathSpaceParameter);
            XmlElement xmlRoom = xmlDoc.DocumentElement.SelectSingleNode("RoomType/Room[@id='" + spi.RoomId + "']") as XmlElement;
            if (xmlRoom == null)
            {
                return false;
            }
            xmlRoom.RemoveAll();
            WriteRoom(xmlRoom, spi);
            xmlDoc.Save(pathSpaceParameter);
            return true;
        }

        /// <summary>Removes the room use; false when it is not in the file.</summary>
        public static bool DeleteSpaceParameterByRoomUse(int roomId)
        {
            XmlDocument xmlDoc = XMLOperating.LoadXml(pathSpaceParameter);
            XmlNode xmlRoom = xmlDoc.DocumentElement.SelectSingleNode("RoomType/Room[@id='" + roomId + "']");
            if (xmlRoom == null)
            {
                return false;
            }
            xmlRoom.ParentNode.RemoveChild(xmlRoom);
            xmlDoc.Save(pathSpaceParameter);
            return true;
        }

        private static void WriteRoom(XmlElement xmlRoom, SpaceParameterInfo spi)
        {
            xmlRoom.SetAttribute("id", spi.RoomId.ToString());
            xmlRoom.SetAttribute("name", spi.RoomName);
            foreach (SpacePara p in spi.Param)
            {
                XmlElement xmlParam = xmlRoom.OwnerDocument.CreateElement("Param");
                xmlParam.SetAttribute("key", p.Key);
                xmlParam.SetAttribute("value", p.Value);
                xmlRoom.AppendChild(xmlParam);
            }
        }
    }
}
