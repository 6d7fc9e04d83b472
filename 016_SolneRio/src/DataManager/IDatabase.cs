/*
 * Runs a SQL query string into a DataTable, or a command string returning an int.
 */
using System.Data;
namespace SolneRio.DataManager
{
    public interface IDatabase
    {
        DataTable ExecQuery(string sqlStr);

        int ExecuteCommand(string commandStr);

    }
}
