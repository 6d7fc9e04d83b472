/*
 * Records elements of the architectural model that are to be deleted, one tbElementForRemove row
 * each, holding the element Id, element type and category. The public constructor and AddToDb add
 * a record and learn its row Id. GetByProject lists a project's records, RemoveFromDb drops one
 * record, and Clear drops all of a project's records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 待删除构件: an element of the architectural model to remove, one row of tbElementForRemove per project.
    /// </summary>
    public class DbElementForRemove : DbObject
    {
        /// <summary>待删除构件在建筑模型中的Id</summary>
        public int ElementId { get; private set; }
        public ElementCategory Category { get; private set; }

        private int mProjectId;
        private ElementType mElementType;

        private DbElementForRemove()
        {
        }

        /// <summary>
        /// Builds a record that is not yet stored; mId and mDatabase stay unset until AddToDb runs.
        /// </summary>
        public DbElementForRemove(int projectId, int elementId, ElementType elementType, ElementCategory category)
        {
            mProjectId = projectId;
            ElementId = elementId;
            mElementType = elementType;
            Category = category;
        }

        /// <summary>
        /// Removes the project's rows.
        /// </summary>
        public static void Clear(DbProject project)
        {
            ((SqlServerDb)project.Database).ExecuteCommand("DELETE FROM tbElementForRemove WHERE ProjectId=@p0", project.Id);
        }

        public static List<DbElementForRemove> GetByProject(DbProject project)
        {
            List<DbElementForRemove> list = new List<DbElementForRemove>();
            DataTable table = ((SqlServerDb)project.Database).ExecQuery("SELECT Id,ElementId,Category FROM tbElementForRemove WHERE ProjectId=@p0", project.Id);
            foreach (DataRow row in table.Rows)
            {
                DbElementForRemove item = new DbElementForRemove();
                item.mId = Convert.ToInt32(row["Id"]);
                item.mDatabase = project.Database;
                item.ElementId = Convert.ToInt32(row["ElementId"]);
                // The stored integer is cast back to ElementCategory; a value the enum does not
                // name stays as that number rather than failing.
                item.Category = (ElementCategory)Convert.ToInt32(row["Category"]);
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            // Both enums are stored as their integer values.
            server.ExecuteCommand("INSERT INTO tbElementForRemove (ProjectId,ElementId,ElementType,Category) VALUES (@p0,@p1,@p2,@p3)", mProjectId, ElementId, (int)mElementType, (int)Category);
            // The largest Id in the table right after the insert becomes this record's Id, which
            // RemoveFromDb deletes by.
            mId = Convert.ToInt32(server.ExecQuery("SELECT MAX(Id) FROM tbElementForRemove").Rows[0][0]);
            mDatabase = db;
        }

        public override void UpdateToDb()
        {
        }

        public override void RemoveFromDb()
        {
            ((SqlServerDb)mDatabase).ExecuteCommand("DELETE FROM tbElementForRemove WHERE Id=@p0", mId);
        }
    }
}
