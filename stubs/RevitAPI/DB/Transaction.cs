// Stand-in for the CAD program's API: transactions keep their status; rollback puts back what
// changed in the document since start.
namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error }

    public class Transaction : System.IDisposable
    {
        private readonly Document m_doc;
        private string m_name;

        public Transaction(Document document) : this(document, "Transaction") { }

        public Transaction(Document document, string name)
        {
            m_doc = document;
            m_name = name;
        }

        public string GetName() { return m_name; }
        public void SetName(string name) { m_name = name; }
        public TransactionStatus GetStatus() { return Status; }
        public bool HasStarted() { return Status == TransactionStatus.Started; }
        public bool HasEnded() { return Status == TransactionStatus.Committed || Status == TransactionStatus.RolledBack; }

        private TransactionStatus Status { get; set; } = TransactionStatus.Uninitialized;

        public TransactionStatus Start()
        {
            if (m_doc.OpenTransaction != null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("Another transaction is already open in the document.");
            m_doc.OpenTransaction = this;
            m_doc.BeginChanges();
            return Status = TransactionStatus.Started;
        }

        public TransactionStatus Start(string name) { m_name = name; return Start(); }

        public TransactionStatus Commit()
        {
            if (Status != TransactionStatus.Started)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            m_doc.KeepChanges();
            m_doc.OpenTransaction = null;
            return Status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (Status != TransactionStatus.Started)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            m_doc.RollBackChanges();
            m_doc.OpenTransaction = null;
            return Status = TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (Status == TransactionStatus.Started) RollBack();
        }
    }

    /// <summary>A sub-transaction inside an open transaction: its rollback puts back what changed since its start.</summary>
    public class SubTransaction : System.IDisposable
    {
        private readonly Document m_doc;
        private TransactionStatus m_status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document) { m_doc = document; }

        public TransactionStatus Start()
        {
            m_doc.CheckModifiable();
            m_doc.BeginChanges();
            return m_status = TransactionStatus.Started;
        }

        /// <summary>
        /// Unlike the program's SubTransaction, these two calls do not check that the
        /// sub-transaction was started and not yet finished, so they never throw for that reason;
        /// the program throws InvalidOperationException in that case.
        /// </summary>
        public TransactionStatus Commit() { m_doc.KeepChanges(); return m_status = TransactionStatus.Committed; }
        public TransactionStatus RollBack() { m_doc.RollBackChanges(); return m_status = TransactionStatus.RolledBack; }
        public TransactionStatus GetStatus() { return m_status; }
        public bool HasStarted() { return m_status == TransactionStatus.Started; }
        public void Dispose()
        {
            if (m_status == TransactionStatus.Started) RollBack();
        }
    }
}
