/*
 * Stores an outline as a loop of DbEdge values. AddToDb writes one tbEdgeLoop row with the edge
 * count, reads that row's Id, and then writes one tbEdge row per edge pointing at it. GetFromDB
 * reads the edges of a loop Id back into a new loop. A loop can also be built in memory from a
 * list or by appending other loops, and walked with foreach or the indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// 边界路径: a closed loop of edges (an opening's outline), one row of tbEdgeLoop and one row of
    /// tbEdge per edge, in loop order.
    /// </summary>
    public class DbEdgeLoop : DbObject, IEnumerable<DbEdge>
    {
        /// <summary>
        /// Owned by the loop: the constructor and AddLoop copy edges in, so later changes to a
        /// caller's list do not reach it.
        /// </summary>
        private List<DbEdge> mEdges = new List<DbEdge>();

        public DbEdgeLoop()
        {
        }

        public DbEdgeLoop(List<DbEdge> edges)
        {
            mEdges.AddRange(edges);
        }

        public int Count
        {
            get { return mEdges.Count; }
        }

        /// <summary>
        /// Out-of-range indexes throw as List&lt;T&gt; does.
        /// </summary>
        public DbEdge this[int index]
        {
            get { return mEdges[index]; }
        }

        /// <summary>
        /// Appends the other loop's edges after this loop's, in their order; the other loop keeps
        /// its own list.
        /// </summary>
        public void AddLoop(DbEdgeLoop loop)
        {
            mEdges.AddRange(loop.mEdges);
        }

        public IEnumerator<DbEdge> GetEnumerator()
        {
            return mEdges.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mEdges.GetEnumerator();
        }

        public static DbEdgeLoop GetFromDB(int id, IDatabase db)
        {
            DbEdgeLoop loop = new DbEdgeLoop();
            // Edges come back sorted by their tbEdge Id. A loop Id with no edge rows gives an
            // empty loop that still takes that Id.
            DataTable table = ((SqlServerDb)db).ExecQuery("SELECT StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge FROM tbEdge WHERE EdgeLoopId=@p0 ORDER BY Id", id);
            foreach (DataRow row in table.Rows)
            {
                XYZ start = new XYZ(Convert.ToDouble(row["StartX"]), Convert.ToDouble(row["StartY"]), Convert.ToDouble(row["StartZ"]));
                XYZ end = new XYZ(Convert.ToDouble(row["EndX"]), Convert.ToDouble(row["EndY"]), Convert.ToDouble(row["EndZ"]));
                loop.mEdges.Add(new DbEdge(start, end, Convert.ToDouble(row["Bulge"])));
            }
            loop.mId = id;
            loop.mDatabase = db;
            return loop;
        }

        public override void AddToDb(IDatabase db)
        {
            SqlServerDb server = (SqlServerDb)db;
            server.ExecuteCommand("INSERT INTO tbEdgeLoop (EdgeCount) VALUES (@p0)", mEdges.Count);
            // The loop row's Id must be known before the edges are written, since each edge row
            // stores it as EdgeLoopId.
            mId = Convert.ToInt32(db.ExecQuery("select max(Id) from tbEdgeLoop").Rows[0][0]);
            foreach (DbEdge edge in mEdges)
            {
                server.ExecuteCommand("INSERT INTO tbEdge (EdgeLoopId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)",
                    mId, edge.StartPt.X, edge.StartPt.Y, edge.StartPt.Z, edge.EndPt.X, edge.EndPt.Y, edge.EndPt.Z, edge.Bulge);
            }
            mDatabase = db;
        }

        public override void UpdateToDb()
        {
        }

        public override void RemoveFromDb()
        {
            SqlServerDb server = (SqlServerDb)mDatabase;
            // Edge rows are deleted before the loop row, so none is left pointing at a deleted
            // loop Id.
            server.ExecuteCommand("DELETE FROM tbEdge WHERE EdgeLoopId=@p0", mId);
            server.ExecuteCommand("DELETE FROM tbEdgeLoop WHERE Id=@p0", mId);
        }
    }

    /// <summary>
    /// One edge of a loop: a line from StartPt to EndPt, or an arc when Bulge is not 0.
    /// </summary>
    public class DbEdge
    {
        private XYZ mStartPt;
        private XYZ mEndPt;
        private double mBulge;

        public DbEdge(XYZ startPt, XYZ endPt, double bulge)
        {
            mStartPt = startPt;
            mEndPt = endPt;
            mBulge = bulge;
        }

        public XYZ StartPt
        {
            get { return mStartPt; }
        }

        public XYZ EndPt
        {
            get { return mEndPt; }
        }

        public double Bulge
        {
            get { return mBulge; }
        }
    }
}
