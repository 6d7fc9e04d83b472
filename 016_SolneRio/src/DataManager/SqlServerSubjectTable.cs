/*
 * Reads and updates the SubjectTable of a SQL Server library through the owning database's
 * ExecQuery, building each query as a formatted string. Every DbSubject it returns is bound back
 * to that database with SetDatabase. SubjectType maps the GUID in the first subject row to a
 * SubjectType value, and GetVersion and SetVersion work on the Version column.
 */
#region

using System;

using System.Collections.Generic;


using System.Data;

using System.Data.SqlClient;

using System.Data.SQLite;

using System.Data.Common;

#endregion

namespace SolneRio.DataManager
{
    /// <summary>
    /// SubjectTable访问类，
    /// </summary>
    public class SqlServerSubjectTable : ISubjectTable
    {
        public SqlServerSubjectTable(SqlServerDatabase db)
        {
            this.mDatabase = db;
        }

        #region Private Field

        private SqlServerDatabase mDatabase;

        #endregion

        #region ISubjectTable Members

        public DbSubject this[Guid id]
        {
            get
            {
                // The Guid is put into the SQL literal in its standard hyphenated string form.
                DataTable subjectTable = this.mDatabase.ExecQuery(string.Format("select [SubjectName],[Version] from [SubjectTable] where [GUID]='{0}'", id.ToString()));

                // A table that is null or has no rows produces null.
                if (subjectTable != null && subjectTable.Rows.Count > 0)
                {
                    // The name is trimmed of padding, but the Version text read below is kept as
                    // it is.
                    string name = subjectTable.Rows[0][0].ToString().Trim();

                    DbSubject returnSubject = new DbSubject(name, id);

                    returnSubject.Version = subjectTable.Rows[0][1].ToString();

                    returnSubject.SetDatabase(this.mDatabase);

                    return returnSubject;
                }

                return null;
            }
        }

        public System.Collections.Generic.List<DbSubject> AllSubject()
        {
            System.Collections.Generic.List<DbSubject> returnSubjectList
                     = new System.Collections.Generic.List<DbSubject>();

            // string.Format has no arguments here, so it just returns the query text.
            DataTable dataTable = this.mDatabase.ExecQuery(string.Format("select [SubjectName],[Version],[GUID] from [SubjectTable]"));

            if (dataTable != null)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    string name = dataTable.Rows[i][0].ToString().Trim();

                    // The GUID column is parsed with new Guid, so a row with a value that cannot
                    // be parsed throws FormatException out of this method.
                    DbSubject returnSubject = new DbSubject(name, new Guid(dataTable.Rows[i][2].ToString()));

                    returnSubject.Version = dataTable.Rows[i][1].ToString();

                    returnSubject.SetDatabase(this.mDatabase);

                    returnSubjectList.Add(returnSubject);
                }
            }

            return returnSubjectList;
        }

        /// <summary>
        /// 当前数据库分类
        /// 
        /// d27c7e1b-40cd-4b2f-83e2-c5c14b98a80a
        /// 
        /// be10f82f-915a-4e0f-99d0-8f35b568e7aa
        /// 
        /// 28bd20ce-8cc7-474c-a21b-db084ad93f77
        /// 
        /// cc9eeaee-4273-4406-a35b-7903804829ad
        /// 
        /// 1c7d0e47-274a-4aee-9827-866f6c62719a
        /// </summary>
        public SubjectType SubjectType
        {
            get
            {
                // Looks only at the first subject row. An empty table makes AllSubject return an
                // empty list, and indexing [0] then throws ArgumentOutOfRangeException.
                Guid g = this.AllSubject()[0].Guid;

                // Guid.ToString gives the lowercase hyphenated form, which is the form the case
                // labels are written in.
                switch (g.ToString().Trim())
                {
                    case "d27c7e1b-40cd-4b2f-83e2-c5c14b98a80a":
                        {
                            return SubjectType.Architecture;
                        }
                    case "be10f82f-915a-4e0f-99d0-8f35b568e7aa":
                        {
                            return SubjectType.Electric;
                        }
                    case "28bd20ce-8cc7-474c-a21b-db084ad93f77":
                        {
                            return SubjectType.HVAC;
                        }
                    case "cc9eeaee-4273-4406-a35b-7903804829ad":
                        {
                            return SubjectType.Plumbing;
                        }
                    case "1c7d0e47-274a-4aee-9827-866f6c62719a":
                        {
                            return SubjectType.System;
                        }
                    default:
                        {
                            // Any GUID not listed above is treated as Architecture.
                            return SubjectType.Architecture;
                        }
                }
            }
        }

        /// <summary>
        /// 得到专业版本号， 采用虚类时使用
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // "0" is what the method returns when the query yields null or no rows.
            string returnVer = "0";

            string selectComd = string.Format("select Version from SubjectTable");

            DataTable tb = this.mDatabase.ExecQuery(selectComd);

            if (tb != null && tb.Rows.Count > 0)
            {
                // Only the first row's Version is read.
                returnVer = tb.Rows[0]["Version"].ToString();
            }

            return returnVer;
        }

        /// <summary>
        /// 设置专业版本号
        /// </summary>
        /// <returns></returns>
        public void SetVersion(string ver)
        {
            // Doubles each single quote so the value stays inside the SQL literal. For example,
            // 1'2 becomes 1''2. A null version formats as an empty string.
            string safeVer = ver == null ? null : ver.Replace("'", "''");

            // There is no WHERE clause, so every row in SubjectTable gets the new version.
            string updateCmd = string.Format("UPDATE SubjectTable SET Version = '{0}'", safeVer);

            this.mDatabase.ExecQuery(updateCmd);
        }

        #endregion
    }
}
