/*
 * Abstract database access layer whose provider-specific subclasses supply commands, connections,
 * parameter naming and binding, and SQL fragments. Execute, ExecuteReader and ExecuteScalar each
 * get a command from CreateCommand and attach BCParameter values through AddParameters and
 * SetParameterValue. Errors are logged under file and database categories and rethrown. One
 * connection and transaction are kept in DbConnection and DbTransaction: StartTransaction opens
 * both, CommitTransaction commits and clears only the transaction, and Close or Dispose roll back
 * anything uncommitted and release the connection.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.Explorer.Common.Data.BCParser;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace FenveTor.MeridianToExplorer.Explorer.DataAccess
{
    /// <summary>
    /// Provides the method or property used to read and write database.
    /// </summary>
    public abstract class RepositoryDao : IRepositoryDao, IDisposable
    {
        protected RepositoryDao(string connectionString)
        {
            ConnectionString = connectionString;
        }
        public string ConnectionString { get; protected set; }

        /// <summary>
        /// Runs a statement that returns no rows and disposes the command afterwards. Any failure,
        /// including one from CreateCommand, is logged by message and rethrown with throw; so the
        /// caller sees the original exception and stack.
        /// </summary>
        public void Execute(string cmdText, params object[] parameterDefs)
        {
            try
            {
                using (IDbCommand cmd = CreateCommand(cmdText))
                {
                    AddParameters(parameterDefs, cmd);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex.Message, LogCategory.File | LogCategory.Database);
                throw;
            }
        }

        /// <summary>
        /// Builds the text from the builder and delegates, so logging and parameter handling match
        /// the string overload.
        /// </summary>
        public void Execute(BCCommandBuilder cmdMerge, params object[] parameterDefs)
        {
            Execute(cmdMerge.BuildCommandText(), parameterDefs);
        }

        /// <summary>
        /// Executes the reader.
        /// </summary>
        /// <param name="cmdText">The command text.</param>
        /// <param name="read">The read.</param>
        /// <param name="parameterDefs">The parameter defs.</param>
        public void ExecuteReader(string cmdText, Action<IDataReader> read, object[] parameterDefs = null)
        {
            // The callback runs once per row while the reader is positioned on that row, so it
            // must copy what it needs before returning, because the reader is disposed after the
            // loop. With no rows it is never called, and a null parameterDefs adds no parameters.
            try
            {
                using (IDbCommand cmd = CreateCommand(cmdText))
                {
                    AddParameters(parameterDefs, cmd);
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            read(r);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex.Message, LogCategory.File | LogCategory.Database);
                throw;
            }
        }

        /// <summary>
        /// Reads the table.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>A DTable instance containing the columns and data from the given query.</returns>
        public DTable ReadTable(string query)
        {
            DTable table = new DTable();
            ExecuteReader(query, read =>
            {
                // Columns come from the first row only, so a query that returns no rows yields a
                // table with neither columns nor records. For example, two rows of three fields
                // give three columns on the first callback and two records of three values each.
                if (table.Columns.Count == 0)
                {
                    for (int i = 0; i < read.FieldCount; i++)
                    {
                        // Every column is declared as Text with 0 whatever the database type,
                        // while the record values below keep the raw objects from GetValue,
                        // including DBNull.Value for nulls.
                        table.AddColumn(new DColumn(read.GetName(i), DataType.Text, 0));
                    }
                }
                var record = new DRecord();
                for (int i = 0; i < read.FieldCount; i++)
                {
                    record.AddValue(read.GetValue(i));
                }
                table.AppendRecord(record);
            });
            return table;
        }

        /// <summary>
        /// Executes the scalar.
        /// </summary>
        /// <param name="cmdText">The command text.</param>
        /// <param name="parameterDefs">The parameter defs.</param>
        public object ExecuteScalar(string cmdText, params object[] parameterDefs)
        {
            // The try sits inside the using, so an exception thrown by CreateCommand itself
            // reaches the caller without being logged, unlike Execute and ExecuteReader.
            using (IDbCommand cmd = CreateCommand(cmdText))
            {
                try
                {
                    AddParameters(parameterDefs, cmd);
                    return cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex.Message, LogCategory.File | LogCategory.Database);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the root area id.
        /// </summary>
        public int GetRootAreaId()
        {
            // When no root area exists ExecuteScalar yields null and Convert.ToInt32 turns that
            // into 0, while a DBNull value throws InvalidCastException. With several root rows,
            // only the first row's value is used.
            return Convert.ToInt32(ExecuteScalar("SELECT Id FROM Area WHERE IsRoot=1"));
        }

        /// <summary>
        /// Gets the root folder Id
        /// </summary>
        public int GetRootFolderId()
        {
            return Convert.ToInt32(ExecuteScalar("SELECT RootFolderId FROM Area WHERE IsRoot=1"));
        }

        /// <summary>
        /// Adds the parameters to the command.
        /// </summary>
        /// <param name="parameterDefs">The parameter defs.</param>
        /// <param name="cmd">The command.</param>
        private void AddParameters(object[] parameterDefs, IDbCommand cmd)
        {
            // Each element must be a BCParameter. Any other object, or a null element, throws
            // ArgumentNullException, leaving the parameters before it already attached to the
            // command. Names are used as stored, because BCParameter.Create has already formatted
            // them with CreateParameterName.
            if (parameterDefs != null)
            {
                IEnumerable<BCParameter> bcparams = parameterDefs.Select(p => p as BCParameter);
                foreach (BCParameter param in bcparams)
                {
                    if (param == null)
                    {
                        throw new ArgumentNullException();
                    }
                    IDbDataParameter dbParam = cmd.CreateParameter();
                    dbParam.ParameterName = param.Name;
                    SetParameterValue(dbParam, param);
                    cmd.Parameters.Add(dbParam);
                }
            }
        }

        #region INTERFACE

        /// <summary>
        /// Subclasses bind the value from the BCParameter onto the provider parameter.
        /// AddParameters only sets the name.
        /// </summary>
        public abstract void SetParameterValue(IDbDataParameter dbParam, BCParameter bcParam);
        public abstract IDbConnection CreateAndOpenConnection();
        public abstract string CreateParameterName(string name);
        public abstract DbProviderCategory ProviderCategory { get; }

        /// <summary>
        /// Unlike AddParameters, this formats the raw name itself and returns the parameter, so the
        /// caller can read or adjust it after it is attached.
        /// </summary>
        public IDbDataParameter AddParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter param = cmd.CreateParameter();
            // The name gets the provider-specific form from the subclass. The value is assigned
            // from the given argument.
            param.ParameterName = CreateParameterName(name);
            param.Value = value;
            cmd.Parameters.Add(param);
            return param;
        }

        public abstract IDbCommand CreateCommand(string cmdText);

        public abstract string EnsureTempTableExists(IReadOnlyList<DColumn> allColumns, string tableName);

        public abstract void DropTempTable(TemporaryTable table);

        public abstract BcBulkCopy NewBcBulkCopy(IReadOnlyList<DColumn> columns);
        public abstract string CreateValidTempTableName(string defaultName);

        public abstract string EncodeColumnsName(string columnnName);

        /// <summary>
        /// Only one connection may be held at a time. Because CommitTransaction leaves DbConnection
        /// set, a new transaction can only start after Close or Dispose has cleared it. The import
        /// lock is requested only after the transaction has begun.
        /// </summary>
        public void StartTransaction(bool withImportLock)
        {
            if (DbConnection != null)
            {
                throw new Exception("An active transaction still exists.");
            }
            DbConnection = CreateAndOpenConnection();
            DbTransaction = DbConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            if (withImportLock)
            {
                LockRepositoryForImport();
            }
        }

        /// <summary>
        /// A null connection also fails the first check, since its State is null rather than Open.
        /// After a commit the connection stays open and assigned, and DbTransaction becomes null,
        /// so a second commit throws.
        /// </summary>
        public void CommitTransaction()
        {
            if (DbConnection?.State != ConnectionState.Open)
            {
                throw new Exception("Cannot commit. The connection is closed.");
            }
            if (DbTransaction == null)
            {
                throw new Exception("Cannot commit.No transaction.");
            }
            DbTransaction?.Commit();
            DbTransaction?.Dispose();
            DbTransaction = null;
        }

        /// <summary>
        /// Rolls back only a transaction that is still pending. After a commit DbTransaction is
        /// null, so nothing is rolled back. The transaction is released before the connection it
        /// belongs to.
        /// </summary>
        protected void Close()
        {
            DbTransaction?.Rollback();
            DbTransaction?.Dispose();
            DbTransaction = null;
            
            DbConnection?.Close();
            DbConnection?.Dispose();
            DbConnection = null;
        }

        private bool _disposedValue;
        /// <summary>
        /// The flag makes repeated Dispose calls do nothing. Resources are released only when
        /// disposing is true, and this class has no finalizer calling it with false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposedValue) return;

            if (disposing)
            {
                Close();
            }

            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public abstract string ContentDataColumnName { get; }
        public abstract string DocumentRevisionContentDataTypeColumnName { get; }
        public abstract string FtiDataColumnName { get; }
        public abstract string ToCLOB(string val);
        public abstract string ToNCLOB(string val);
        public abstract string ConCatString { get; }
        public abstract string FtiSeparator { get; }
        public abstract string EmptyBlobValue { get; }
        public abstract string AreaPathFunctionName { get; }
        public abstract string Except { get; }
        public abstract bool AccentInsensitiveCollation { get; }
        #endregion

        #region TABLES

        /// <summary>
        /// Table objects are assigned by subclasses. Documents and object tags use separate
        /// instances of the same table types.
        /// </summary>
        public UserTable UserTable { get; protected set; }

        public ProjectTable ProjectTable { get; protected set; }

        public ProjectCustomTable ProjectCustomTable { get; protected set; }

        public FolderTable FolderTable { get; protected set; }

        public ItemTable DocumentTable { get; protected set; }
        public ItemTable ObjectTagTable { get; protected set; }

        public DocumentRevisionContentTable DocumentRevisionContentTable { get; protected set; }

        public RevisionTable DocumentRevisionTable { get; protected set; }
        public RevisionTable ObjectTagRevisionTable { get; protected set; }

        public KeywordTable AreaKeywordTable { get; protected set; }
        public KeywordTable DocumentKeywordTable { get; protected set; }
        public KeywordTable ObjectTagKeywordTable { get; protected set; }

        public RelationTable DocumentRelationTable { get; protected set; }
        public RelationTable ObjectTagRelationTable { get; protected set; }

        public MasterProjectCopyTable DocumentMasterProjectCopyTable { get; protected set; }
        public MasterProjectCopyTable ObjectTagMasterProjectCopyTable { get; protected set; }


        public RevisionCustomTable DocumentRevisionCustomTable { get; protected set; }
        public RevisionCustomTable ObjectTagRevisionCustomTable { get; protected set; }


        #endregion
        /// <summary>
        /// This is shared state between StartTransaction, CommitTransaction and Close. Because it
        /// is publicly settable, outside code can replace it, which changes what those checks see.
        /// </summary>
        public IDbConnection DbConnection { get; set; }
        public abstract void RebuildFullTextIndex(BusinessObjectCategory category);
        public abstract void LockRepositoryForImport();

        public IDbTransaction DbTransaction { get; set; }

    }
    /// <summary>
    /// The constructor is private, so instances come only from Create, which stores the name
    /// already converted by the given dao's CreateParameterName.
    /// </summary>
    public class BCParameter
    {
        private BCParameter(string name, object value, bool isNCLOB)
        {
            Name = name;
            Value = value;
            IsNCLOB = isNCLOB;
        }

        public string Name { get; set; }

        public object Value { get; set; }

        public bool IsNCLOB { get; set; }

        public static BCParameter Create(IRepositoryDao dao, string name, object value, bool isNCLOB = false)
        {
            return new BCParameter(dao.CreateParameterName(name), value, isNCLOB);
        }

        /// <summary>
        /// Returns the provider-formatted name rather than the value.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
