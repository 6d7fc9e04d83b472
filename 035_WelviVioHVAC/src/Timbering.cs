/*
 * Reads DrXs values from the Timbering table through DataAccess and returns them as text, falling
 * back to "1.00" when no row matches or the query throws.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;

namespace WelviVio.HVAC
{
    public class Timbering
    {
        public static string GetDrXs(string strName)
        {
            try
            {
                // Doubling quotes keeps the name inside the SQL literal, and null becomes empty,
                // so LIKE '%%' matches any row.
                string safeName = (strName ?? "").Replace("'", "''");
                DataSet ds = DataAccess.GetDataSet("select DrXs from Timbering where Name like '%" + safeName + "%'", "Timbering");
                DataTable dt = ds.Tables["Timbering"];
                if (dt.Rows.Count > 0)
                {
                    // When several names match, the first returned row wins.
                    return dt.Rows[0][0].ToString();
                }
                return "1.00";
            }
            catch (Exception)
            {
                return "1.00";
            }
        }
        public static string GetDrXs()
        {
            try
            {
                return "1.00";
            }
            catch (Exception)
            {
                return "1.00";
            }
        }
        public static int GetCount()
        {
            DataSet ds = DataAccess.GetDataSet("select * from Timbering", "Timbering");
            // Unlike GetDrXs, any query failure propagates to the caller.
            return ds.Tables[0].Rows.Count;
        }
    }
}
