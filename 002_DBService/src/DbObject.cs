using SolneRio.DataManager;

namespace DBService
{
    /// <summary>
    /// A row of the service's database: its Id and the database it was read from or added to.
    /// </summary>
    public abstract class DbObject
    {
        protected int mId;
        protected IDatabase mDatabase;

        public int Id
        {
            get { return mId; }
        }

        public IDatabase Database
        {
            get { return mDatabase; }
        }

        public abstract void AddToDb(IDatabase db);

        public abstract void UpdateToDb();

        public abstract void RemoveFromDb();
    }
}
