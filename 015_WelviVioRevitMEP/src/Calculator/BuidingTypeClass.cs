/*
 * Loads one record of lighting standards for a given ID from a SQLite database and keeps it in
 * static properties that other code reads later. GetDataToCreateRoom builds the connection string
 * from the application root path, connects, and queries the IllAndPower table. It then copies the
 * first matching row into BuidingType and DataList1. Because both properties are static, each
 * successful call replaces the values from the previous one.
 */
using System;
using System.Linq;
using System.Data;

namespace WelviVio.Revit.MEP.Calculator
{
    public class BuidingTypeClass
    {
        private static string buidingType;
        private static DataBuidingType DataList;

        /// <summary>
        /// 建筑类别
        /// </summary>
        public static string BuidingType
        {
            get { return buidingType; }
            set { buidingType = value; }
        }

        public static DataBuidingType DataList1
        {
            get { return DataList; }
            set { DataList = value; }
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool GetDataToCreateRoom(string id)
        {
            //获取数据库绝对路径
            string dbPath = Assist.AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3";

            //数据库文件连接字符串
            string databasePath = "Data Source=" + dbPath + ";Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=10";

            //连接Sqlite
            try
            {
                // Any exception while connecting is discarded, and execution goes on to the query.
                HYElectricCommon.SqLiteHelper.SqlLiteDatabase(databasePath);
            }
            catch (Exception) { }

            //获取数据表数据
            string safeId = (id ?? string.Empty).Replace("'", "''");
            DataTable dt = HYElectricCommon.Database.ExecQuery(string.Format("select [BuildingType],[Place],[ReferencePlane],[PowerDensityNowV],[PowerDensityObjV],[IlluminanceStandard],[GlareValue],[Ra] from [IllAndPower] where [ID]='{0}'", safeId));

            //假如数据集为空 返回False结束函数
            if (dt == null)
            {
                return false;
            }
            //检索有效的第一行数据
            if (dt.Rows.Count > 0)
            {
                // If reading a column throws, the method returns false, but BuidingType may
                // already hold the new value.
                try
                {
                    DataRow dr = dt.Rows[0];
                    BuidingType = dr["BuildingType"].ToString();
                    DataBuidingType d = new DataBuidingType(dr["place"].ToString(), dr["ReferencePlane"].ToString(), dr["PowerDensityNowV"].ToString(), dr["PowerDensityObjV"].ToString(), dr["IlluminanceStandard"].ToString(), dr["GlareValue"].ToString(), dr["Ra"].ToString(),id);
                    DataList1 = d;
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            // Zero matching rows returns false and leaves both properties unchanged.
            return false;
        }
    }
}
