/*
 * Supplies the Oracle-specific pieces that the shared data layer calls. It lists the Oracle DAOs,
 * opens connections with case-insensitive session settings, and builds commands and bind
 * parameters. It also formats SQL fragments such as quoted identifiers, MERGE upserts and string
 * tests. Parameters are added with a ':' prefix, and the returned name is what callers splice into
 * command text, so values stay bound rather than inlined. Connections from
 * CreateAndOpenDbConnection are returned open and the caller must dispose them, while
 * ExecuteDatabaseScript opens and closes its own connection.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Oracle.Alerts;
using FenveTor.EnterpriseService.Data.Oracle.AuditTrail;
using FenveTor.EnterpriseService.Data.Oracle.LayerTranslation;
using FenveTor.EnterpriseService.Data.Oracle.LookupLists;
using FenveTor.EnterpriseService.Data.Oracle.Packages;
using FenveTor.EnterpriseService.Data.Oracle.PersistentQueue;
using FenveTor.EnterpriseService.Data.Oracle.Publishing;
using FenveTor.EnterpriseService.Data.Oracle.Publishing.Incremental;
using FenveTor.EnterpriseService.Data.Oracle.ResourceContent;
using FenveTor.EnterpriseService.Data.Oracle.Schedule;
using FenveTor.EnterpriseService.Data.Oracle.Security;
using FenveTor.EnterpriseService.Data.Oracle.Settings;
using FenveTor.EnterpriseService.Data.Oracle.UserPreferences;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;

namespace FenveTor.EnterpriseService.Data.Oracle
{
    public sealed class OracleDaoFacade : DaoFacade
    {
        private char[] QuoteChar = new char[]{'"'};

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionString">The connection string to use for creating connections in each database provider.</param>
        public OracleDaoFacade(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Yields one Oracle DAO per data area, each constructed with this facade. Because this is
        /// an iterator, every enumeration builds a fresh set of instances.
        /// </summary>
        protected override IEnumerable<DbBaseDao> GetDaoObjects()
        {
            yield return new OracleSecurityDao(this);
            yield return new OracleAlertDao(this);
            yield return new OracleSettingsDao(this);
            yield return new OracleSchedulerDao(this);
            yield return new OraclePublishDao(this);
            yield return new OraclePersistentQueueDao(this);
            yield return new Oracle.UserPreferences.OracleUserPreferencesDao(this);
            yield return new OracleRenderingConfigDao(this);
            yield return new OraclePublishingQueueDao(this);
            yield return new OracleIncrementalPublishingDao(this);
            yield return new OracleResourceContentDao(this);
            yield return new OracleAuditTrailDao(this);
            yield return new OracleImportProfileDao(this);
            yield return new OracleImportProfileMappingDao(this);
            yield return new OracleImportProfilePermissionDao(this);
            yield return new OracleImportPackageDao(this);
            yield return new OraclePackageDocumentRowDao(this);
            yield return new OraclePackageReferenceRowDao(this);
            yield return new OracleLookupListsDao(this);
            yield return new OracleLayerTranslationDao(this);
        }

        /// <summary>
        /// Runs each script entry as a separate command on one connection, in list order. A failure
        /// stops the run and leaves earlier statements applied.
        /// </summary>
        internal override void ExecuteDatabaseScript(List<string> scripts)
        {
            // Declared outside the try so the catch block can report which statement was running
            // when the failure happened.
            string currentCommand = string.Empty;
            try
            {
                using (OracleConnection connection = new OracleConnection(this.ConnectionString))
                {
                    connection.Open();
                    foreach (string strCommand in scripts)
                    {
                        currentCommand = strCommand.Trim();

                        // Blank or whitespace-only entries are skipped rather than sent to the
                        // server.
                        if (currentCommand.Length > 0)
                        {
                            OracleCommand command = new OracleCommand(currentCommand, connection);
                            command.ExecuteNonQuery();
                        }
                    }
                    
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                // Wraps the error with the trimmed text of the failing statement, keeping the
                // provider exception as the inner exception.
                throw new Exception("Failed to execute database script. " + Environment.NewLine + currentCommand, ex);
            }
        }


        /// <summary>
        /// Opens the connection under the retry policy, then sets NLS_COMP=LINGUISTIC with
        /// NLS_SORT=BINARY_CI. With these settings, string comparisons and sorts in this session
        /// ignore case. Both session changes run in one anonymous PL/SQL block, and that execution
        /// is retried as well. The connection is returned open.
        /// </summary>
        internal override IDbConnection CreateAndOpenDbConnection()
        {
            OracleConnection connection = new OracleConnection(ConnectionString);
            RetryPolicy.Execute(() => connection.Open());
            using (var command = new OracleCommand(@"begin 
 EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_COMP=LINGUISTIC'; 
 EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_SORT=BINARY_CI'; 
end; ", connection))
            {
                RetryPolicy.Execute(() => command.ExecuteNonQuery());
            }

            return connection;
        }

        internal override DbProviderCategory GetDbProviderCategory()
        {
            return DbProviderCategory.Oracle;
        }

        /// <summary>
        /// A timeout of 0 or more is applied as given. A negative value, such as the -1 that
        /// callers pass, restores the provider's default timeout instead.
        /// </summary>
        internal override IDbCommand CreateDbCommand(IDbConnection connection, string commandText, CommandType commandType, IDbTransaction transaction, int timeout)
        {
            OracleCommand command = new OracleCommand(commandText, (OracleConnection)connection, transaction as OracleTransaction);
            command.CommandType = commandType;
            if (timeout >= 0)
            {
                command.CommandTimeout = timeout;
            }
            else
            {
                command.ResetCommandTimeout();
            }

            return command;
        }

        /// <summary>
        /// Returns the prefixed bind name, for example "SettingsName" becomes ":SettingsName", for
        /// the caller to place in SQL text. Guids are bound as their string form. DateTimes are
        /// converted to UTC and bound as Timestamp, strings as NVarChar, and byte arrays as Blob.
        /// Anything else, including bool and null, is left for AddWithValue to infer.
        /// </summary>
        internal override string AddParameterWithValue(IDbCommand command, string parameterName, object parameterValue)
        {
            parameterName = String.Format(":{0}", parameterName);

            OracleCommand oracleCommand = command as OracleCommand;
            if (parameterValue is Guid)
            {
                // oracle does not directly handle GUID.
                oracleCommand.Parameters.AddWithValue(parameterName, parameterValue.ToString());
            }
            else if (parameterValue is DateTime)
            {
                // DateTime values are saved as UTC timestamps.
                oracleCommand.Parameters.Add(parameterName, OracleType.Timestamp).Value = ((DateTime)parameterValue).ToUniversalTime();
            }
            else if (parameterValue is String)
            {
                // oracle does not directly handle string as unicode.
                oracleCommand.Parameters.Add(parameterName, OracleType.NVarChar).Value = parameterValue;
            }
            else if (parameterValue is Byte[])
            {
                oracleCommand.Parameters.Add(parameterName, OracleType.Blob).Value = parameterValue;
            }
            else
            {
                oracleCommand.Parameters.AddWithValue(parameterName, parameterValue);
            }

            return parameterName;
        }

        /// <summary>
        /// Always types the parameter as Blob, so a null array is stored as database NULL instead
        /// of being inferred from the value.
        /// </summary>
        internal override string AddBlobParameterWithValue(IDbCommand command, string parameterName, byte[] parameterValue)
        {
            parameterName = String.Format(":{0}", parameterName);
            OracleParameter blobParam = (command as OracleCommand).Parameters.Add(parameterName, OracleType.Blob);
            if (parameterValue == null)
            {
                blobParam.Value = DBNull.Value;
            }
            else
            {
                blobParam.Value = parameterValue;
            }

            return parameterName;
        }

        /// <summary>
        /// Double quotes make Oracle treat the identifier case-sensitively, so Name becomes "Name".
        /// A name that already starts and ends with a quote is returned unchanged, so wrapping
        /// twice does not add a second pair.
        /// </summary>
        internal override string WrapDBEntityName(string columnName)
        {
            if (columnName.StartsWith("\"") &&
                columnName.EndsWith("\""))
                return columnName;

            return "\"" + columnName + "\"";
        }

        /// <summary>
        /// Reverses WrapDBEntityName: "Name" becomes Name, and an unquoted name is returned as is.
        /// </summary>
        internal override string UnWrapDBEntityName(string columnName)
        {
            if (columnName.StartsWith("\"") &&
                columnName.EndsWith("\""))
                return columnName.Substring(1, columnName.Length - 2);

            return columnName;
        }

        /// <summary>
        /// Wraps the text in an anonymous PL/SQL block so that several statements can run as one
        /// command.
        /// </summary>
        internal override string WrapCommandText(string commandText)
        {
            return " BEGIN " + commandText + " END; ";
        }

        /// <summary>
        /// A NULL column gives the caller's default. Otherwise the stored value, typically a
        /// number, is passed through Convert.ToBoolean, so 0 reads as false and any other number as
        /// true.
        /// </summary>
        internal override bool GetBoolean(IDataReader reader, int ordinal, bool defaultValue)
        {
            if (reader.IsDBNull(ordinal))
            {
                return defaultValue;
            }

            return Convert.ToBoolean(reader.GetValue(ordinal));
        }

        /// <summary>
        /// Example: table T, columns [A,B], values [:a,:b] and identity [A] give USING (SELECT :a
        /// A,:b B FROM DUAL) SRC ON (TRGT.A = SRC.A). The statement then updates with TRGT.A =
        /// SRC.A, TRGT.B = SRC.B or inserts (A,B) VALUES (SRC.A,SRC.B). valueNames is indexed by
        /// column position, so it needs at least as many entries as columnNames.
        /// </summary>
        internal override string FormatMergeQuery(string tableName, string[] columnNames, string[] valueNames, string[] identityColumnNames)
        {
            // Columns are matched on the identity columns and every listed column is updated; only
            // the first six format arguments appear in the text.
            return String.Format(
                          @" MERGE INTO {0} TRGT 
  USING (SELECT {1} FROM DUAL) SRC
  ON ({3}) 
  WHEN MATCHED THEN UPDATE SET {4} 
  WHEN NOT MATCHED THEN INSERT ({2}) VALUES ({5})",
                tableName,
                String.Join(",", columnNames.Select((p, i) => String.Format("{0} {1}", valueNames[i], p)).ToArray()),
                String.Join(",", columnNames),
                String.Join(" AND ", identityColumnNames.Select(p => String.Format("TRGT.{0} = SRC.{0}", p)).ToArray()),
                String.Join(", ", columnNames.Select(p => String.Format("TRGT.{0} = SRC.{0}", p)).ToArray()),
                String.Join(",", columnNames.Select(p => String.Format("SRC.{0}", p)).ToArray()),
                valueNames);
        }

        internal override string FormatExpressionLEN(string expression)
        {
            return String.Format("length({0})", expression);
        }

        /// <summary>
        /// Oracle stores an empty string as NULL, so a single IS NULL test covers both the null and
        /// the empty case.
        /// </summary>
        internal override string FormatExpressionIsNullOrEmpty(string expression)
        {
            return String.Format("{0} IS NULL", expression);
        }
    }
}
