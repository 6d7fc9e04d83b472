/*
 * Models one user row of tbUSER, built either from caller values for a new user or from a query
 * row plus the IDatabase it came from. Static lookups (GetUser, GetFromDB, GetAllUsers) turn query
 * rows into instances. Instance methods then send SQL text through the stored mDatabase handle to
 * change status, password, role links, project links and messages. Text values go through
 * EscapeSql before formatting and ids are formatted as integers. Users made with the
 * three-argument constructor have no database or id until AddToDb or SubmitToProject stores a
 * database.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient;
using System.Security.Cryptography;
using SolneRio.DataManager;


/// <summary>
///用户的数据展示
/// </summary>
namespace DBService
{
    public class DbUser : DbObject
    {
        string name;
        string password;
        string email;
        /// <summary>
        /// Set only by the row-reading constructor; a user built for insertion keeps the enum's
        /// default value, and Verify or Unregister change the database column but not this field.
        /// </summary>
        UserStatus staus;


        #region public property

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        #endregion


        /// <summary>
        /// for  create a new user and add it into the database
        /// </summary>
        /// <param name="uName">the nameof the user</param>
        /// <param name="uEmail">the email of the user</param>
        /// <param name="uPassword">the password of the user</param>
        public DbUser(string uName,string uEmail,string uPassword)
        {
            // Leaves mId and mDatabase at their base defaults, so methods that format Id or use
            // mDatabase need AddToDb first. The password is kept as given and AddToDb writes it
            // unchanged, while ChangePassword stores ToMd5 of the new text.
            name = uName;
            email = uEmail;
            password = uPassword;
        }
        /// <summary>
        /// for user who retreieve from the database
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="uName"></param>
        /// <param name="uEmail"></param>
        /// <param name="uPassword"></param>
        /// <param name="us"></param>
        /// <param name="udb"></param>
        public DbUser(int uid, string uName, string uEmail, string uPassword, UserStatus us, IDatabase udb)
        {
            // Keeps udb so later instance calls such as GetRoles or Verify can reach the database
            // without being handed one.
            mId = uid;
            name = uName;
            email = uEmail;
            password = uPassword;
            mDatabase = udb;
            staus = us;
        }

        public UserStatus Stsaus
        {
            get
            {
                return staus;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays one quoted SQL literal, e.g. it's becomes
        /// it''s. Null returns null, which string.Format renders as empty text between the quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region public methods

        /// <summary>
        /// Reads the count column of this user's row and returns 0 when the table is null or has no
        /// row; IncreaseCount is the method that raises that value. A DBNull value becomes ""
        /// through ToString, and Convert.ToInt32("") throws FormatException.
        /// </summary>
        public int GetCount()
        {
            try
            {
                string sqlStr;
                sqlStr = string.Format("select count from tbuser where id={0}", Id);
                System.Data.DataTable dt = mDatabase.ExecQuery(sqlStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return Convert.ToInt32( dt.Rows[0]["count"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // Catch blocks throughout this class pass the same exception object on to the
                // caller, so callers see the original exception type.
                throw ex;
            }
         
        }


        /// <summary>
        /// Finds a user by exact name and uses only the first row if several share it; returns null
        /// when none match. Only Password is trimmed here, while GetFromDB trims every text column.
        /// The Status cast unboxes the column object, so it must be boxed as the enum's underlying
        /// type or an InvalidCastException is thrown.
        /// </summary>
        public static DbUser GetUser(string uName, IDatabase db)
        {
            try
            {
                string sqlStr;
                sqlStr = string.Format("select Id, Name,Password,Email,Status from tbUSER where Name='{0}'", EscapeSql(uName));
                System.Data.DataTable dt = db.ExecQuery(sqlStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return new DbUser(Convert.ToInt32(dt.Rows[0]["Id"].ToString()), dt.Rows[0]["Name"].ToString(), dt.Rows[0]["Email"].ToString(), dt.Rows[0]["Password"].ToString().Trim(), (UserStatus)dt.Rows[0]["Status"], db);
                }
                else
                { return null; }
            }
            catch (Exception ex)
            {
                throw ex;
            }
       }
        /// <summary>
        /// Same as GetUser but keyed by Id, and it trims Id, Name, Email and Password before
        /// building the user; returns null for an unknown id.
        /// </summary>
        public static DbUser GetFromDB(int id, IDatabase db)
        {
            try
            {
                string sqlStr;
                sqlStr = string.Format("select Id, Name,Password,Email,Status from tbUSER where Id={0}", id);
                System.Data.DataTable dt = db.ExecQuery(sqlStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return new DbUser(Convert.ToInt32(dt.Rows[0]["Id"].ToString().Trim()), dt.Rows[0]["Name"].ToString().Trim(), dt.Rows[0]["Email"].ToString().Trim(), dt.Rows[0]["Password"].ToString().Trim(), (UserStatus)dt.Rows[0]["Status"], db);
                }
                else
                { return null; }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 项目申请
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="type"></param>
        public void SubmitToProject(int projectId, UserType type, IDatabase db)
        {
            try
            {
                string sqlStr;
                // The new link row starts with Valid 0; Approval later sets Valid to 1 on the row
                // with the same UserId, ProjectId and UserType.
                sqlStr = string.Format("INSERT INTO tbProjectUserRelation (ProjectId,UserId,UserType,Valid) VALUES ({0},{1},{2},{3})",
                    projectId, this.Id, (int)type, 0);
                db.ExecuteCommand(sqlStr);
                // Stored only after the insert succeeds, so a failed insert leaves the previous
                // database handle in place.
                this.mDatabase = db;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Verify()
        {
            try
            {
                string sqlStr;
                // Sets the same Status value that AddToDb inserts, and Unregister sets it back to
                // 0; the cached status field is not changed.
                sqlStr = string.Format("update tbUSER set Status=1 where Id={0}", mId);
                mDatabase.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void Approval(UserType type, DbProject project)
        {
            try
            {
                string sqlStr;
                // All three keys must match the row SubmitToProject inserted; when none match,
                // zero rows change and no error is raised.
                sqlStr = string.Format("update tbProjectUserRelation set Valid=1 where UserId={0} and ProjectId={1} and UserType={2}", this.Id, project.Id, (int)type);
                mDatabase.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns an empty list when the user has no role links or the query returns null; each
        /// DbRole receives this user's mDatabase so its own queries use the same connection.
        /// </summary>
        public List<DbRole> GetRoles()
        {
            try
            {
                List<DbRole> roleList = new List<DbRole>();
                string sqlStr;
                sqlStr = string.Format("SELECT r.Id,Name,Description FROM tbRole AS r INNER JOIN tbUserRoleRelation AS ur ON r.Id=ur.RoleId where ur.UserId={0}", mId);
                System.Data.DataTable dt = mDatabase.ExecQuery(sqlStr);
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        roleList.Add(new DbRole(Convert.ToInt32(dt.Rows[i]["Id"]), dt.Rows[i]["Name"].ToString(), dt.Rows[i]["Description"].ToString(), mDatabase));
                    }
                }
                return roleList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region abstract methods

        public override void AddToDb(IDatabase db)
        {
            try
            {
                string sqlStr;
                sqlStr = string.Format("INSERT INTO tbUSER (Name,Password,Email,Status) VALUES ('{0}','{1}','{2}',{3})", EscapeSql(name), EscapeSql(password), EscapeSql(email), 1);
                db.ExecuteCommand(sqlStr);
                mDatabase = db;
                var idTable = ((SqlServerDb)db).ExecQuery("select max(Id) from tbUSER where Name=@p0", name);
                // When no matching row or only DBNull comes back, mId keeps its previous value.
                if (idTable != null && idTable.Rows.Count > 0 && idTable.Rows[0][0] != DBNull.Value)
                {
                    mId = Convert.ToInt32(idTable.Rows[0][0]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Hashes the bytes of the platform's default encoding, so the same text can hash
        /// differently where that encoding differs. BitConverter yields pairs such as "0A-FF", and
        /// removing the dashes gives "0AFF", so a 16-byte digest becomes 32 uppercase hex
        /// characters. A null argument makes GetBytes throw.
        /// </summary>
        public static string ToMd5(string pw)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = Encoding.Default.GetBytes(pw);
            byte[] strTemp = md5.ComputeHash(t);
            return BitConverter.ToString(strTemp).Replace("-", "");
        }

        public void Unregister()
        {
            try
            {
                string sqlStr;
                // Marks the row with Status 0 but keeps it; RemoveFromDb is the call that deletes
                // it.
                sqlStr = string.Format("UPDATE tbUSER SET Status = 0 WHERE Id = {0}", Id);
                mDatabase.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every role link of this user, then inserts one link per listed role. Each
        /// statement runs on its own, so an exception partway through leaves the deletes and
        /// inserts done so far in place. An empty list leaves the user with no roles, and a role
        /// listed twice is inserted twice.
        /// </summary>
        public void UpdateRole(List<DbRole> roleList)
        {
            try
            {
                string sqlStr;
                sqlStr = string.Format("DELETE FROM tbUserRoleRelation WHERE UserId = {0}", Id);
                mDatabase.ExecuteCommand(sqlStr);
                foreach (DbRole role in roleList)
                {
                    sqlStr = string.Format("insert into tbUserRoleRelation (UserId,RoleId) VALUES ({0},{1})", this.Id, role.Id);
                    mDatabase.ExecuteCommand(sqlStr);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes only the links whose role has the given RoleGroup, keeping roles of other
        /// groups, then inserts every listed role whatever its group.
        /// </summary>
        public void UpdateRole(List<DbRole> roleList,string group)
        {
            try
            {
                string sqlStr;
                //查找身份
                sqlStr = string.Format("SELECT tbUserRoleRelation.Id FROM tbUserRoleRelation INNER JOIN tbRole ON tbUserRoleRelation.RoleId = tbRole.Id WHERE (tbUserRoleRelation.UserId ={0}) AND (tbRole.RoleGroup = '{1}')", Id, EscapeSql(group));
                System.Data.DataTable dt = mDatabase.ExecQuery(sqlStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each link row is deleted by its own Id, one statement per row found by
                        // the query above.
                        sqlStr = string.Format("DELETE FROM tbUserRoleRelation WHERE Id = {0}", dt.Rows[i][0].ToString());
                        mDatabase.ExecuteCommand(sqlStr);
                    }
                }
                foreach (DbRole role in roleList)
                {
                    sqlStr = string.Format("insert into tbUserRoleRelation (UserId,RoleId) VALUES ({0},{1})", this.Id, role.Id);
                    mDatabase.ExecuteCommand(sqlStr);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override void UpdateToDb()
        {
        }


        public void ChangePassword(string newPassword)
        {
            try
            {
                string sqlStr;
                // Stores the MD5 hex of the new password; the in-memory password field keeps its
                // old value.
                sqlStr = string.Format("UPDATE tbUSER SET Password = '{0}' WHERE Id ={1}", ToMd5(newPassword), Id);
                Database.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;  
            }

        }

        public override void RemoveFromDb()
        {
            try
            {
                string sqlStr;
                // Deletes only the tbUSER row; rows in tbUserRoleRelation, tbProjectUserRelation
                // and tbusermessage are not touched here.
                sqlStr = string.Format("DELETE FROM tbUSER WHERE Id = {0}", Id);
                Database.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;  
            }
        }



        /// <summary>
        /// Runs one GetRoles query plus one GetRights call per role and compares each trimmed right
        /// name with a fixed literal. The break leaves only the inner loop, so later roles are
        /// still fetched, but the result stays true once it is set.
        /// </summary>
        public bool IsAdmin()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "系统管理")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Same role-and-right scan as IsAdmin, matching a different literal right name.
        /// </summary>
        public bool IsFamilyManager()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "族库管理")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Same scan as IsAdmin; true as soon as any role holds a right with this literal name.
        /// </summary>
        public bool CanAddFamily()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "添加")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        public bool CanDelFamily()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "删除")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        public bool CanEditFamily()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "修改")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        public bool CanImport()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "导入")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        public bool CanExport()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "导出")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Same scan as IsAdmin with its own literal right name; no role links gives false.
        /// </summary>
        public bool IsProjectManager()
        {
            bool res = false;
            List<DbRole> roleList = this.GetRoles();
            foreach (DbRole role in roleList)
            {
                List<DbRight> rights = role.GetRights();
                foreach (DbRight right in rights)
                {
                    if (right.Name.Trim() == "项目管理")
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }
        #endregion

        public override string ToString()
        {
            // Returns null when the name was never set.
            return name;
        }



        /// <summary>
        /// Reads every tbUSER row with no trimming, unlike GetFromDB; a null table gives an empty
        /// list.
        /// </summary>
        public static List<DbUser> GetAllUsers(IDatabase db)
        {
            try
            {
                List<DbUser> res = new List<DbUser>();
                string sqlStr = string.Format("select Id, Name,Password,Email,Status from TBUSER");
                System.Data.DataTable dt = db.ExecQuery(sqlStr);
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        res.Add(new DbUser(Convert.ToInt32(dt.Rows[i]["Id"].ToString()), dt.Rows[i]["Name"].ToString(), dt.Rows[i]["Email"].ToString(), dt.Rows[i]["Password"].ToString(), (UserStatus)dt.Rows[i]["Status"], db));
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// sends a message to the user with the given name
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="message"></param>
        public void SendMessage(string userName, string message)
        {
            // Resolves the recipient through GetUser on this user's database, so the name must
            // match exactly. The message is stored with Status 0, which NewMessageCount counts,
            // and with the date written in the current culture's default format. An unknown name
            // throws with the literal message.
            try
            {
                DbUser user = GetUser(userName, mDatabase);
                if (user != null)
                {
                    string sqlStr = string.Format("insert into tbusermessage (SenderUid,ReceiverUid,Message,Status,Date) VALUES ({0},{1},'{2}',{3},'{4}')", this.Id, user.Id, EscapeSql(message),0,DateTime.Now.ToString());
                    mDatabase.ExecuteCommand(sqlStr);
                }
                else
                {
                    throw new Exception("用户不存在。");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void IncreaseCount()
        {
            try
            {
                // Adds one to the Count column that GetCount reads; zero matching rows changes
                // nothing.
                string sqlStr = string.Format("update tbUSER set Count=Count+1 where id={0}", this.Id);
                mDatabase.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region v1.4.2改版新增
        /// <summary>
        /// Makes one query for the messages, then two GetFromDB lookups per row for receiver and
        /// sender, so n messages cost 1 + 2n queries plus whatever each msg.UpdateToDb call runs.
        /// Dates are parsed in the current culture, the same way SendMessage writes them.
        /// </summary>
        public List<DbUserMessage> GetMessage()
        {
            try
            {
                List<DbUserMessage> msgList = new List<DbUserMessage>();
                string sqlStr = string.Format("select Id,ReceiverUid,Date,SenderUid,Message,Status from tbusermessage where ReceiverUid={0}", this.Id);
                System.Data.DataTable dt = mDatabase.ExecQuery(sqlStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A sender or receiver id with no tbUSER row yields null for that side,
                        // because GetFromDB returns null.
                        DbUserMessage msg = new DbUserMessage(Convert.ToInt32(dt.Rows[i]["Id"]), DbUser.GetFromDB(Convert.ToInt32( dt.Rows[i]["ReceiverUid"].ToString()),mDatabase), DbUser.GetFromDB(Convert.ToInt32(dt.Rows[i]["SenderUid"].ToString()), mDatabase), Convert.ToDateTime(dt.Rows[i]["Date"].ToString()), dt.Rows[i]["Message"].ToString(), (ReadStatus)Convert.ToInt32(dt.Rows[i]["Status"].ToString()), mDatabase);
                        msg.UpdateToDb();
                        msgList.Add(msg);
                    }
                }
                return msgList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int NewMessageCount
        {
            get
            {
                try
                {
                    // Counts the receiver's rows with Status 0 by loading them all; a null table
                    // gives 0.
                    string sqlStr = string.Format("select * from tbusermessage where Status={0} AND ReceiverUid={1}", 0,this.Id);
                    System.Data.DataTable dt = mDatabase.ExecQuery(sqlStr);
                    if (dt == null)
                        return 0;
                    return dt.Rows.Count;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion

        public static DbUser System
        {
            get
            {
                // Each read opens a new default connection and looks the user up again; it returns
                // null when no user has that name.
                return DbUser.GetUser("SYSTEM", SqlServerDb.Default);
            }
        }
    }
}
