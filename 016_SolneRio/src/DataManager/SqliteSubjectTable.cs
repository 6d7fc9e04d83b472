/*
 * Reads subject records from SubjectTable into DbSubject objects, each bound to the same database
 * so it can run its own queries. It also reads and writes the Version column. SubjectType
 * classifies the library by the GUID of the first subject row. The version methods treat the table
 * as holding a single version: GetVersion reads the first row and SetVersion updates every row.
 */
using System.Data;
using System;
using System.Collections.Generic;
namespace SolneRio.DataManager
{
    public class SqliteSubjectTable : ISubjectTable
    {
        public SqliteSubjectTable(SqliteDatabase db)
        {
            this.mDatabase = db;
        }

        #region ISubjectTable 成员

        /// <summary>
        /// An unknown GUID yields an empty table and returns null.
        /// </summary>
        public DbSubject this[Guid id]
        {
            // Columns are read by position: 0 is the name, which is trimmed, and 1 is the version,
            // which is kept as stored.
            get
            {
                DataTable dt = mDatabase.ExecQuery(string.Format("select [SubjectName],[Version] from [SubjectTable] where [GUID]='{0}'", id.ToString()));
                if (dt != null && dt.Rows.Count > 0)
                {
                    string name = dt.Rows[0][0].ToString().Trim();
                    DbSubject sub = new DbSubject(name, id);
                    sub.Version = dt.Rows[0][1].ToString();
                    sub.SetDatabase(mDatabase);
                    return sub;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns every subject row in the order the query yields them. The GUID column is parsed
        /// with new Guid, which throws on a malformed value.
        /// </summary>
        public List<DbSubject> AllSubject()
        {
            List<DbSubject> subList = new List<DbSubject>();
            DataTable dt = mDatabase.ExecQuery(string.Format("select [SubjectName],[Version],[GUID] from [SubjectTable]"));
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string name = dt.Rows[i][0].ToString().Trim();
                    DbSubject sub = new DbSubject(name, new Guid(dt.Rows[i][2].ToString()));
                    sub.Version = dt.Rows[i][1].ToString();
                    sub.SetDatabase(mDatabase);
                    subList.Add(sub);
                }
            }
            return subList;
        }

        #endregion

        private SqliteDatabase mDatabase;

        public SubjectType SubjectType
        {
            get
            {
                // Needs at least one subject row: with none, indexing the empty list throws
                // ArgumentOutOfRangeException. Only the first row counts, and any GUID not listed
                // below falls back to Architecture.
                Guid id = AllSubject()[0].Guid;
                // Guid.ToString yields lowercase hyphenated digits, the same form as the literals,
                // so the cases compare the exact text.
                switch (id.ToString().Trim())
                {
                    case "d27c7e1b-40cd-4b2f-83e2-c5c14b98a80a":
                        return SubjectType.Architecture;
                    case "be10f82f-915a-4e0f-99d0-8f35b568e7aa":
                        return SubjectType.Electric;
                    case "28bd20ce-8cc7-474c-a21b-db084ad93f77":
                        return SubjectType.HVAC;
                    case "cc9eeaee-4273-4406-a35b-7903804829ad":
                        return SubjectType.Plumbing;
                    case "1c7d0e47-274a-4aee-9827-866f6c62719a":
                        return SubjectType.System;
                    default:
                        return SubjectType.Architecture;

                }
            }
        }

        #region 版本控制
        /// <summary>
        /// Returns the first row's version, or an empty string when the table is empty or the query
        /// returns no table.
        /// </summary>
        public string GetVersion()
        {
            string ver = "";
            string sql = string.Format("select Version from SubjectTable");
            DataTable dt = mDatabase.ExecQuery(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                ver = dt.Rows[0]["Version"].ToString();
            }
            return ver;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so every subject row gets the same version, and a null
        /// ver is formatted as ''. The statement is sent through ExecQuery, and its result is
        /// ignored.
        /// </summary>
        public void SetVersion(string ver)
        {
            string sql = string.Format("UPDATE SubjectTable SET Version = '{0}'", ver == null ? null : ver.Replace("'", "''"));
            mDatabase.ExecQuery(sql);
        } 
        #endregion
    }
}
