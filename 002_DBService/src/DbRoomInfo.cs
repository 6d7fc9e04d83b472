/*
 * Carries one room's Id, name, number and area between a Revit Room, rows of tbRoomInfo and 房间
 * elements in an XML data file. Database rows are read through FromRow, which also attaches the
 * database that UpdateToDb and RemoveFromDb later use. Each XML method loads the file, finds or
 * creates the 房间信息 group under the 协同数据 root through RoomGroup, changes it and saves. Elements are
 * matched to an object by RoomId alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Autodesk.Revit.DB.Architecture;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 房间信息: a room of the architectural model shared with the other disciplines, one row of
    /// tbRoomInfo per project and room, or one 房间 element of the shared data file's 房间信息 group.
    /// </summary>
    public class DbRoomInfo : DbObject
    {
        private int mProjectId;
        private int mRoomId;

        /// <summary>
        /// Used by FromRow and ReadFromXML, which fill the fields directly.
        /// </summary>
        private DbRoomInfo()
        {
        }

        /// <summary>
        /// Copies the room's element Id, name, number and area; the object has no Id or database
        /// until AddToDb is called.
        /// </summary>
        public DbRoomInfo(int projectId, Room room)
        {
            mProjectId = projectId;
            mRoomId = room.Id.IntegerValue;
            Name = room.Name;
            Number = room.Number;
            Area = room.Area;
        }

        [ReadOnly(true), Category("属性"), Description("房间Id"), DisplayName("房间Id")]
        public int RoomId
        {
            get { return mRoomId; }
        }

        [Category("属性"), Description("房间名称"), DisplayName("名称")]
        public string Name { get; set; }

        [Category("属性"), Description("房间编号"), DisplayName("编号")]
        public string Number { get; set; }

        [ReadOnly(true), Category("属性"), Description("房间面积"), DisplayName("面积")]
        public double Area { get; set; }

        private static DbRoomInfo FromRow(DataRow row, IDatabase db)
        {
            DbRoomInfo item = new DbRoomInfo();
            item.mId = Convert.ToInt32(row["Id"]);
            item.mProjectId = Convert.ToInt32(row["ProjectId"]);
            item.mRoomId = Convert.ToInt32(row["RoomId"]);
            item.Name = Convert.ToString(row["Name"]);
            item.Number = Convert.ToString(row["Number"]);
            item.Area = Convert.ToDouble(row["Area"]);
            item.mDatabase = db;
            return item;
        }

        public static List<DbRoomInfo> GetByProject(DbProject project)
        {
            List<DbRoomInfo> list = new List<DbRoomInfo>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,ProjectId,RoomId,Name,Number,Area FROM tbRoomInfo WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                list.Add(FromRow(row, project.Database));
            }
            return list;
        }

        /// <summary>
        /// The project's record of the room, null when there is none.
        /// </summary>
        public static DbRoomInfo GetByProject(DbProject project, int roomId)
        {
            // Reads all of the project's rooms and keeps the first one whose RoomId matches.
            return GetByProject(project).Find(r => r.RoomId == roomId);
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb sqlDb = (SqlServerDb)db;
            sqlDb.ExecuteCommand("INSERT INTO tbRoomInfo (ProjectId,RoomId,Name,Number,Area) VALUES (@p0,@p1,@p2,@p3,@p4)", mProjectId, mRoomId, Name, Number, Area);
            // The new row's Id is the largest Id among this project and room's rows, so the query
            // is narrowed to them rather than to the whole table.
            DataTable table = sqlDb.ExecQuery("SELECT MAX(Id) AS Id FROM tbRoomInfo WHERE ProjectId=@p0 AND RoomId=@p1", mProjectId, mRoomId);
            mId = Convert.ToInt32(table.Rows[0]["Id"]);
            mDatabase = db;
        }

        public override void UpdateToDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("UPDATE tbRoomInfo SET Name=@p0, Number=@p1, Area=@p2 WHERE Id=@p3", Name, Number, Area, mId);
        }

        public override void RemoveFromDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbRoomInfo WHERE Id=@p0", mId);
        }

        /// <summary>
        /// The data file's 房间信息 group, made when the file has none yet.
        /// </summary>
        private static XmlNode RoomGroup(XmlDocument xDoc)
        {
            // The file must already have a 协同数据 root element.
            XmlNode root = xDoc.SelectSingleNode("协同数据");
            XmlNode group = root.SelectSingleNode("房间信息");
            if (group == null)
            {
                group = root.AppendChild(xDoc.CreateElement("房间信息"));
            }
            return group;
        }

        public static List<DbRoomInfo> ReadFromXML(string fileName)
        {
            List<DbRoomInfo> list = new List<DbRoomInfo>();
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);
            foreach (XmlElement xe in RoomGroup(xDoc).ChildNodes)
            {
                DbRoomInfo item = new DbRoomInfo();
                item.mProjectId = Convert.ToInt32(xe.GetAttribute("ProjectId"));
                item.mRoomId = Convert.ToInt32(xe.GetAttribute("RoomId"));
                item.Name = xe.GetAttribute("Name");
                item.Number = xe.GetAttribute("Number");
                // Area is parsed with the invariant culture to match what SetAttributes writes, so
                // a decimal point reads the same under any machine locale.
                item.Area = Convert.ToDouble(xe.GetAttribute("Area"), System.Globalization.CultureInfo.InvariantCulture);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Writes every field except the row Id as an attribute, which is the set that ReadFromXML
        /// reads back.
        /// </summary>
        private void SetAttributes(XmlElement xe)
        {
            xe.SetAttribute("ProjectId", mProjectId.ToString());
            xe.SetAttribute("RoomId", mRoomId.ToString());
            xe.SetAttribute("Name", Name);
            xe.SetAttribute("Number", Number);
            xe.SetAttribute("Area", Area.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private XmlElement FindInXml(XmlNode group)
        {
            foreach (XmlElement xe in group.ChildNodes)
            {
                // Compares attribute text with RoomId's text, e.g. RoomId 12345 matches
                // RoomId="12345". ProjectId is not checked, so the first element with that room Id
                // wins.
                if (xe.GetAttribute("RoomId") == mRoomId.ToString())
                {
                    return xe;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends a new 房间 element on every call without looking for an existing one, so writing
        /// the same room twice gives two elements. UpdateToXML is the call that changes an element
        /// in place.
        /// </summary>
        public void WirteToXML(string fileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);
            XmlElement xe = xDoc.CreateElement("房间");
            SetAttributes(xe);
            RoomGroup(xDoc).AppendChild(xe);
            xDoc.Save(fileName);
        }

        public void UpdateToXML(string fileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);
            XmlElement xe = FindInXml(RoomGroup(xDoc));
            // When the room is not in the file, nothing is saved and the file is left as it was
            // read.
            if (xe != null)
            {
                SetAttributes(xe);
                xDoc.Save(fileName);
            }
        }

        public void RemoveFromXml(string fileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);
            XmlNode group = RoomGroup(xDoc);
            XmlElement xe = FindInXml(group);
            // Only the first matching element is removed, and the file is saved only when one was
            // found.
            if (xe != null)
            {
                group.RemoveChild(xe);
                xDoc.Save(fileName);
            }
        }
    }
}
