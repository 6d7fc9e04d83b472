/*
 * Exercises the database service's users, roles, projects, openings and messages, checking each
 * change by reading it back through SqlServerDb.Default. The constructor deletes the database
 * file, so every test sees only the initial rows, among them an admin user whose password is
 * admin. Dispose writes back Config.xml, which some tests change to set the auto-login user or the
 * server name. Register adds a user and reloads it by name, so tests work with the stored row,
 * including its Id and status, rather than the object they built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assist;
using XmlUtils = WelviVio.Revit.MEP.Opening.XmlUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DBService;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 002: users, roles, projects, openings and messages in the service's database (the
    /// shipped schema, run by the SQL Server stand-in on a fresh database file for each test).
    /// </summary>
    public class DBServiceTests : IDisposable
    {
        /// <summary>
        /// Config.xml in the data folder holds the server and auto-login values the tests rewrite;
        /// it is read once per test instance and written back in Dispose.
        /// </summary>
        private static readonly string configFile = Path.Combine(Product.DataLocation, "Config.xml");
        private readonly string savedConfig;

        public DBServiceTests()
        {
            // With the file gone, each test starts without the users, projects or messages earlier
            // tests added.
            File.Delete(Path.Combine(Product.DataLocation, "bimdbservice.db"));
            savedConfig = File.ReadAllText(configFile);
        }

        public void Dispose()
        {
            File.WriteAllText(configFile, savedConfig);
        }

        /// <summary>
        /// The email is built from the name, and the password is stored as its MD5; the user is
        /// then read back by name.
        /// </summary>
        private static DbUser Register(string name, string password)
        {
            new DbUser(name, name + "@example.com", DbUser.ToMd5(password)).AddToDb(SqlServerDb.Default);
            return DbUser.GetUser(name, SqlServerDb.Default);
        }

        [Fact]
        public void ProjectManagerCommand_ShowsTheWindowLoggedInAsTheSavedUser()
        {
            // The command logs in with these saved AutoUser and AutoPwd values, so the test
            // expects admin as the window's current user.
            XmlUtils.WriteConfigFile(configFile, "AutoUser", "value", "admin");
            XmlUtils.WriteConfigFile(configFile, "AutoPwd", "value", "admin");
            new DbProject("Tower", "", "", "", "").AddToDb(SqlServerDb.Default);

            string message;
            Result result = TestHost.Run(new CmdProjectManager(), new Document(), out message);

            // GetInstance returns the same window the command showed, which is why Assert.Same
            // holds; it is closed in finally even if an assertion fails.
            DlgPM window = DlgPM.GetInstance();
            try
            {
                Assert.Equal(Result.Succeeded, result);
                Assert.True(window.Visible);
                Assert.Equal("admin", window.CurrentUser.Name);
                Assert.Same(window, DlgPM.GetInstance());
            }
            finally
            {
                window.Close();
            }
        }

        [Fact]
        public void Login_ChangePassword_TheNewPasswordIsStoredAsItsMd5()
        {
            DbUser admin = DbUser.GetUser("admin", SqlServerDb.Default);
            // The stored password is the MD5 of the plain text, both for the initial admin and
            // after ChangePassword.
            Assert.Equal(DbUser.ToMd5("admin"), admin.Password);

            admin.ChangePassword("secret");

            Assert.Equal(DbUser.ToMd5("secret"), DbUser.GetUser("admin", SqlServerDb.Default).Password);
            // An unknown name gives null rather than throwing.
            Assert.Null(DbUser.GetUser("nobody", SqlServerDb.Default));
        }

        [Fact]
        public void Registration_VerifyAndUnregister_SetTheUserStatus()
        {
            DbUser user = Register("li", "pw");
            // A newly registered user is already Checked; Unregister sets NoCheck and Verify sets
            // Checked again, each read back by Id with GetFromDB.
            Assert.Equal(UserStatus.Checked, user.Stsaus);

            user.Unregister();
            Assert.Equal(UserStatus.NoCheck, DbUser.GetFromDB(user.Id, SqlServerDb.Default).Stsaus);
            user.Verify();
            Assert.Equal(UserStatus.Checked, DbUser.GetFromDB(user.Id, SqlServerDb.Default).Stsaus);
        }

        [Fact]
        public void Roles_AddSetAndRemove_GiveAndTakeTheRights()
        {
            SqlServerDb db = SqlServerDb.Default;
            DbUser user = Register("wang", "pw");
            // admin is an administrator from the start, while a new user has no project manager
            // right until a role grants it.
            Assert.True(DbUser.GetUser("admin", db).IsAdmin());
            Assert.False(user.IsProjectManager());

            new DbRole("审核员", "", "PM").AddToDb(db);
            DbRole role = DbRole.GetAllRoles(db, "PM").Find(r => r.Name == "审核员");
            // The role gets only the right named 项目管理, which makes the user a project manager but
            // not an admin; both the role lookup and UpdateRole use the scope PM.
            role.UpdateRights(DbRight.GetAllRights(db).FindAll(r => r.Name == "项目管理"));
            user.UpdateRole(new List<DbRole> { role }, "PM");
            Assert.True(user.IsProjectManager());
            Assert.False(user.IsAdmin());

            // Removing the role also takes it from the user, so GetRoles is then empty.
            role.RemoveFromDb();
            Assert.DoesNotContain(DbRole.GetAllRoles(db, "PM"), r => r.Name == "审核员");
            Assert.Empty(user.GetRoles());
        }

        [Fact]
        public void Projects_CreateFindByModelAndRemove()
        {
            SqlServerDb db = SqlServerDb.Default;
            new DbProject("Tower", "24 floors", @"C:\Models\Tower.rvt", @"C:\Models\Tower-S.rvt", "").AddToDb(db);
            DbProject project = DbProject.GetFromDB(db).Find(p => p.Name == "Tower");
            DbUser user = Register("zhao", "pw");
            // Submitting and then approving as 结构工程师 puts the user among the project's structure
            // engineers and not among its architecture engineers.
            user.SubmitToProject(project.Id, UserType.结构工程师, db);
            user.Approval(UserType.结构工程师, project);

            Assert.Equal("zhao", Assert.Single(project.GetAllStructureEngineer()).Name);
            Assert.Empty(project.GetAllArchEngineer());
            // A document maps to a project when its path equals one of the project's model paths,
            // here the structure model. A workshared local copy maps through its central file
            // name, here the architecture model. Any other path gives null.
            Assert.Equal(project.Id, DbProject.GetProjectByCurrentDoc(new Document { PathName = @"C:\Models\Tower-S.rvt" }).Id);
            Document local = new Document { PathName = @"D:\Local\Tower_zhao.rvt", WorksharingCentralFilename = @"C:\Models\Tower.rvt" };
            Assert.Equal(project.Id, DbProject.GetProjectByCurrentDoc(local).Id);
            Assert.Null(DbProject.GetProjectByCurrentDoc(new Document { PathName = @"C:\Models\Other.rvt" }));

            // A raw tbBeam row tied to the project appears in BeamToModify, and removing the
            // project removes that row as well.
            db.ExecuteCommand("INSERT INTO tbBeam (ProjectId) VALUES (@p0)", project.Id);
            Assert.Single(project.BeamToModify());
            project.RemoveFromDb();
            Assert.Empty(DbProject.GetFromDB(db));
            Assert.Empty(project.BeamToModify());
        }

        [Fact]
        public void Openings_StoreTheirEdgeLoopAndModelPath()
        {
            SqlServerDb db = SqlServerDb.Default;
            DbProject project = new DbProject("Tower", "", "arch.rvt", "stru.rvt", "mep.rvt");
            project.AddToDb(db);
            // Two edges, out along X and back again, the second with bulge 1; the loop is stored
            // with the opening and read back edge by edge.
            DbEdgeLoop loop = new DbEdgeLoop(new List<DbEdge> { new DbEdge(new XYZ(0, 0, 0), new XYZ(2, 0, 0), 0), new DbEdge(new XYZ(2, 0, 0), new XYZ(0, 0, 0), 1) });
            DbOpening opening = new DbOpening(project.Id, loop, 11, 22, OpeningType.Rme);
            opening.AddToDb(db);

            DbOpening stored = Assert.Single(project.OpeningToModify());
            Assert.Equal(OpeningType.Rme, stored.OpeningType);
            Assert.Equal(2, stored.EdgeLoop.Count);
            Assert.Equal(2.0, stored.EdgeLoop[0].EndPt.X);
            Assert.Equal(1.0, stored.EdgeLoop[1].Bulge);
            // ModelPath and ArchPath come from the owning project: its MEP path and its
            // architecture path.
            Assert.Equal("mep.rvt", opening.ModelPath);
            Assert.Equal("arch.rvt", opening.ArchPath);

            opening.RemoveFromDb();
            Assert.Empty(project.OpeningToModify());
            // Removing the opening removes its edge loop too, so reading the loop by Id returns no
            // edges.
            Assert.Equal(0, DbEdgeLoop.GetFromDB(loop.Id, db).Count);
        }

        [Fact]
        public void Projects_RemovingAProjectRemovesItsOpenings()
        {
            SqlServerDb db = SqlServerDb.Default;
            DbProject project = new DbProject("Tower", "", "arch.rvt", "stru.rvt", "mep.rvt");
            project.AddToDb(db);
            DbEdgeLoop loop = new DbEdgeLoop(new List<DbEdge> { new DbEdge(new XYZ(0, 0, 0), new XYZ(2, 0, 0), 0), new DbEdge(new XYZ(2, 0, 0), new XYZ(0, 0, 0), 1) });
            new DbOpening(project.Id, loop, 11, 22, OpeningType.Rme).AddToDb(db);

            // Removing the project cascades to its openings and their edge loops.
            project.RemoveFromDb();

            Assert.Empty(DbProject.GetFromDB(db));
            Assert.Empty(project.OpeningToModify());
            Assert.Equal(0, DbEdgeLoop.GetFromDB(loop.Id, db).Count);
        }

        [Fact]
        public void Messages_SendReadAndUnknownReceiver()
        {
            DbUser admin = DbUser.GetUser("admin", SqlServerDb.Default);
            DbUser li = Register("li", "pw");
            // The receiver is looked up by name.
            admin.SendMessage("li", "请审核图纸");

            // The new message counts in NewMessageCount until the Readed status is written back
            // with UpdateToDb, after which the count is 0.
            Assert.Equal(1, li.NewMessageCount);
            DbUserMessage message = Assert.Single(li.GetMessage());
            Assert.Equal("请审核图纸", message.Text);
            Assert.Equal("admin", message.Sender.Name);
            Assert.Equal("未读", message.StatusString);
            message.SetStatus(ReadStatus.Readed);
            message.UpdateToDb();
            Assert.Equal(0, li.NewMessageCount);

            // An unknown receiver name throws a plain Exception.
            Assert.Throws<Exception>(() => admin.SendMessage("nobody", "?"));
        }

        [Fact]
        public void Connection_OnlyTheConfiguredServerOfThisMachineAnswers()
        {
            // Only localhost with the database bimdbservice and the user bim connects; another
            // host or another database name fails.
            Assert.True(SqlServerDb.TestConnect("localhost", "bimdbservice", "bim", ""));
            Assert.False(SqlServerDb.TestConnect("db.example.com", "bimdbservice", "bim", ""));
            Assert.False(SqlServerDb.TestConnect("localhost", "nodb", "bim", ""));

            // Once Server in Config.xml names another host, SqlServerDb.Default throws an
            // Exception whose message contains 服务器连接异常; Dispose restores the file.
            XmlUtils.WriteConfigFile(configFile, "Server", "value", "db.example.com");
            Exception error = Assert.Throws<Exception>(() => SqlServerDb.Default);
            Assert.Contains("服务器连接异常", error.Message);
        }
    }
}
