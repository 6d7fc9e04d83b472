namespace SolneRio.DataManager
{
    /// <summary>
    /// SQL Server 族库分类表访问类：与 SQLite 同表同 SQL。
    /// </summary>
    public class SqlServerCategoryTable : SqliteCategoryTable
    {
        public SqlServerCategoryTable(FamilyLibDatabase db)
            : base(db)
        {
        }
    }
}
