/*
 * Stores alerts and who they are for, and reads them back. An alert is one BCAlert row plus one
 * BCAlertAudience row per user, each with its own Seen and Notified flags, and optional
 * BCAlertAttachments rows. CreateAlert writes the alert, its audience rows and its attachments in
 * one transaction, and relies on the vendor-specific NewAlertCore and CreateAlertAttachments that
 * subclasses supply. GetAlerts and Load read alerts through the audience join. MarkAs,
 * MarkAsNotifiedFlag and BulkDelete change those rows afterwards, each over its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DataPurgeOptions;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.Alerts
{
    /// <summary>
    /// Provides common functionalities
    /// </summary>
    public abstract class DbAlertDao : DbBaseDao
    {
        #region constructors ...
        protected DbAlertDao(DaoFacade facade)
          : base(facade)
        {
        }
        #endregion
        #region operations .....
        /// <summary>
        /// Load goes through GetAlerts with no user, so the join yields one row per audience row of
        /// the alert, and the first row is returned. Seen and NotifiedOnce on the result therefore
        /// come from one audience row, not from a chosen user. An ID that has no audience rows
        /// throws, just like an ID that does not exist.
        /// </summary>
        public Alert Load(int alertID)
        {
            // all is true, so an alert is found here whether or not its audience rows have been
            // seen.
            AlertCollection coll = GetAlerts(filterTypes: null, pageIndex: 0, pageSize: 2, all: true, user: null, markAsRead: false, alertIDFilter: new List<int> { alertID });
            if (coll.Items.Count > 0)
            {
                return coll.Items[0];
            }
            throw new Exception(string.Format("No alert found with ID {0}. ", alertID));
        }
        public int CreateAlert(AlertType type, EnterpriseUser producer, List<EnterpriseUser> recipients, List<Attachment> attachments)
        {
            // The starting value of -1 can only survive to the check below if NewAlertCore returns
            // it; a result of zero or less aborts the whole creation.
            int alertId = -1;
            // Every write below shares this connection and transaction. An exception thrown before
            // Commit leaves the transaction uncommitted, so disposing it undoes the alert, its
            // audience rows and any attachments together.
            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbTransaction transaction = connection.BeginTransaction())
            {
                using (IDbCommand command = CreateDbCommand(connection, transaction))
                {
                    alertId = NewAlertCore(command, type);
                }
                if (alertId <= 0)
                {
                    // Throwing here skips Commit, so nothing of the half-made alert is kept.
                    throw new Exception("Failed to create alert.");
                }
                using (IDbCommand command = CreateDbCommand(connection, transaction))
                {
                    StringBuilder builder = new StringBuilder();
                    // Recipients get Seen=0 and Notified=0, so the alert shows as new for them.
                    // Null entries in the list are skipped.
                    if (recipients != null && recipients.Count > 0)
                    {
                        foreach (EnterpriseUser recipient in recipients)
                        {
                            if (recipient != null)
                            {
                                // All inserts are collected into a single command text. For
                                // example, alert 42 with recipients 5 and 7 and producer 3
                                // produces three INSERT statements, for users 5, 7 and 3, all run
                                // by one ExecuteNonQuery.
                                builder.AppendFormat("INSERT INTO BCAlertAudience (AlertID,BCUserID,Role,Seen,Notified) values( {0},{1},'{2}',{3},{4}); ",
                                  alertId.ToString(), recipient.BCID.ToString(), Role.Recipient.ToString(), "0", "0");
                            }
                        }
                    }
                    // The producer row is always written, marked seen and notified. GetAlerts
                    // filters on ROLE <> Producer when a user is given, so producers do not see
                    // their own alerts; producer must be non-null.
                    builder.AppendLine(@"INSERT INTO BCAlertAudience (AlertID,BCUserID,Role,Seen,Notified) ");
                    builder.AppendLine(string.Format(@" VALUES ({0},{1},'{2}',{3},{4});", alertId.ToString(), producer.BCID.ToString(), Role.Producer.ToString(), "1", "1"));

                    command.CommandText = DaoFacade.WrapCommandText(builder.ToString());
                    command.ExecuteNonQuery();
                }
                if (attachments != null)
                {
                    foreach (Attachment attch in attachments)
                    {
                        // Each attachment is written inside the same transaction, so a failure on
                        // any one of them drops the whole alert.
                        this.CreateAlertAttachments(connection, transaction, alertId, attch);
                    }
                }
                transaction.Commit();
            }
            return alertId;
        }
        /// <summary>
        /// Builds a WHERE clause from the given options and returns one Alert per joined
        /// alert/audience row, newest first. For example, all=false with filterTypes [Info] gives
        /// "BCAlertAudience.SEEN=0 AND BCAlert.Type IN ('Info')", and a user then appends
        /// conditions on BCUserID and ROLE.
        /// </summary>
        public AlertCollection GetAlerts(EnterpriseUser user, int pageIndex, int pageSize, bool all = false, List<AlertType> filterTypes = null, bool markAsRead = true, List<int> alertIDFilter = null)
        {
            List<int> processedAlerts = new List<int>();
            AlertCollection results = new AlertCollection();
            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand command = CreateDbCommand(connection))
            {
                var conditions = new List<string>();
                if (!all)
                {
                    conditions.Add("BCAlertAudience.SEEN=0");
                }
                if (filterTypes != null && filterTypes.Count > 0)
                {
                    conditions.Add(string.Format("BCAlert.Type IN ({0})", string.Join(",", filterTypes.Select(p => string.Format("'{0}'",
                      p.ToString())))));
                }
                if (alertIDFilter != null && alertIDFilter.Count > 0)
                {
                    conditions.Add(string.Format("BCAlert.ID IN ({0})", string.Join(",", alertIDFilter.Select(p => string.Format("{0}",
                      p.ToString())))));
                }
                // "1=1" keeps the WHERE clause valid when no option adds a condition, for example
                // when all is true and both filters are empty.
                if (conditions.Count == 0)
                {
                    conditions.Add("1=1");
                }
                string conditionsAggregatedText = string.Join(" AND ", conditions);
                if (user != null)
                {
                    StringBuilder innerCondition = new StringBuilder();
                    // AddParameterWithValue both registers the value on the command and returns
                    // the text that is spliced into the condition.
                    innerCondition.AppendFormat(" BCAlertAudience.BCUserID={0} ",
                      AddParameterWithValue(command, "AUDIENCEID", user.BCID));
                    innerCondition.AppendFormat(" AND BCAlertAudience.ROLE <> {0}",
                      AddParameterWithValue(command, "ROLE", Role.Producer.ToString()));

                    conditionsAggregatedText = string.Format(" {0} AND {1} ", conditionsAggregatedText, innerCondition.ToString());
                }
                command.CommandText = string.Format(@"SELECT BCAlert.ID,BCAlertAudience.Seen,BCAlert.CreationDate,BCAlert.Type,BCAlertAudience.Notified FROM BCAlert INNER JOIN BCAlertAudience ON BCAlertAudience.AlertID=BCAlert.ID WHERE {0} ORDER BY BCAlert.CreationDate DESC ",
                    conditionsAggregatedText);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The ordinals follow the SELECT column order (ID, Seen, CreationDate,
                        // Type, Notified), so the two must change together. Each getter's third
                        // argument is the value used as the fallback, for example -1 for the ID.
                        int index = -1;
                        int id = GetInt32(reader, ++index, -1);
                        bool seen = GetBoolean(reader, ++index, false);
                        DateTime creationDate = GetDateTime(reader, ++index, DateTime.UtcNow);
                        AlertType type = GetEnumValue(reader, ++index, AlertType.Info);
                        bool notifiedOnce = GetBoolean(reader, ++index, false);
                        results.Items.Add(new Alert()
                        {
                            CreationDate = creationDate,
                            ID = id,
                            Type = type,
                            Seen = seen,
                            NotifiedOnce = notifiedOnce
                        });
                        processedAlerts.Add(id);
                    }
                }
                // ActualCount is the number of rows read, that is, one per audience row that
                // matched.
                results.ActualCount = results.Items.Count;
                if (markAsRead)
                {
                    // With markAsRead set, this sets Notified, not Seen, on the returned alerts
                    // for user. It reads user.BCID, so a null user throws as soon as any row came
                    // back; Load avoids this by passing false.
                    MarkAsNotifiedFlag(true, processedAlerts, user);
                }
            }
            return results;
        }
        /// <summary>
        /// Sets Seen for one user on the listed alerts only. Audience rows of other users keep
        /// their own flag. A null or empty list returns without opening a connection.
        /// </summary>
        public void MarkAs(bool readOrUnread, List<int> alertIDColl, EnterpriseUser who)
        {
            if (alertIDColl == null || alertIDColl.Count <= 0)
            {
                return;
            }
            ExecuteCommand((command) =>
            {
                command.CommandText = string.Format("UPDATE BCAlertAudience SET Seen={0} WHERE BCUserID={1} AND AlertID IN ({2})",
                  AddParameterWithValue(command, "MARKER", readOrUnread),
                  AddParameterWithValue(command, "PARAMUSERID", who.BCID),
                  string.Join(",", alertIDColl.Select(p => p.ToString())));
                command.ExecuteNonQuery();
            });
        }
        public List<Attachment> GetAttachments(int alertID)
        {
            var attachments = new List<Attachment>();
            // Reads every attachment row of the alert by column name, in the order the database
            // returns them. The list is empty when the alert has none.
            ExecuteCommand((command) =>
            {
                var alertidname = AddParameterWithValue(command, "alertid", alertID);
                command.CommandText = string.Format("SELECT AttachmentBlob,Type FROM BCAlertAttachments WHERE AlertID={0}", alertidname);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Attachment item = new Attachment();
                        item.Blob = GetBytes(reader, "AttachmentBlob");
                        // BolbType.Other is passed as the fallback for the Type column.
                        item.Type = GetEnumValue(reader, "Type", BolbType.Other);
                        item.AlertID = alertID;
                        attachments.Add(item);
                    }
                }
            });
            return attachments;
        }
        /// <summary>
        /// Works like MarkAs but writes the Notified column. GetAlerts calls it with true for the
        /// alerts it has just returned.
        /// </summary>
        public void MarkAsNotifiedFlag(bool notifiedFlagValue, List<int> alertIDColl, EnterpriseUser who)
        {
            if (alertIDColl == null || alertIDColl.Count <= 0)
            {
                return;
            }
            ExecuteCommand((command) =>
            {

                command.CommandText = string.Format("UPDATE BCAlertAudience SET Notified={0} WHERE AlertID IN ({1}) AND BCUserID={2}",
                  AddParameterWithValue(command, "MARKER", notifiedFlagValue), string.Join(",", alertIDColl.Select(p => p.ToString())),
                  AddParameterWithValue(command, "PARAMUSERID", who.BCID));
                command.ExecuteNonQuery();
            });
        }
        public void BulkDelete(DataPurgeOptionsDto dataPurgeOptionsDto)
        {
            // The purge runs only when it is set to automatic and has a positive day threshold; in
            // every other case, including a null options object, nothing is deleted.
            if (dataPurgeOptionsDto == null || dataPurgeOptionsDto.FrquencyKind != PurgeFrequenceKind.Automatic || dataPurgeOptionsDto.Threshold <= 0)
            {
                return;
            }
            // Describes the purge for ExecuteBulkDelete. The rows are BCAlert rows whose
            // CreationDate is older than Threshold days, together with their audience and
            // attachment rows, which are matched by AlertID.
            var config = new BulkDeleteConfig
            {
                Days = dataPurgeOptionsDto.Threshold,
                PrimaryTable = "BCAlert",
                DateColumn = "CreationDate",
                PrimaryKey = "ID",
                DetailTables = new List<BulkDeleteDetailTable>
                {
                    {
                        new BulkDeleteDetailTable
                        {
                            TableName = "BCAlertAudience",
                            ForeignKey = "AlertID",
                            PrimaryKey = "ID",
                        }
                    },
                    {
                        new BulkDeleteDetailTable
                        {
                            TableName = "BCAlertAttachments",
                            ForeignKey = "AlertID",
                            PrimaryKey = "ID",
                        }
                    }
                }
            };

            ExecuteBulkDelete(config);
        }
        #endregion
        #region vendor specific operations .....
        /// <summary>
        /// Runs on the transactional command and must return the new BCAlert ID. Zero or less makes
        /// CreateAlert throw and roll back.
        /// </summary>
        protected abstract int NewAlertCore(IDbCommand command, AlertType type);
        /// <summary>
        /// Called once for each attachment, within CreateAlert's transaction, after the audience
        /// rows have been written.
        /// </summary>
        protected abstract void CreateAlertAttachments(IDbConnection connection, IDbTransaction transaction, int alertId, Attachment attachment);
        #endregion
    }
}
