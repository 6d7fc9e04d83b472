-- The user, role and project database that DBService's SqlServerDb opens (Data\Config.xml: DbName).
-- Column types are SQL Server's; the SQL Server stand-in creates the database from this script.
CREATE TABLE tbUSER (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(50) NOT NULL, Password nvarchar(50), Email nvarchar(100), Status int NOT NULL DEFAULT 0, Count int NOT NULL DEFAULT 0);
CREATE TABLE tbRole (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(50) NOT NULL, Description nvarchar(200), RoleGroup nvarchar(20));
CREATE TABLE tbRight (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(50) NOT NULL);
CREATE TABLE tbUserRoleRelation (Id INTEGER PRIMARY KEY AUTOINCREMENT, UserId int NOT NULL, RoleId int NOT NULL);
CREATE TABLE tbRoleRightRelation (Id INTEGER PRIMARY KEY AUTOINCREMENT, RoleId int NOT NULL, RightId int NOT NULL);
CREATE TABLE tbproject (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(100) NOT NULL, Infomation nvarchar(500), RacPath nvarchar(260), RstPath nvarchar(260), RmePath nvarchar(260));
CREATE TABLE tbProjectUserRelation (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, UserId int NOT NULL, UserType int NOT NULL, Valid int NOT NULL DEFAULT 0);
CREATE TABLE tbUserMessage (Id INTEGER PRIMARY KEY AUTOINCREMENT, SenderUid int NOT NULL, ReceiverUid int NOT NULL, Message nvarchar(1000), Status int NOT NULL DEFAULT 0, Date datetime);
CREATE TABLE tbEdgeLoop (Id INTEGER PRIMARY KEY AUTOINCREMENT, EdgeCount int);
CREATE TABLE tbEdge (Id INTEGER PRIMARY KEY AUTOINCREMENT, EdgeLoopId int NOT NULL, StartX float, StartY float, StartZ float, EndX float, EndY float, EndZ float, Bulge float);
CREATE TABLE tbopening (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RacId int, ModelId int, EdgeLoopId int, OpeningType int);
-- Openings to be cut where ducts, pipes and cable trays cross walls and floors (025's DbWallToBeOpened, DbFloorToBeOpened); sizes in mm, point in feet.
CREATE TABLE tbOpeningToBeOpened (Id INTEGER PRIMARY KEY AUTOINCREMENT, Guid nvarchar(36) NOT NULL, ProjectId int NOT NULL, HostId int, PtX float, PtY float, PtZ float, SectionType int, Parameter1 float, Parameter2 float, BoxSectionType int, BoxParameter1 float, BoxParameter2 float, BoxParameter3 float, BoxParameter4 float, CutType int, HostType int, Level nvarchar(100), Status int NOT NULL DEFAULT 0, Remark nvarchar(200));
-- Members of the structure model to build in the architectural model (011's structure import): RacId names the old element there; points in feet.
CREATE TABLE tbBeam (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RacId int NOT NULL DEFAULT 0, ModelId int NOT NULL DEFAULT 0, StartX float NOT NULL DEFAULT 0, StartY float NOT NULL DEFAULT 0, StartZ float NOT NULL DEFAULT 0, EndX float NOT NULL DEFAULT 0, EndY float NOT NULL DEFAULT 0, EndZ float NOT NULL DEFAULT 0, Bulge float NOT NULL DEFAULT 0, SectionType int NOT NULL DEFAULT 0, Parameter1 float NOT NULL DEFAULT 0, Parameter2 float NOT NULL DEFAULT 0);
CREATE TABLE tbColumn (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RacId int NOT NULL DEFAULT 0, ModelId int NOT NULL DEFAULT 0, LocationX float NOT NULL DEFAULT 0, LocationY float NOT NULL DEFAULT 0, LocationZ float NOT NULL DEFAULT 0, Angle float NOT NULL DEFAULT 0, Height float NOT NULL DEFAULT 0, SectionType int NOT NULL DEFAULT 0, Parameter1 float NOT NULL DEFAULT 0, Parameter2 float NOT NULL DEFAULT 0);
CREATE TABLE tbStruWall (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RacId int NOT NULL DEFAULT 0, ModelId int NOT NULL DEFAULT 0, StartX float NOT NULL DEFAULT 0, StartY float NOT NULL DEFAULT 0, StartZ float NOT NULL DEFAULT 0, EndX float NOT NULL DEFAULT 0, EndY float NOT NULL DEFAULT 0, EndZ float NOT NULL DEFAULT 0, Bulge float NOT NULL DEFAULT 0, Height float NOT NULL DEFAULT 0, Thick float NOT NULL DEFAULT 0);
CREATE TABLE tbSlab (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RacId int NOT NULL DEFAULT 0, ModelId int NOT NULL DEFAULT 0, EdgeLoopId int NOT NULL DEFAULT 0, Thick float NOT NULL DEFAULT 0);
CREATE TABLE tbDitch (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL);
CREATE TABLE tbElementForRemove (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, ElementId int NOT NULL DEFAULT 0, ElementType int NOT NULL DEFAULT 0, Category int NOT NULL DEFAULT 0);
-- Rooms of the architectural model shared with the other disciplines (011's room information sharing).
CREATE TABLE tbRoomInfo (Id INTEGER PRIMARY KEY AUTOINCREMENT, ProjectId int NOT NULL, RoomId int NOT NULL, Name nvarchar(100), Number nvarchar(50), Area float NOT NULL DEFAULT 0);

INSERT INTO tbRight (Name) VALUES ('系统管理'), ('项目管理'), ('创建项目'), ('删除项目'), ('修改项目'), ('加入项目'), ('族库管理'), ('添加'), ('删除'), ('修改'), ('导入'), ('导出');
INSERT INTO tbRole (Name, Description, RoleGroup) VALUES ('系统管理员', '全部权限', 'PM'), ('项目经理', '创建、修改、删除项目', 'PM'), ('工程师', '加入项目', 'PM');
INSERT INTO tbRoleRightRelation (RoleId, RightId) SELECT 1, Id FROM tbRight;
INSERT INTO tbRoleRightRelation (RoleId, RightId) SELECT 2, Id FROM tbRight WHERE Name IN ('项目管理', '创建项目', '删除项目', '修改项目', '加入项目');
INSERT INTO tbRoleRightRelation (RoleId, RightId) SELECT 3, Id FROM tbRight WHERE Name = '加入项目';
-- SYSTEM sends the system's messages; admin (password admin) is the first administrator.
INSERT INTO tbUSER (Name, Password, Email, Status) VALUES ('SYSTEM', '', '', 1), ('admin', '21232F297A57A5A743894A0E4A801FC3', '', 1);
INSERT INTO tbUserRoleRelation (UserId, RoleId) VALUES (2, 1);
