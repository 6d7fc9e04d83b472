/*
 * Loads, holds and persists one message between two users, stored as a row of tbUserMessage.
 * GetDbMessage reads the row by Id and resolves the sender and receiver through DbUser.GetUser on
 * the same database. Only the read status can change after construction, through Status or
 * SetStatus, and it stays in memory until UpdateToDb writes it back by Id.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using System.Data;
using SolneRio.DataManager;

namespace DBService
{
    public class DbUserMessage : DbObject
    {
        public DbUser Sender
        {
            get { return mSender; }
        }

        public DbUser Receiver
        {
            get { return mReceiver; }
        }

        public DateTime Date
        {
            get { return mDate; }
        }

        public string Text
        {
            get { return mText; }
        }

        public ReadStatus Status
        {
            get { return mStatus; }
            set { mStatus = value; }
        }
        /// <summary>
        /// Display label: only ReadStatus.Readed gives the read label, and every other value gives
        /// the unread one.
        /// </summary>
        public string StatusString
        {
            get
            {
                if (mStatus ==  ReadStatus.Readed)
                    return "已读";
                else
                    return "未读";
            }
        }


        DbUser mSender;
        DbUser mReceiver;
        DateTime mDate;
        string mText;
        ReadStatus mStatus;

        public DbUserMessage(int id, DbUser receiver, DbUser sender, DateTime time, string txt, ReadStatus status, IDatabase db)
        {
            mId = id;
            mReceiver = receiver;
            mSender = sender;
            mDate = time;
            mText = txt;
            mStatus = status;
            mDatabase = db;
        }

        public static DbUserMessage GetDbMessage(int id, IDatabase db)
        {
            try
            {
                // Id is an int, so the formatted query can only embed digits.
                string cmd = string.Format("select SenderUid, ReceiverUid,Message,Status,Date from tbUserMessage where Id={0}", id);
                DataTable dt = db.ExecQuery(cmd);
                // A null table or one with no rows makes the method return null. If several rows
                // match, only the first is used.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DbUser recever = DbUser.GetUser(dt.Rows[0]["ReceiverUid"].ToString().Trim(), db);
                    DbUser sender = DbUser.GetUser(dt.Rows[0]["SenderUid"].ToString().Trim(), db);
                    // The Date and Status columns are read through their string forms. For
                    // example, a stored Status of 1 becomes (ReadStatus)1.
                    DateTime time = Convert.ToDateTime(dt.Rows[0]["Date"].ToString());
                    return new DbUserMessage(id, recever, sender, time, dt.Rows[0]["Message"].ToString(), ((ReadStatus)Convert.ToInt32(dt.Rows[0]["Status"].ToString())), db);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void RemoveFromDb()
        {
            try
            {
                // Deletes by Id using the database stored at construction, not one passed in.
                string cmd = string.Format("DELETE FROM tbUserMessage WHERE Id = {0}", this.Id);
                this.mDatabase.ExecuteCommand(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void UpdateToDb()
        {
            try
            {
                // Writes back only the status, as its integer value.
                string cmd = string.Format("UPDATE tbusermessage SET Status = {0} WHERE Id ={1}", (int)(this.Status), this.Id);
                this.mDatabase.ExecuteCommand(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void AddToDb(IDatabase db)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes memory only; call UpdateToDb to persist.
        /// </summary>
        public void SetStatus(ReadStatus Status)
        {
            this.mStatus = Status;
        }
    }
}
