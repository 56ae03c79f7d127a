/*
 * Collects one row per processed document in a DataTable shaped like BCExecutionLog, so the rows
 * can later be written in bulk. Workers add rows concurrently through AddDocumentRow, and readers
 * pull the failed items through GetFailedDocumentIds. Both lock on the table itself, which is the
 * only shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Data.PersistentQueue
{
    /// <summary>
    /// Work item log rows collected in memory (from parallel workers) and written to BCExecutionLog
    /// in one go by DbPersistentQueueDao.BulkInsertWorkItemLog. Column names are those of the table.
    /// </summary>
    public class WorkItemLogTable
    {
        public WorkItemLogTable()
        {
            // The DataTable also serves as the lock object shared by AddDocumentRow and
            // GetFailedDocumentIds.
            Table = new DataTable("BCExecutionLog");
            Table.Columns.Add("RequestID", typeof(Guid));
            Table.Columns.Add("ItemID", typeof(string));
            Table.Columns.Add("LogTime", typeof(DateTime));
            Table.Columns.Add("ItemState", typeof(string));
            Table.Columns.Add("Message", typeof(string));
            Table.Columns.Add("ContextData", typeof(string));
            Table.Columns.Add("LocalizedMessage", typeof(string));
            Table.Columns.Add("ItemDetails", typeof(string));
            Table.Columns.Add("ExceptionMessage", typeof(string));
            Table.Columns.Add("ExceptionType", typeof(string));
            Table.Columns.Add("Status", typeof(string));
        }

        public DataTable Table { get; private set; }

        /// <summary>
        /// Read without taking the lock.
        /// </summary>
        public int RowCount => Table.Rows.Count;

        /// <summary>The documents whose row is Fail (the vault export retries them).</summary>
        public IEnumerable<IncrementalPublishingItem> GetFailedDocumentIds()
        {
            lock (Table)
            {
                // ToList runs the query while the lock is held, so callers get a snapshot instead
                // of a lazy query that would enumerate the rows later without the lock.
                return Table.Rows.Cast<DataRow>()
                    .Where(r => (string)r["Status"] == WorkItemStatus.Fail.ToString())
                    .Select(r => new IncrementalPublishingItem { ItemId = (string)r["ItemID"], Name = r["ItemDetails"] as string })
                    .ToList();
            }
        }

        public void AddDocumentRow(Guid requestId, string documentId, string documentName, bool succeeded, string message, Exception exception = null)
        {
            // The GUID is turned into text here and parsed back by the string overload.
            AddDocumentRow(requestId.ToString(), documentId, documentName, succeeded, message, exception);
        }

        /// <summary>
        /// Adds the row of one document: OK when it succeeded, else Fail with the exception's
        /// diagnosis. Safe to call from several threads.
        /// </summary>
        public void AddDocumentRow(string requestId, string documentId, string documentName, bool succeeded, string message, Exception exception = null)
        {
            // ItemState and Status receive the same text, which is what GetFailedDocumentIds
            // compares against.
            var status = (succeeded ? WorkItemStatus.OK : WorkItemStatus.Fail).ToString();
            lock (Table)
            {
                var row = Table.NewRow();
                // A requestId that is not valid GUID text makes the constructor throw, and the row
                // is not added.
                row["RequestID"] = new Guid(requestId);
                row["ItemID"] = documentId;
                row["LogTime"] = DateTime.UtcNow;
                row["ItemState"] = status;
                // Null message and name are stored as empty strings, so the ItemDetails read in
                // GetFailedDocumentIds is never null for rows added here.
                row["Message"] = message ?? string.Empty;
                row["ItemDetails"] = documentName ?? string.Empty;
                row["Status"] = status;
                // Without an exception, the four exception-related columns stay DBNull.
                if (exception != null)
                {
                    var diagnosis = ExceptionHelper.Diagnose(exception);
                    row["ContextData"] = diagnosis.CombinedStackTrace;
                    row["LocalizedMessage"] = diagnosis.CombinedMessage;
                    row["ExceptionMessage"] = ExceptionHelper.ToDiagnosticsString(diagnosis);
                    row["ExceptionType"] = diagnosis.ActualType;
                }
                Table.Rows.Add(row);
            }
        }
    }
}
