/*
 * Holds one right as an Id and name read from tbRight. GetAllRights builds the full list, and
 * DbRole builds the same objects from its joined query, so both sources give matching Id and Name
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DBService
{
    /// <summary>
    /// 权限: a right a role may hold, known by its name (创建项目, 项目管理, 系统管理, ...).
    /// </summary>
    public class DbRight
    {
        private int mId;
        private string mName;

        public int Id
        {
            get { return mId; }
        }

        public string Name
        {
            get { return mName; }
        }

        public DbRight(int id, string name)
        {
            mId = id;
            mName = name;
        }

        public static List<DbRight> GetAllRights(SqlServerDb db)
        {
            List<DbRight> rights = new List<DbRight>();
            foreach (DataRow row in db.ExecQuery("SELECT Id,Name FROM tbRight").Rows)
            {
                rights.Add(new DbRight(Convert.ToInt32(row["Id"]), row["Name"].ToString()));
            }
            return rights;
        }

        /// <summary>
        /// The name is what list and grid controls show for a right.
        /// </summary>
        public override string ToString()
        {
            return mName;
        }
    }
}
