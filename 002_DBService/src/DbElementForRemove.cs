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
                item.Category = (ElementCategory)Convert.ToInt32(row["Category"]);
                list.Add(item);
            }
            return list;
        }

        public override void AddToDb(IDatabase db)
        {
            // Rows are read and removed through the project here; they are not added through this class.
            throw new NotSupportedException();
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
