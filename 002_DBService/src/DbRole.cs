/*
 * Wraps one tbRole row and its links. GetAllRoles reads a group's roles with the database
 * attached, while the three-argument constructor makes an unsaved role that AddToDb inserts and
 * then binds to a database. GetRights, UpdateRights and RemoveFromDb all need that database, cast
 * to SqlServerDb. Rights are kept in tbRoleRightRelation and user assignments in
 * tbUserRoleRelation, both keyed by the role's Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 职位: a role of one group (RoleGroup, e.g. "PM"), holding rights (tbRoleRightRelation) and held
    /// by users (tbUserRoleRelation).
    /// </summary>
    public class DbRole : DbObject
    {
        private string mName;
        private string mDescription;
        private string mGroup;

        public string Name
        {
            get { return mName; }
        }

        public DbRole(int id, string name, string description, IDatabase db)
        {
            mId = id;
            mName = name;
            mDescription = description;
            mDatabase = db;
        }

        public DbRole(string name, string description, string group)
        {
            mName = name;
            mDescription = description;
            mGroup = group;
        }

        public static List<DbRole> GetAllRoles(SqlServerDb db, string group)
        {
            List<DbRole> roles = new List<DbRole>();
            DataTable table = db.ExecQuery("SELECT Id,Name,Description FROM tbRole WHERE RoleGroup=@p0", group);
            foreach (DataRow row in table.Rows)
            {
                DbRole role = new DbRole(Convert.ToInt32(row["Id"]), row["Name"].ToString(), row["Description"].ToString(), db);
                // The four-argument constructor takes no group, so the group that was queried is
                // copied in here.
                role.mGroup = group;
                roles.Add(role);
            }
            return roles;
        }

        public List<DbRight> GetRights()
        {
            List<DbRight> rights = new List<DbRight>();
            DataTable table = ((SqlServerDb)mDatabase).ExecQuery("SELECT r.Id,r.Name FROM tbRight AS r INNER JOIN tbRoleRightRelation AS rr ON r.Id=rr.RightId WHERE rr.RoleId=@p0", mId);
            foreach (DataRow row in table.Rows)
            {
                rights.Add(new DbRight(Convert.ToInt32(row["Id"]), row["Name"].ToString()));
            }
            return rights;
        }

        /// <summary>
        /// Replaces the role's rights wholesale: every existing link is deleted first, then one row
        /// is inserted per right. Passing an empty list leaves the role with no rights, and a
        /// duplicate right gives two rows.
        /// </summary>
        public void UpdateRights(List<DbRight> rights)
        {
            SqlServerDb db = (SqlServerDb)mDatabase;
            db.ExecuteCommand("DELETE FROM tbRoleRightRelation WHERE RoleId=@p0", mId);
            foreach (DbRight right in rights)
            {
                db.ExecuteCommand("INSERT INTO tbRoleRightRelation (RoleId,RightId) VALUES (@p0,@p1)", mId, right.Id);
            }
        }

        public override void AddToDb(IDatabase db)
        {
            ((SqlServerDb)db).ExecuteCommand("INSERT INTO tbRole (Name,Description,RoleGroup) VALUES (@p0,@p1,@p2)", mName, mDescription, mGroup);
            // The new Id is taken as the largest Id in tbRole after the insert.
            mId = Convert.ToInt32(db.ExecQuery("select max(Id) from tbRole").Rows[0][0]);
            mDatabase = db;
        }

        public override void UpdateToDb()
        {
        }

        public override void RemoveFromDb()
        {
            // Link rows are deleted before the tbRole row itself, so no relation is left pointing
            // at a deleted role.
            SqlServerDb db = (SqlServerDb)mDatabase;
            db.ExecuteCommand("DELETE FROM tbRoleRightRelation WHERE RoleId=@p0", mId);
            db.ExecuteCommand("DELETE FROM tbUserRoleRelation WHERE RoleId=@p0", mId);
            db.ExecuteCommand("DELETE FROM tbRole WHERE Id=@p0", mId);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
