/*
 * Defines the shared base for data access objects: every connection, command, parameter and
 * name-quoting call goes through the DaoFacade given at construction, so subclasses stay
 * provider-neutral. Subclasses open work through ExecuteCommand, ExecuteCommandInTransaction,
 * ExecuteCommandsInTransaction or ExecuteCommandInScope, and read result rows with the typed Get
 * helpers, which turn DBNull into a caller-supplied default. RetryPolicy wraps transaction begin,
 * statement execution and commit in several of these paths. EnsureTablesExistance loads an
 * embedded SQL script named after the concrete class and runs it, and ExecuteBulkDelete purges
 * rows older than a configured age from a primary table and its detail tables.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using Polly;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Data.Database;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
namespace FenveTor.EnterpriseService.Data.Abstract
{
    public abstract class DbBaseDao
    {
        /// <summary>
        /// The facade is stored once and never replaced, so every helper here talks to the same
        /// provider and connection string.
        /// </summary>
        protected DbBaseDao(DaoFacade facade)
        {
            this.DaoFacade = facade;
        }

        #region Retry

        /// <summary>
        /// Virtual so a subclass can supply its own policy. The transaction helpers and
        /// ExecuteBulkDelete run BeginTransaction, ExecuteNonQuery and Commit through it.
        /// </summary>
        protected virtual ISyncPolicy RetryPolicy
        {
            get
            {
                return SqlPolicyBuilder.Default.DefaultPolicy;
            }
        }

        #endregion

        #region Script ensure

        /// <summary>
        /// The order matters: the script is resolved for the facade's provider category, executed,
        /// and only then is the AfterEnsureTablesExistance hook called, so an override can rely on
        /// the tables already existing.
        /// </summary>
        public void EnsureTablesExistance()
        {
            var commands = GetEmbeddedScriptResource(this.DatabaseScriptName, this.DaoFacade.GetDbProviderCategory());
            this.DaoFacade.ExecuteDatabaseScript(commands);
            this.AfterEnsureTablesExistance();
        }

        /// <summary>
        /// Empty hook for subclasses that need extra setup once their tables exist.
        /// </summary>
        protected virtual void AfterEnsureTablesExistance()
        {
        }

        /// <summary>
        /// Uses the runtime type, so a subclass such as OrderDao looks up the script resource
        /// resolved for "OrderDao", not one for this base class.
        /// </summary>
        protected string DatabaseScriptName
        {
            get { return this.GetType().Name; }
        }

        #endregion

        #region Protected Methods

        public string ConnectionString
        {
            get { return this.DaoFacade.ConnectionString; }
        }

        public DaoFacade DaoFacade { get; private set; }



        protected IDbConnection CreateAndOpenDbConnection()
        {
            return this.DaoFacade.CreateAndOpenDbConnection();
        }

        /// <summary>
        /// The timeout is passed through unchanged, and -1 is the default for every overload.
        /// </summary>
        protected IDbCommand CreateDbCommand(IDbConnection connection, string commandText = null, CommandType commandType = CommandType.Text, IDbTransaction transaction = null, int timeout = -1)
        {
            return this.DaoFacade.CreateDbCommand(connection, commandText, commandType, transaction, timeout);
        }

        protected IDbCommand CreateDbCommand(IDbConnection connection, IDbTransaction transaction, int timeout = -1)
        {
            return CreateDbCommand(connection, transaction: transaction, timeout: timeout);
        }

        /// <summary>
        /// Builds a text command bound to the scope's connection and transaction, so statements run
        /// through it join the scope's open transaction.
        /// </summary>
        protected IDbCommand CreateDbCommand(DbQueryScope scope, int timeout)
        {
            return this.DaoFacade.CreateDbCommand(scope.Connection, null, System.Data.CommandType.Text, scope.Transaction, timeout);
        }

        protected string AddParameterWithValue(IDbCommand command, string parameterName, object parameterValue)
        {
            parameterName = parameterName.TrimStart(new char[] { '@', ':' });
            if (parameterValue == null)
            {
                return this.DaoFacade.AddParameterWithValue(command, parameterName, DBNull.Value);
            }
            else
            {
                return this.DaoFacade.AddParameterWithValue(command, parameterName, parameterValue);
            }
        }

        protected string AddBlobParameterWithValue(IDbCommand command, string parameterName, byte[] parameterValue)
        {
            return this.DaoFacade.AddBlobParameterWithValue(command, parameterName, parameterValue);
        }

        protected string WrapDBEntityName(string columnName)
        {
            return this.DaoFacade.WrapDBEntityName(columnName);
        }

        protected string UnWrapDBEntityName(string columnName)
        {
            return this.DaoFacade.UnWrapDBEntityName(columnName);
        }

        /// <summary>
        /// Non-null values pass through ToUniversalTime, so a stored 10:00 with Unspecified kind
        /// comes back as 10:00 UTC rather than being shifted.
        /// </summary>
        protected virtual DateTime GetDateTime(IDataReader reader, int ordinal, DateTime defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : ToUniversalTime(reader.GetDateTime(ordinal));
        }

        /// <summary>
        /// Like the other name-based overloads, the column name is unwrapped first, so a quoted
        /// name from WrapDBEntityName finds the same ordinal as the bare name.
        /// </summary>
        protected virtual DateTime GetDateTime(IDataReader reader, string parameterName, DateTime defaultValue)
        {
            return GetDateTime(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        protected virtual DateTime? GetNullableDateTime(IDataReader reader, string parameterName)
        {
            var ordinal = reader.GetOrdinal(UnWrapDBEntityName(parameterName));
            return reader.IsDBNull(ordinal) ? null : (DateTime?)ToUniversalTime(reader.GetDateTime(ordinal));
        }

        /// <summary>
        /// DBNull yields null. A value that is not a byte array also yields null, because of the
        /// 'as' cast.
        /// </summary>
        protected virtual byte[] GetBytes(IDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? null : (reader[ordinal] as byte[]);
        }

        protected virtual byte[] GetBytes(IDataReader reader, string parameterName)
        {
            return GetBytes(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)));
        }

        protected virtual double GetDouble(IDataReader reader, int ordinal, double defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : reader.GetDouble(ordinal);
        }

        protected virtual double GetDouble(IDataReader reader, string parameterName, double defaultValue)
        {
            return GetDouble(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        protected virtual Guid GetGuid(IDataReader reader, int ordinal, Guid defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : reader.GetGuid(ordinal);
        }

        protected virtual Guid GetGuid(IDataReader reader, string parameterName, Guid defaultValue)
        {
            return GetGuid(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        /// <summary>
        /// DBNull returns the default. A column whose type name is CLOB (any case) is read through
        /// the Oracle LOB API and returned untrimmed. Any other value is trimmed, so a fixed-width
        /// "abc  " comes back as "abc".
        /// </summary>
        protected virtual string GetString(IDataReader reader, int ordinal, string defaultValue)
        {
            if (reader.IsDBNull(ordinal))
            {
                return defaultValue;
            }
            else if (reader.GetDataTypeName(ordinal).Equals("CLOB", StringComparison.OrdinalIgnoreCase))
            {
                return (reader as OracleDataReader).GetOracleLob(ordinal).Value.ToString();
            }
            return (reader.GetString(ordinal) + string.Empty).Trim();
        }

        protected virtual string GetString(IDataReader reader, string parameterName, string defaultValue)
        {
            return GetString(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        protected virtual long GetLong(IDataReader reader, int ordinal, long defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : reader.GetInt64(ordinal);
        }

        protected virtual long GetLong(IDataReader reader, string parameterName, long defaultValue)
        {
            return GetLong(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        protected virtual int GetInt32(IDataReader reader, int ordinal, int defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : reader.GetInt32(ordinal);
        }

        protected virtual int GetInt32(IDataReader reader, string parameterName, int defaultValue)
        {
            return GetInt32(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        /// <summary>
        /// Boolean storage is left to the facade, which reads the column for the current provider.
        /// </summary>
        protected virtual bool GetBoolean(IDataReader reader, int ordinal, bool defaultValue)
        {
            return this.DaoFacade.GetBoolean(reader, ordinal, defaultValue);
        }

        protected virtual bool GetBoolean(IDataReader reader, string parameterName, bool defaultValue)
        {
            return GetBoolean(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)), defaultValue);
        }

        /// <summary>
        /// Matching is case-insensitive, so "web" and "WEB" both parse. Text that matches no
        /// ApplicationType member gives null.
        /// </summary>
        protected virtual ApplicationType? GetApplicationType(IDataReader reader, int ordinal)
        {
            var str = reader.GetString(ordinal);
            ApplicationType value;
            return Enum.TryParse(str, true, out value) ? value : (ApplicationType?)null;
        }

        protected virtual ApplicationType? GetApplicationType(IDataReader reader, string parameterName)
        {
            return GetApplicationType(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)));
        }

        /// <summary>
        /// Parses the stored text against DmsCategory names, ignoring case.
        /// </summary>
        protected virtual DmsCategory ReadDmsCategory(IDataReader reader, int ordinal)
        {
            var s = reader.GetString(ordinal);
            DmsCategory category = DmsCategory.Document;
            Enum.TryParse<DmsCategory>(s, true, out category);
            return category;
        }

        protected virtual DmsCategory ReadDmsCategory(IDataReader reader, string parameterName)
        {
            return ReadDmsCategory(reader, reader.GetOrdinal(UnWrapDBEntityName(parameterName)));
        }

        /// <summary>
        /// The default's own name is passed as the fallback to GetString, so DBNull parses back to
        /// the default. Text is matched case-sensitively, and text that does not parse also gives
        /// the default.
        /// </summary>
        protected virtual TEnum GetEnumValue<TEnum>(IDataReader reader, int ordinal, TEnum defaultValue) where TEnum : struct
        {
            var s = GetString(reader, ordinal, defaultValue.ToString());
            var result = defaultValue;
            if (Enum.TryParse(s, out result))
                return result;
            return defaultValue;
        }

        protected virtual TEnum GetEnumValue<TEnum>(IDataReader reader, string parameterName, TEnum defaultValue) where TEnum : struct
        {
            // Unlike the other name-based overloads, the name goes to GetOrdinal as given, without
            // UnWrapDBEntityName.
            return GetEnumValue<TEnum>(reader, reader.GetOrdinal(parameterName), defaultValue);
        }

        /// <summary>
        /// Fetches another DAO from the same facade, so related DAOs share its connection settings.
        /// </summary>
        protected TDataObject GetEnterpriseServiceDao<TDataObject>() where TDataObject : DbBaseDao
        {
            return DaoFacade.GetDao<TDataObject>();
        }

        /// <summary>
        /// MinValue and MaxValue are returned unchanged as sentinels. Unspecified kind is treated
        /// as already UTC and only relabelled. Local values are converted.
        /// </summary>
        protected static DateTime ToUniversalTime(DateTime date)
        {
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
                return date;

            return date.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(date, DateTimeKind.Utc) : date.ToUniversalTime();
        }

        /// <summary>
        /// Only DbException is logged and wrapped in EnterpriseServiceException with the original
        /// as inner exception. Any other exception leaves unchanged and is not logged here.
        /// </summary>
        protected void ExecuteDataAccess(Action action)
        {
            try
            {
                action();
            }
            catch (DbException dbExc)
            {
                LogFacade.WriteError(dbExc, FenveTor.Logging.LogCategory.DataAccess);
                throw new EnterpriseServiceException(dbExc.Message, dbExc);
            }
        }

        protected static void WriteInformation(object message)
        {
            LogFacade.WriteInformation(message, FenveTor.Logging.LogCategory.DataAccess);
        }

        protected static void WriteError(object message)
        {
            LogFacade.WriteError(message, FenveTor.Logging.LogCategory.DataAccess);
        }

        protected static void WriteWarning(object message)
        {
            LogFacade.WriteWarning(message, FenveTor.Logging.LogCategory.DataAccess);
        }

        /// <summary>
        /// Splits a script into statements. Lines are trimmed, lines starting with "--" are
        /// dropped, and a line that is exactly GO (any case) ends a statement. Other lines are
        /// joined with single spaces. For example, "CREATE TABLE T (", "ID INT)", "GO", "INSERT
        /// ..." gives "CREATE TABLE T ( ID INT) " and "INSERT ... ". Text after the last GO is
        /// always added, so a script ending in GO yields a final empty entry. Any failure,
        /// including a missing resource, is rethrown naming the file.
        /// </summary>
        protected List<string> GetEmbeddedScriptResource(string fileName, DbProviderCategory provider)
        {
            List<string> commandSQLs = new List<string>();
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // The embedded resource path depends on both the script name and the provider
                // category, so each provider can ship its own variant of a script.
                string resourcePath = ScriptNamespaceResolverType.ScriptResourcePath(fileName, provider);
                using (Stream resourceStream = assembly.GetManifestResourceStream(resourcePath))
                using (StreamReader reader = new StreamReader(resourceStream, Encoding.ASCII))
                {
                    var commandText = new StringBuilder();
                    // ASCII decoding is used for the stream, so characters outside ASCII in a
                    // script are not preserved.
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        line = line.Trim();
                        if (line.StartsWith("--"))
                            continue;
                        if (line.Equals("GO", StringComparison.OrdinalIgnoreCase))
                        {
                            commandSQLs.Add(commandText.ToString());
                            commandText = new StringBuilder();
                            continue;
                        }
                        commandText.Append(line);
                        commandText.Append(" ");
                    }
                    commandSQLs.Add(commandText.ToString());
                }
            }
            catch (Exception exc)
            {
                throw new Exception(String.Format("Failed to read script resource '{0}'", fileName), exc);
            }
            return commandSQLs;
        }

        #endregion Protected Methods

        #region Command Execute

        /// <summary>
        /// Runs the callback on a fresh connection with no transaction. The command and connection
        /// are disposed as soon as the callback returns or throws.
        /// </summary>
        public void ExecuteCommand(Action<IDbCommand> executeCommand, int timeout = -1)
        {
            using (var connection = CreateAndOpenDbConnection())
            using (var cmd = CreateDbCommand(connection, timeout: timeout))
            {
                executeCommand(cmd);
            }
        }

        /// <summary>
        /// The callback receives a scope that owns its connection and transaction. Commit runs
        /// under the retry policy. Any exception, including a failed commit, triggers a rollback,
        /// is logged and is rethrown; the scope is disposed afterwards.
        /// </summary>
        public void ExecuteCommandInScope(Action<DbQueryScope> executeCommand)
        {
            using (var scope = DbQueryScope.CreateConnectionWithTransaction(this.DaoFacade))
            {
                try
                {
                    executeCommand(scope);
                    RetryPolicy.Execute(() => scope.Transaction.Commit());
                }
                catch (Exception e)
                {
                    scope.Transaction.Rollback();
                    LogFacade.WriteError(e, FenveTor.Logging.LogCategory.DataAccess);
                    throw;
                }
            }
        }

        /// <summary>
        /// The command is disposed before commit, so the callback must finish all its reads while
        /// the command is still alive. A failure in the callback or the commit rolls back, is
        /// logged and is rethrown.
        /// </summary>
        public void ExecuteCommandInTransaction(Action<IDbCommand> executeCommand, int timeout = -1)
        {
            using (var connection = CreateAndOpenDbConnection())
            {
                var transaction = RetryPolicy.Execute(connection.BeginTransaction);
                try
                {
                    using (var cmd = CreateDbCommand(connection, transaction, timeout))
                    {
                        executeCommand(cmd);
                    }
                    RetryPolicy.Execute(() => transaction.Commit());
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    LogFacade.WriteError(e, FenveTor.Logging.LogCategory.DataAccess);
                    throw;
                }
            }
        }

        /// <summary>
        /// All callbacks share one connection and transaction, and each gets its own command. If
        /// the third of five throws, the changes from the first two are rolled back and the rest
        /// never run. An empty array just begins and commits.
        /// </summary>
        public void ExecuteCommandsInTransaction(Action<IDbCommand>[] executeCommands, int timeout = -1)
        {
            using (var connection = CreateAndOpenDbConnection())
            {
                var transaction = RetryPolicy.Execute(connection.BeginTransaction);
                try
                {
                    foreach (var executeCommand in executeCommands)
                    {
                        using (var cmd = CreateDbCommand(connection, transaction, timeout))
                        {
                            executeCommand(cmd);
                        }
                    }
                    RetryPolicy.Execute(() => transaction.Commit());
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    LogFacade.WriteError(e, FenveTor.Logging.LogCategory.DataAccess);
                    throw;
                }
            }
        }

        #endregion

        #region Format

        /// <summary>
        /// A null argument gives an empty string instead of an exception. Column and value arrays
        /// of different lengths, or an empty key list, throw ArgumentException. Only valid input
        /// reaches the provider-specific MERGE builder.
        /// </summary>
        protected string FormatMergeQuery(string tableName, string[] columnNames, string[] valueNames, string[] identityColumnNames)
        {
            if ((columnNames == null) || (valueNames == null) || (identityColumnNames == null))
                return "";

            if (columnNames.Count() != valueNames.Count())
                throw new ArgumentException();

            if (identityColumnNames.Count() == 0)
                throw new ArgumentException();
            return this.DaoFacade.FormatMergeQuery(tableName, columnNames, valueNames, identityColumnNames);
        }

        protected string FormatExpressionLEN(string expression)
        {
            return this.DaoFacade.FormatExpressionLEN(expression);
        }

        protected string FormatExpressionIsNullOrEmpty(string expression)
        {
            return this.DaoFacade.FormatExpressionIsNullOrEmpty(expression);
        }

        #endregion

        #region Bulk Delete

        /// <summary>
        /// The cutoff is UtcNow minus config.Days. It is cut to midnight unless
        /// Nebula.Custom.IsHosted is set, so with Days = 30 every row dated on or before the start
        /// of the day 30 days ago is removed. Detail tables go first, removing rows whose foreign
        /// key points at an old primary row, because once the primary rows are deleted that
        /// subquery would no longer find them. The primary table is deleted last, and everything
        /// commits once.
        /// </summary>
        protected virtual void ExecuteBulkDelete(BulkDeleteConfig config)
        {
            var date = DateTime.UtcNow.Subtract(new TimeSpan(config.Days, 0, 0, 0));

            date = Nebula.Custom.IsHosted ? date : date.Date;
            // Zero is handed to the facade as the timeout for every delete command.
            var timeout = 0;
            using (var connection = CreateAndOpenDbConnection())
            using (var transaction = RetryPolicy.Execute(connection.BeginTransaction))
            {
                try
                {
                    foreach (var tableCfg in config.DetailTables)
                    {
                        var command = CreateDbCommand(connection: connection, transaction: transaction, timeout: timeout);
                        // Each command gets its own parameter named KEYID, and the returned
                        // reference is put into the SQL where the cutoff is compared.
                        var dateParam = AddParameterWithValue(command, "KEYID", date);
                        command.CommandType = CommandType.Text;
                        command.CommandText = string.Format(@"  DELETE FROM {0} WHERE {1} IN ( SELECT {2} FROM {3} WHERE {4} <= {5} ) ",
                            tableCfg.TableName,
                            tableCfg.ForeignKey,
                            config.PrimaryKey,
                            config.PrimaryTable,
                            config.DateColumn,
                            dateParam);
                        RetryPolicy.Execute(() => command.ExecuteNonQuery());
                    }
                    {
                        var command = CreateDbCommand(connection: connection, transaction: transaction, timeout: timeout);
                        {
                            var dateParam = AddParameterWithValue(command, "KEYID", date);
                            command.CommandType = CommandType.Text;
                            command.CommandText = string.Format(@"  DELETE FROM {0} WHERE {1} <= {2} ",
                                config.PrimaryTable,
                                config.DateColumn,
                                dateParam);
                            RetryPolicy.Execute(() => command.ExecuteNonQuery());
                            // The single commit comes after the primary-table delete, so the
                            // detail deletes and the primary delete succeed or fail together.
                            RetryPolicy.Execute(() => transaction.Commit());
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any failure, including one from a detail table, is logged, rolls back every
                    // delete made in this call, and is rethrown.
                    LogFacade.WriteError(exc, FenveTor.Logging.LogCategory.DataAccess);
                    transaction.Rollback();
                    throw;
                }
            }
        }

        #endregion

    }
}
