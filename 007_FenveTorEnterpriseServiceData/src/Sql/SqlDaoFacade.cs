/*
 * Implements the data-access facade for SQL Server. It builds the set of DAO objects bound to this
 * facade, opens connections and creates commands, adds "@"-prefixed parameters and bracket-quotes
 * identifiers. It also produces T-SQL fragments such as MERGE upserts and LEN or IS NULL
 * expressions. Each DAO gets this facade in its constructor, so the internal overrides below are
 * how the DAOs reach provider-specific SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Sql.Alerts;
using FenveTor.EnterpriseService.Data.Sql.AuditTrail;
using FenveTor.EnterpriseService.Data.Sql.LookupLists;
using FenveTor.EnterpriseService.Data.Sql.Packages;
using FenveTor.EnterpriseService.Data.Sql.PersistentQueue;
using FenveTor.EnterpriseService.Data.Sql.Publishing;
using FenveTor.EnterpriseService.Data.Sql.Publishing.Incremental;
using FenveTor.EnterpriseService.Data.Sql.ResourceContent;
using FenveTor.EnterpriseService.Data.Sql.Schedule;
using FenveTor.EnterpriseService.Data.Sql.Security;
using FenveTor.EnterpriseService.Data.Sql.Settings;
using FenveTor.EnterpriseService.Data.Sql.UserPreferences;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.Sql.LayerTranslation;

namespace FenveTor.EnterpriseService.Data.Sql
{
    public sealed class SqlDaoFacade : DaoFacade
    {
        private char[] QuoteChar = new char[] { '[', ']'};
        public SqlDaoFacade(string connectionString)
            : base(connectionString)
        {

        }

        /// <summary>
        /// This is an iterator, so each enumeration creates new DAO instances in this fixed order,
        /// all bound to this facade.
        /// </summary>
        protected override IEnumerable<DbBaseDao> GetDaoObjects()
        {
            yield return new SqlSecurityDao(this);
            yield return new SqlAlertDao(this);
            yield return new SqlSettingsDao(this);
            yield return new SqlSchedulerDao(this);
            yield return new SqlPublishDao(this);
            yield return new SqlPersistentQueueDao(this);
            yield return new SqlUserPreferencesDao(this);
            yield return new SqlRenderingConfigDao(this);
            yield return new SqlPublishingQueueDao(this);
            yield return new SqlIncrementalPublishingDao(this);
            yield return new SqlResourceContentDao(this);
            yield return new SqlAuditTrailDao(this);
            yield return new SqlImportProfileDao(this);
            yield return new SqlImportProfileMappingDao(this);
            yield return new SqlImportProfilePermissionDao(this);
            yield return new SqlImportPackageDao(this);
            yield return new SqlPackageDocumentRowDao(this);
            yield return new SqlPackageReferenceRowDao(this);
            yield return new SqlLookupListsDao(this);
            yield return new SqlLayerTranslationDao(this);
        }

        /// <summary>
        /// Runs the scripts one after another on a single connection and skips entries that are
        /// empty after trimming. No transaction is opened here, so statements that succeed before a
        /// failing one stay applied.
        /// </summary>
        internal override void ExecuteDatabaseScript(List<string> scripts)
        {
            // Declared outside the try so the catch can report which statement failed. It is still
            // empty if opening the connection fails.
            var currentQuery = String.Empty;
            try
            {
                using (var sqlConnection = new SqlConnection(this.ConnectionString))
                {
                    sqlConnection.Open();
                    foreach (var query in scripts)
                    {
                        currentQuery = query.Trim();
                        if (currentQuery.Length > 0)
                        {
                            var cmd = new SqlCommand(currentQuery, sqlConnection);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    sqlConnection.Close();
                }
            }
            catch (Exception e)
            {
                // The text of the failing statement goes on a new line of the message, and the
                // original exception is kept as the inner exception.
                throw new Exception(String.Format("Failed to execute database script. {0}{1}", Environment.NewLine, currentQuery), e);
            }
        }

        /// <summary>
        /// Opening is wrapped in the retry policy. The caller gets an open connection and is
        /// responsible for disposing it.
        /// </summary>
        internal override IDbConnection CreateAndOpenDbConnection()
        {
            var conn = new SqlConnection(this.ConnectionString);
            this.RetryPolicy.Execute(conn.Open);
            return conn;
        }

        internal override IDbCommand CreateDbCommand(IDbConnection connection, string commandText, CommandType commandType, IDbTransaction transaction, int timeout)
        {
            // The connection must be a SqlConnection or the cast throws. A transaction of any
            // other type becomes null through "as", and the command then runs without a
            // transaction.
            var command = new SqlCommand(commandText, (SqlConnection)connection, transaction as SqlTransaction);
            command.CommandType = commandType;
            // A negative timeout means "use the provider default", which ResetCommandTimeout
            // restores. Zero and positive values are applied as given.
            if (timeout >= 0)
                command.CommandTimeout = timeout;
            else
                command.ResetCommandTimeout();

            return command;
        }

        internal override string AddParameterWithValue(IDbCommand command, string parameterName, object parameterValue)
        {
            // The returned name is what callers embed in their SQL text, for example
            // "SettingsName" becomes "@SettingsName".
            parameterName = string.Format("@{0}", parameterName);
            var sqlDbCommand = command as SqlCommand;
            // A null value is sent as DBNull. AddWithValue infers the SQL type from the runtime
            // value.
            sqlDbCommand.Parameters.AddWithValue(parameterName, parameterValue ?? DBNull.Value);
            return parameterName;
        }

        internal override string AddBlobParameterWithValue(IDbCommand command, string parameterName, byte[] parameterValue)
        {
            parameterName = String.Format("@{0}", parameterName);
            var sqlDbCommand = command as SqlCommand;
            // The type is set to VarBinary explicitly, so the parameter stays typed even when the
            // value is DBNull.
            var p = sqlDbCommand.Parameters.Add(parameterName, SqlDbType.VarBinary);
            if (parameterValue == null)
                p.Value = DBNull.Value;
            else
                p.Value = parameterValue;
            return parameterName;
        }

        internal override string WrapDBEntityName(string columnName)
        {
            // Names that are already bracketed are returned unchanged, so wrapping twice is
            // harmless: "Name" and "[Name]" both give "[Name]".
            if (columnName.StartsWith("[") && columnName.EndsWith("]"))
                return columnName;

            return string.Format("[{0}]", columnName);
        }

        internal override string UnWrapDBEntityName(string columnName)
        {
            // Reverses WrapDBEntityName only when both brackets are present, for example "[Name]"
            // gives "Name".
            if (columnName.StartsWith("[") && columnName.EndsWith("]"))
                return columnName.Substring(1, columnName.Length - 2);

            return columnName;
        }        

        internal override string WrapCommandText(string commandText)
        {
            // SQL Server needs no change to the command text, so it is returned as is.
            return commandText;
        }

        internal override bool GetBoolean(IDataReader reader, int ordinal, bool defaultValue)
        {
            // A database NULL yields the caller's default instead of throwing.
            if (reader.IsDBNull(ordinal)) return defaultValue;
            return reader.GetBoolean(ordinal);
        }

        internal override DbProviderCategory GetDbProviderCategory()
        {
            return DbProviderCategory.Generic;
        }

        internal override string FormatMergeQuery(string tableName, string[] columnNames, string[] valueNames, string[] identityColumnNames)
        {
            // Identity columns form the ON clause, and every column, including the identity
            // columns, is assigned in UPDATE SET. For table T, columns [A],[B], values @A,@B and
            // identity [A], this gives USING (VALUES (@A,@B)) SRC ([A],[B]) ON (TRGT.[A] =
            // SRC.[A]) and SET TRGT.[A] = SRC.[A], TRGT.[B] = SRC.[B]. Names are inserted exactly
            // as given.
            return string.Format(" MERGE INTO {0} TRGT \r\n" +
                "  USING (VALUES ({1})) SRC ({2})\r\n" +
                "  ON ({3}) \r\n" +
                "  WHEN MATCHED THEN UPDATE SET {4} \r\n" +
                "  WHEN NOT MATCHED THEN INSERT ({2}) VALUES ({1}) ;"
                , tableName
                , string.Join(",", valueNames)
                , string.Join(",", columnNames)
                , string.Join(" AND ", identityColumnNames.Select(p => string.Format("TRGT.{0} = SRC.{0}", p)).ToArray())
                , string.Join(", ", columnNames.Select(p => string.Format("TRGT.{0} = SRC.{0}", p)).ToArray())
                , columnNames
                , valueNames
                );
        }

        #region General helper methods

        internal override string FormatExpressionLEN(string expression)
        {
            return string.Format("len({0})", expression);
        }

        internal override string FormatExpressionIsNullOrEmpty(string expression)
        {
            // The expression text appears twice, for example "x" gives "(x IS NULL OR x='')".
            return string.Format("({0} IS NULL OR {0}='')", expression);
        }
        #endregion
    }
}
