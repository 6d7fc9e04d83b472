-- The Access database LoadParam.mdb that DataAccess reads (the OleDb stand-in makes LoadParam.db
-- from this script): the timbering table, each material's name and its factor (Timbering.GetDrXs).
CREATE TABLE Timbering (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    DrXs TEXT NOT NULL
);
