/*
 * Reads and writes the audit trail tables through the shared DAO helpers; only the paged query
 * text is left to the provider subclass. GetAuditActions reads the action catalogue, and
 * WriteRecords uses it to drop records whose action is switched off before inserting the rest, one
 * command per record. GetAuditRecords builds one parameterized filter and runs it twice on the
 * same connection: first for the total count, then for the requested page. It then turns each row
 * back into an AuditRecord. Filter and record values reach the SQL as parameters, whose
 * placeholder text AddParameterWithValue returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Data.Abstract;

namespace FenveTor.EnterpriseService.Data.AuditTrail
{
    /// <summary>
    /// The audit trail (BCAuditTrail) and its catalogue of actions (BCAuditAction). The paged read
    /// is provider specific.
    /// </summary>
    public abstract class DbAuditTrailDao : DbBaseDao, IAuditTrail
    {
        protected DbAuditTrailDao(DaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Adds the paging parameters to the command and returns the page query for the filter and
        /// the ORDER BY list; pageIndex is the number of rows to skip.
        /// </summary>
        protected abstract string OnGetAuditRecordsCommand(IDbCommand command, int pageSize, int pageIndex, string whereClause, string orderBy);

        /// <summary>
        /// The action catalogue; names that are no AuditActionType are left out.
        /// </summary>
        public List<AuditAction> GetAuditActions()
        {
            var actions = new List<AuditAction>();
            // ExecuteCommand hands in a prepared command; the list is filled inside the callback
            // and returned after it.
            ExecuteCommand(command =>
            {
                command.CommandText = "SELECT Name, Description, Enabled FROM BCAuditAction";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        AuditActionType type;
                        // The stored name must parse as an AuditActionType; rows with any other
                        // name are skipped without error.
                        if (Enum.TryParse(GetString(reader, 0, string.Empty), out type))
                        {
                            // Empty text and true are the fallbacks passed for Description and
                            // Enabled.
                            actions.Add(new AuditAction
                            {
                                AuditActionType = type,
                                Description = GetString(reader, 1, string.Empty),
                                Enabled = GetBoolean(reader, 2, true)
                            });
                        }
                    }
                }
            });
            return actions;
        }

        /// <summary>
        /// Stores the records in one transaction, leaving out those whose action is disabled in the
        /// catalogue.
        /// </summary>
        public void WriteRecords(List<AuditRecord> auditRecords)
        {
            if (auditRecords == null || auditRecords.Count == 0)
                return;

            // The catalogue is queried on every write. An action missing from the catalogue is not
            // in the disabled list, so its records are kept.
            var disabled = GetAuditActions().Where(p => !p.Enabled).Select(p => p.AuditActionType).ToList();
            // Null entries are dropped as well, and if nothing is left, the database is not
            // touched.
            var records = auditRecords.Where(p => p != null && !disabled.Contains(p.ActionType)).ToList();
            if (records.Count == 0)
                return;

            // Each record becomes its own insert callback, and the callbacks are handed over
            // together as one array.
            ExecuteCommandsInTransaction(records.Select(record => (Action<IDbCommand>)(command =>
            {
                // Each placeholder comes from AddParameterWithValue on this same command, and the
                // action type is stored by its enum name.
                command.CommandText = string.Format("INSERT INTO BCAuditTrail (ActionName, RepositoryName, Context, UserName, UserFullName, ActionArg1, ActionArg2, ActionArg3, ActionDate, ObjectID, ObjectName, ObjectPath, ObjectRevision) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12})",
                    AddParameterWithValue(command, "ActionName", record.ActionType.ToString()),
                    AddParameterWithValue(command, "RepositoryName", record.RepositoryName),
                    AddParameterWithValue(command, "Context", record.Context),
                    AddParameterWithValue(command, "UserName", record.UserName),
                    AddParameterWithValue(command, "UserFullName", record.UserFullName),
                    AddParameterWithValue(command, "ActionArg1", record.ActionArg1),
                    AddParameterWithValue(command, "ActionArg2", record.ActionArg2),
                    AddParameterWithValue(command, "ActionArg3", record.ActionArg3),
                    AddParameterWithValue(command, "ActionDate", record.ActionDate),
                    AddParameterWithValue(command, "ObjectID", record.ObjectID),
                    AddParameterWithValue(command, "ObjectName", record.ObjectName),
                    AddParameterWithValue(command, "ObjectPath", record.ObjectPath),
                    AddParameterWithValue(command, "ObjectRevision", record.ObjectRevision));
                command.ExecuteNonQuery();
            })).ToArray());
        }

        /// <summary>
        /// One page of records matching every given filter: text filters match a part of the
        /// column, objectId and action the whole value, the dates bound ActionDate. Without sorts
        /// the newest come first.
        /// </summary>
        public IList<AuditRecord> GetAuditRecords(int pageIndex, int pageSize,
            string objectId, string action, string userName, string userFullName,
            string objectName, DateTime? actionStartDate, DateTime? actionEndDate,
            string context, string repositoryName, List<AuditRecordOrderDefinition> sorts, out int totalCount)
        {
            var records = new List<AuditRecord>();
            var count = 0;
            // Each sort adds its Property and direction as given. For example, UserName ascending
            // then ActionDate descending gives "UserName ASC, ActionDate DESC".
            var orderBy = sorts != null && sorts.Count > 0
                ? string.Join(", ", sorts.Select(p => string.Format("{0} {1}", p.Property, p.IsAsc ? "ASC" : "DESC")))
                : "ActionDate DESC";

            using (var connection = CreateAndOpenDbConnection())
            {
                // The filter is a function of the command because its parameters belong to the
                // command they are added to. It is called once for the count command and once for
                // the page command.
                Func<IDbCommand, string> where = command =>
                {
                    // The "1=1" start keeps the joined text valid when no filter is given; with no
                    // filters the result is just "1=1".
                    var conditions = new List<string> { "1=1" };
                    // Parameter names are F plus the column name. Exact filters compare with "=",
                    // and the others wrap the value in % for a LIKE, so userName ann gives
                    // UserName LIKE a parameter holding %ann%. A null or empty value adds nothing.
                    Action<string, string, bool> text = (column, value, exact) =>
                    {
                        if (!string.IsNullOrEmpty(value))
                            conditions.Add(string.Format(exact ? "{0} = {1}" : "{0} LIKE {1}", column,
                                AddParameterWithValue(command, "F" + column, exact ? value : "%" + value + "%")));
                    };
                    text("ObjectID", objectId, true);
                    text("ActionName", action, true);
                    text("UserName", userName, false);
                    text("UserFullName", userFullName, false);
                    text("ObjectName", objectName, false);
                    text("Context", context, false);
                    text("RepositoryName", repositoryName, false);
                    // Both date bounds are inclusive.
                    if (actionStartDate.HasValue)
                        conditions.Add("ActionDate >= " + AddParameterWithValue(command, "FStart", actionStartDate.Value));
                    if (actionEndDate.HasValue)
                        conditions.Add("ActionDate <= " + AddParameterWithValue(command, "FEnd", actionEndDate.Value));
                    return string.Join(" AND ", conditions);
                };

                using (var command = CreateDbCommand(connection))
                {
                    // The count query gets the same filter but no paging, so totalCount is the
                    // number of all matching rows, not the size of this page.
                    command.CommandText = string.Format(DbAuditTrailCommands.GetRowsCount, where(command));
                    count = Convert.ToInt32(command.ExecuteScalar());
                }

                using (var command = CreateDbCommand(connection))
                {
                    // The provider subclass adds its paging parameters and wraps the filter and
                    // order into its page query.
                    command.CommandText = OnGetAuditRecordsCommand(command, pageSize, pageIndex, where(command), orderBy);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var actionName = GetString(reader, "ActionName", string.Empty);
                            AuditActionType type;
                            // A name that is not an AuditActionType leaves type at the enum's
                            // default value, while Action keeps the raw name, so such rows are
                            // still returned.
                            Enum.TryParse(actionName, out type);
                            // Empty text and DateTime.MinValue are the fallbacks passed for each
                            // column.
                            records.Add(new AuditRecord
                            {
                                Action = actionName,
                                ActionType = type,
                                RepositoryName = GetString(reader, "RepositoryName", string.Empty),
                                Context = GetString(reader, "Context", string.Empty),
                                UserName = GetString(reader, "UserName", string.Empty),
                                UserFullName = GetString(reader, "UserFullName", string.Empty),
                                ActionArg1 = GetString(reader, "ActionArg1", string.Empty),
                                ActionArg2 = GetString(reader, "ActionArg2", string.Empty),
                                ActionArg3 = GetString(reader, "ActionArg3", string.Empty),
                                ActionDate = GetDateTime(reader, "ActionDate", DateTime.MinValue),
                                ObjectID = GetString(reader, "ObjectID", string.Empty),
                                ObjectName = GetString(reader, "ObjectName", string.Empty),
                                ObjectPath = GetString(reader, "ObjectPath", string.Empty),
                                ObjectRevision = GetString(reader, "ObjectRevision", string.Empty),
                            });
                        }
                    }
                }
            }

            totalCount = count;
            return records;
        }
    }
}
