/*
 * Defines the database access layer that table classes work through. It holds the open connection
 * and current transaction, one table object per stored entity, and settings and SQL fragments that
 * differ by database provider. It also has helpers to build, parameterize and run commands, bulk
 * copy rows and manage temporary tables. UserTable shows the usual flow: it uploads rows into a
 * temp table, runs a merge, then reads results back through ExecuteReader, and it picks its string
 * comparer from AccentInsensitiveCollation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.DataTransferObjects;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess
{
    public interface IRepositoryDao : IDisposable
    {
        string ConnectionString { get; }
        DbProviderCategory ProviderCategory { get; }

        /// <summary>
        /// Both are settable, so a caller can replace the connection or transaction the dao works
        /// on; CreateCommand binds new commands to the connection held here.
        /// </summary>
        IDbConnection DbConnection { get; set; }
        IDbTransaction DbTransaction { get; set; }

        UserTable UserTable { get; }
        ProjectTable ProjectTable { get; }
        ProjectCustomTable ProjectCustomTable { get; }
        FolderTable FolderTable { get; }

        /// <summary>
        /// Documents and object tags use the same table classes with separate instances, so code
        /// written against one category serves the other by choosing the matching property.
        /// </summary>
        ItemTable DocumentTable { get; }
        ItemTable ObjectTagTable { get; }
        RevisionTable DocumentRevisionTable { get; }
        RevisionTable ObjectTagRevisionTable { get; }
        DocumentRevisionContentTable DocumentRevisionContentTable { get; }

        KeywordTable AreaKeywordTable { get; }
        KeywordTable DocumentKeywordTable { get; }
        KeywordTable ObjectTagKeywordTable { get; }

        RelationTable DocumentRelationTable { get; }
        RelationTable ObjectTagRelationTable { get; }

        MasterProjectCopyTable DocumentMasterProjectCopyTable { get; }
        MasterProjectCopyTable ObjectTagMasterProjectCopyTable { get; }

        RevisionCustomTable DocumentRevisionCustomTable { get; }
        RevisionCustomTable ObjectTagRevisionCustomTable { get; }
        string DocumentRevisionContentDataTypeColumnName { get; }
        string ContentDataColumnName { get; }
        string FtiDataColumnName { get; }

        string ToCLOB(string val);

        string ToNCLOB(string val);

        string ConCatString { get; }

        string FtiSeparator { get; }

        string EmptyBlobValue { get; }

        string AreaPathFunctionName { get; }

        string Except { get; }

        /// <summary>
        /// UserTable reads this to decide whether its name-to-ID dictionary also treats names that
        /// differ only in accents as equal.
        /// </summary>
        bool AccentInsensitiveCollation { get; }

        BcBulkCopy NewBcBulkCopy(IReadOnlyList<DColumn> columns);

        /// <summary>
        /// Paired with CommitTransaction.
        /// </summary>
        void StartTransaction(bool withImportLock);
        void CommitTransaction();

        /// <summary>
        /// This method can be used outside of dao to create database command.
        /// The connection of created command is initialized by this dao associated connection.
        /// </summary>
        IDbCommand CreateCommand(string cmdText);

        string EnsureTempTableExists(IReadOnlyList<DColumn> allColumns, string tableName);

        void DropTempTable(TemporaryTable table);

        string CreateParameterName(string name);

        IDbDataParameter AddParameter(IDbCommand cmd, string name, object value);

        void Execute(string cmdText, params object[] parameterDefs);

        /// <summary>
        /// This method is used for Merge command.
        /// </summary>
        void Execute(BCCommandBuilder mergeCommand, params object[] parameterDefs);

        object ExecuteScalar(string cmdText, params object[] parameterDefs);

        /// <summary>
        /// UserTable's callback reads columns 0 and 1 of the current row each time it is invoked,
        /// so it relies on being called once per row.
        /// </summary>
        void ExecuteReader(string cmdText, Action<IDataReader> read, params object[] parameterDefs);

        DTable ReadTable(string query);

        string CreateValidTempTableName(string defaultName);

        int GetRootAreaId();

        int GetRootFolderId();

        string EncodeColumnsName(string columnnName);

        void RebuildFullTextIndex(BusinessObjectCategory category);
    }
}
