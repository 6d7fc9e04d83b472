/*
 * Writes family rows to an SQLite family library by passing positional parameters @p0, @p1 and so
 * on to FamilyLibDatabase.ExecuteCommand, while reading is inherited from SqlServerFamilyTable.
 * Add, Update and ReDateByNow hide the base methods with new, so a call made through a
 * SqlServerFamilyTable reference still runs the base versions. Listing IFamilyTable again lets
 * calls through that interface reach these methods wherever the signatures match. ImageBytes turns
 * the family image into the stored bytes.
 */
using System;
using System.Data.Common;
using System.Drawing.Imaging;
using System.IO;

namespace SolneRio.DataManager
{
    /// <summary>
    /// SQLite 族表：读取与 SQL Server 族表相同；写入用通用的带参数命令。
    /// </summary>
    public class SqliteFamilyTable : SqlServerFamilyTable, IFamilyTable
    {
        /// <summary>
        /// Kept here as well as passed to the base, because every write below calls ExecuteCommand
        /// on it directly.
        /// </summary>
        private FamilyLibDatabase mDatabase;

        public SqliteFamilyTable(FamilyLibDatabase db)
            : base(db)
        {
            mDatabase = db;
        }

        /// <summary>
        /// 在调用者的事务中添加族，图例名取自分类
        /// </summary>
        public new bool Add(DbCategory category, DbFamily family, DbTransaction tr)
        {
            // Parameters bind by position, so the thirteen values after tr fill @p0 to @p12 in
            // order, and the column list and the argument list must change together. ParentId
            // takes the category's Guid as text, and KeyName comes from the category.
            mDatabase.ExecuteCommand("insert into [FamilyTable]([FamilyName],[FamilyImg],[ParentId],[Limit],[Version],[Description],[GUID],[Date],[KeyName],[eID1],[eID2],[tag1],[tag2]) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)",
                tr, family.Name, ImageBytes(family), category.Guid.ToString(), family.Limit, family.Version, family.Description, family.Guid.ToString(), family.Date,
                category.KeyName, family.ExData.Eid1, family.ExData.Eid2, family.ExData.Tag1, family.ExData.Tag2);
            // Brings the in-memory family in line with the row just written: it takes the
            // category's KeyName and is bound to this database.
            family.KeyName = category.KeyName;
            family.SetDatabase(mDatabase);
            return true;
        }

        public new bool Update(DbFamily family)
        {
            // @p11 is the family's Guid in the where clause, and success is any result other than
            // -1. The command runs without a transaction and leaves [Date] unchanged; ReDateByNow
            // sets it.
            return mDatabase.ExecuteCommand("update [FamilyTable] set [FamilyName]=@p0,[ParentId]=@p1,[Limit]=@p2,[Version]=@p3,[Description]=@p4,[FamilyImg]=@p5,[KeyName]=@p6,[eID1]=@p7,[eID2]=@p8,[tag1]=@p9,[tag2]=@p10 where [GUID]=@p11",
                null, family.Name, family.ParentId.ToString(), family.Limit, family.Version, family.Description, ImageBytes(family), family.KeyName,
                family.ExData.Eid1, family.ExData.Eid2, family.ExData.Tag1, family.ExData.Tag2, family.Guid.ToString()) != -1;
        }

        public new void ReDateByNow(DbFamily family)
        {
            // Stamps the row, found by its Guid text, with the local current time.
            mDatabase.ExecuteCommand("update [FamilyTable] set [Date]=@p0 where [GUID]=@p1", null, DateTime.Now, family.Guid.ToString());
        }

        private static byte[] ImageBytes(DbFamily family)
        {
            // A family without an image stores null in FamilyImg.
            if (family.Image == null)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            // The image is re-encoded as JPEG whatever its source format, so the stored bytes can
            // differ from the original file.
            family.Image.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }
    }
}
