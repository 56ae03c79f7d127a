/*
 * Serves as the provider-neutral base that owns a connection string, the DAO objects registered
 * for it and the retry policy used around database work. Subclasses supply the provider details:
 * the DAO list, connection and command creation, parameter binding, name quoting and SQL
 * fragments. The constructor fills the DAO list once. After that, GetDao looks DAOs up by type and
 * EnsureTablesAreUpdated asks each of them to create its tables. A separate static check opens a
 * test connection against either Oracle or SQL Server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Threading;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.Abstract;
using Polly;

namespace FenveTor.EnterpriseService.Data
{
    public abstract class DaoFacade
    {
        /// <summary>
        /// Filled once in the constructor and not changed afterwards. Its order decides which DAO
        /// GetDao returns and the order in which tables are checked.
        /// </summary>
        private List<DbBaseDao> _dataObjectCollection;
        private string _connectionString;

        internal abstract DbProviderCategory GetDbProviderCategory();

        protected abstract IEnumerable<DbBaseDao> GetDaoObjects();

        internal abstract void ExecuteDatabaseScript(List<string> script);

        internal abstract IDbConnection CreateAndOpenDbConnection();

        internal abstract IDbCommand CreateDbCommand(IDbConnection connection, string commandText, CommandType commandType, IDbTransaction transaction, int timeout);

        internal abstract string AddParameterWithValue(IDbCommand command, string parameterName, object parameterValue);

        internal abstract string AddBlobParameterWithValue(IDbCommand command, string parameterName, byte[] parameterValue = null);

        internal abstract string WrapDBEntityName(string columnName);

        internal abstract string UnWrapDBEntityName(string columnName);

        internal abstract string WrapCommandText(string commandText);

        internal abstract bool GetBoolean(IDataReader reader, int ordinal, bool defaultValue);

        internal abstract string FormatMergeQuery(string tableName, string[] columnNames, string[] valueNames, string[] identityColumnNames);

        internal abstract string FormatExpressionLEN(string expression);

        internal abstract string FormatExpressionIsNullOrEmpty(string expression);

        protected DaoFacade(string connectionString)
        {
            _connectionString = connectionString;
            // GetDaoObjects runs from the base constructor before the subclass constructor body,
            // so overrides must not depend on fields the subclass sets there.
            _dataObjectCollection = new List<DbBaseDao>(GetDaoObjects());

            // The policy comes from the shared SqlPolicyBuilder instance, so every facade shares
            // the same circuit-breaker state.
            RetryPolicy = SqlPolicyBuilder.Default.TransientErrorsPolicy;
        }

        public string ConnectionString => _connectionString;

        public ISyncPolicy RetryPolicy { get; }

        public TDataObject GetDao<TDataObject>() where TDataObject : DbBaseDao
        {
            // Returns the first registered DAO that is assignable to TDataObject, so asking for a
            // base type yields the first subclass instance in the list. No match throws
            // ApplicationException.
            foreach (var obj in _dataObjectCollection)
            {
                if (obj is TDataObject)
                {
                    return (TDataObject)obj;
                }
            }

            throw new ApplicationException(string.Format("The DAO Object of type : '{0}' is not registerd.", typeof(TDataObject).Name));
        }

        public void EnsureTablesAreUpdated()
        {
            try
            {
                // DAOs are processed in registration order, and the loop stops at the first
                // failure, which is logged and rethrown as EnterpriseServiceException with the
                // same message.
                foreach (var dao in _dataObjectCollection)
                {
                    dao.EnsureTablesExistance();
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, FenveTor.Logging.LogCategory.DataAccessLayer);
                throw new EnterpriseServiceException(ex.Message, ex);
            }
        }

        private static object _connectionTestSyncObject = new object();

        /// <summary>
        /// This opens and closes a connection on a worker thread and waits at most 20 seconds. The
        /// lock allows only one test at a time; each test keeps its result and message in its own
        /// captured locals.
        /// </summary>
        public static bool CheckConnectionAccess(DbProviderCategory dbCategory, string connectionString, out string errorMessage)
        {
            bool validDbConnection = false;
            bool testResult = false;
            string testMessage = string.Empty;

            lock (_connectionTestSyncObject)
            {
                Thread dbConnectionTestThread = new Thread(() =>
                {
                    // The flag starts true and is cleared only in the catch, so a normal open and
                    // close leaves it true.
                    testResult = true;

                    try
                    {
                        // The Oracle category selects OracleConnection; any other category uses
                        // SqlConnection.
                        using (var mssqlConnection = dbCategory == DbProviderCategory.Oracle ? (System.Data.Common.DbConnection)new OracleConnection(connectionString) : (System.Data.Common.DbConnection)new SqlConnection(connectionString))
                        {
                            mssqlConnection.Open();
                            mssqlConnection.Close();

                            testMessage = String.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        testResult = false;
                        testMessage = String.Format("Database connection failed. {0}", ex.Message);
                    }
                });

                dbConnectionTestThread.Start();

                // On timeout the result is false and the message is whatever the worker has
                // written so far, which may still be empty. The worker thread keeps running after
                // the wait ends.
                if (!dbConnectionTestThread.Join(new TimeSpan(0, 0, 20)))
                {
                    // timed out
                    errorMessage = testMessage;
                    return validDbConnection;
                }

                validDbConnection = testResult;
            }

            errorMessage = testMessage;
            return validDbConnection;
        }
    }
}
