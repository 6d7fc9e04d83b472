/*
 * Stores a family's file; Add and Remove take a DbTransaction so they can join a caller's
 * transaction, while Replace does not.
 */
using System.IO;
using System.Data.SQLite;
using System.Data.Common;

namespace SolneRio.DataManager
{
    public interface IFamilyFileTable
    {
        bool Add(DbFamily family, FileInfo fi, DbTransaction tr);
        bool Remove(DbFamily family, DbTransaction tr);
        FileInfo this[DbFamily Family] { get; }
        bool Replace(DbFamily family, FileInfo fi);
        
    }
}
