/*
 * Implements the repository DAO for SQL Server. The constructor builds the SQL-specific table
 * objects, and the overrides supply the dialect pieces: concatenation with +, EXCEPT, bracket
 * quoting, the @ parameter prefix and the empty-blob expression. Commands are bound to the current
 * SqlTransaction. Import temp tables are named #bcimp_* and their string columns take the database
 * collation. LockRepositoryForImport holds a lock on ImportJob for the rest of the transaction.
 */
using System;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.MeridianToExplorer.Sql.Tables;

namespace FenveTor.MeridianToExplorer.Sql
{
    public class SqlRepositoryDao : RepositoryDao
    {
        public SqlRepositoryDao(string connectionString) : base(connectionString)
        {
            UserTable = new SqlUserTable(this);            
            ProjectTable = new SqlProjectTable(this);
            ProjectCustomTable = new SqlProjectCustomTable(this);
            FolderTable = new SqlFolderTable(this);  

            DocumentRevisionContentTable = new SqlDocumentRevisionContentTable(this);             

            // Document and ObjectTag variants share one table class each and are told apart only
            // by BusinessObjectCategory; area keywords use the Project category.
            DocumentRevisionTable = new SqlRevisionTable(this, BusinessObjectCategory.Document);
            ObjectTagRevisionTable = new SqlRevisionTable(this, BusinessObjectCategory.ObjectTag);
            DocumentTable = new SqlItemTable(this, BusinessObjectCategory.Document);
            ObjectTagTable = new SqlItemTable(this, BusinessObjectCategory.ObjectTag);
            AreaKeywordTable = new SqlKeywordTable(this, BusinessObjectCategory.Project);
            DocumentKeywordTable = new SqlKeywordTable(this, BusinessObjectCategory.Document);
            ObjectTagKeywordTable = new SqlKeywordTable(this, BusinessObjectCategory.ObjectTag);
            DocumentRelationTable = new SqlRelationTable(this, BusinessObjectCategory.Document);
            ObjectTagRelationTable = new SqlRelationTable(this, BusinessObjectCategory.ObjectTag);

            DocumentMasterProjectCopyTable = new SqlMasterProjectCopyTable(this, BusinessObjectCategory.Document);
            ObjectTagMasterProjectCopyTable = new SqlMasterProjectCopyTable(this, BusinessObjectCategory.ObjectTag);
            DocumentRevisionCustomTable = new SqlRevisionCustomTable(this, BusinessObjectCategory.Document);
            ObjectTagRevisionCustomTable = new SqlRevisionCustomTable(this, BusinessObjectCategory.ObjectTag);
        }

        public override DbProviderCategory ProviderCategory => DbProviderCategory.SqlServer;
        public override string ContentDataColumnName => "Data";
        public override string DocumentRevisionContentDataTypeColumnName => "DocumentRevisionContentDataType";
        public override string FtiDataColumnName => "Data";
        /// <summary>
        /// Both return the text unchanged.
        /// </summary>
        public override string ToNCLOB(string val) { return val; }
        public override string ToCLOB(string val) { return val; }
        public override string ConCatString => "+";
        public override string FtiSeparator => "|";
        public override string EmptyBlobValue => "CONVERT(varbinary(max),0)";
        public override string AreaPathFunctionName => "dbo.GetAreaPath";
        public override string Except => "EXCEPT";
        /// <summary>
        /// Null until the property is first read; after that the cached answer is reused without
        /// querying again.
        /// </summary>
        private bool? _accentInsensitiveCollation;
        public override bool AccentInsensitiveCollation
        {
            get
            {
                if(!_accentInsensitiveCollation.HasValue)
                {
                    var collation = ExecuteScalar("SELECT COLLATIONPROPERTY(CONVERT(nvarchar, DATABASEPROPERTYEX(DB_NAME(), 'Collation')), 'ComparisonStyle')");
                    // ComparisonStyle is a bit mask in which 2 means accent-insensitive: a CI_AI
                    // collation gives 3, so 3 & 2 = 2 and the result is true, while CI_AS gives 1
                    // and the result is false.
                    _accentInsensitiveCollation = (Convert.ToInt32(collation) & 2) != 0;
                }   
                return _accentInsensitiveCollation.Value;
            }
        }

        public override string EnsureTempTableExists(IReadOnlyList<DColumn> allColumns, string tableName)
        {
            // The name is normalised first, so "Items" becomes "#bcimp_Items"; the '#' check keeps
            // the drop and create below confined to session temp tables.
            tableName = CreateValidTempTableName(tableName);

            if(tableName[0] != '#')
            {
                throw new Exception("Invalid table name "+tableName);
            }

            var colDefs = TableColumnDefs(allColumns, tableName);                  
            // Any table left with this name is dropped, so every call starts with an empty table
            // that has the new column set.
            Execute("IF OBJECT_Id('tempdb.." + tableName+"') IS NOT NULL DROP TABLE " + tableName + ";");
            Execute("CREATE TABLE " + tableName + " (" + string.Join(",", colDefs) + ");");
            return tableName;
        }

        public override void DropTempTable(TemporaryTable table)
        {
            // A null table is ignored, and OBJECT_ID makes the drop a no-op when the table is
            // already gone.
            if(table == null)
            {
                return;
            }
            Execute("IF OBJECT_Id('tempdb.." + table.TableName + "') IS NOT NULL DROP TABLE " + table.TableName + ";");
        }

        public IEnumerable<string> TableColumnDefs(IReadOnlyList<DColumn> allColumns, string tableName)
        {
            // Read once per call and applied to every string column, because temp tables otherwise
            // take tempdb's default collation.
            var collation = ExecuteScalar("SELECT DATABASEPROPERTYEX(DB_NAME(), 'Collation')")?.ToString();

            // Select is lazy, so the switch runs, and any NotSupportedException is thrown, only
            // when the caller enumerates the result.
            var colDefs = allColumns.Select(c =>
            {
                switch(c.DataType)
                {
                    case DataType.String:
                        // Lengths below 255 are raised to 255, so Length 40 gives nvarchar(255)
                        // while 1000 stays nvarchar(1000).
                        return string.Format("{0} nvarchar({1}) COLLATE {2} NULL", c.ColumnName, Math.Max(255, c.Length), collation);
                    case DataType.TextString:
                        return c.ColumnName + " nvarchar(max) NULL";
                    case DataType.Bool:
                        return c.ColumnName + " bit NULL";
                    case DataType.DateTime:
                        return c.ColumnName + " datetime NULL";
                    case DataType.Long:
                        return c.ColumnName + " bigint NULL";
                    case DataType.Int:
                        return c.ColumnName + " int NULL";
                    case DataType.Currency:
                        return c.ColumnName + " money NULL";
                    case DataType.Double:
                        return c.ColumnName + " float NULL";
                    case DataType.Decimal:
                        // Decimal values are stored as float, so any fraction survives in the
                        // temp table.
                        return c.ColumnName + " float NULL";
                    case DataType.Single:
                        return c.ColumnName + " float NULL";
                    // Binary, Object, Xml and any unlisted type cannot be placed in a temp table.
                    case DataType.Binary:
                    case DataType.Object:
                    case DataType.Xml:
                        throw new NotSupportedException(c.DataType.ToString());
                    default:
                        throw new NotSupportedException(c.DataType.ToString());
                }
            });

            return colDefs;
        }

        public override IDbCommand CreateCommand(string cmdText)
        {
            // A command can only be created while a SqlTransaction is active. It runs on that
            // transaction's connection, and CommandTimeout 0 removes the time limit.
            var trans = DbTransaction as SqlTransaction;
            if(trans == null)
            {
                throw new Exception("No transaction");
            }
            return new SqlCommand(cmdText, trans.Connection)
            {
                Transaction = trans,
                CommandType = CommandType.Text,
                CommandTimeout = 0,
                CommandText = cmdText,
            };            
        }

        public override BcBulkCopy NewBcBulkCopy(IReadOnlyList<DColumn> columns)
        {
            return new SqlBcBulkCopy(this, columns);
        }

        public override IDbConnection CreateAndOpenConnection()
        {
            var conn = new SqlConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        public override string CreateValidTempTableName(string defaultName)
        {            
            // Names that already carry the prefix pass through. Otherwise leading '#', space and
            // '.' are stripped, so "#Items" and "Items" both become "#bcimp_Items".
            if(defaultName.StartsWith("#bcimp_"))
            {
                return defaultName;
            }
            var name = defaultName.TrimStart("# .".ToCharArray());
            return "#bcimp_" + name;
        }

        public override string CreateParameterName(string name)
        {
            // "@id", ":id" and "id" all become "@id".
            string trimmed = name.Trim("@ :".ToCharArray());
            return "@" + trimmed;
        }

        public override void SetParameterValue(IDbDataParameter dbParam, BCParameter bcParam)
        {
            dbParam.Value = bcParam.Value;
        }

        public override string EncodeColumnsName(string columnnName)
        {
            return "[" + columnnName + "]";
        }

        /// <summary>
        /// A no-op here.
        /// </summary>
        public override void RebuildFullTextIndex(BusinessObjectCategory category)
        {            
        }

        public override void LockRepositoryForImport()
        {
            // The lock is tried twice. Each failure is logged as a warning before the next try,
            // and an exception is thrown once both attempts fail.
            const int retryCount = 2;
            for(int i=retryCount; i>0; i--)
            {
                try
                {
                    // UPDLOCK with HOLDLOCK keeps the lock on ImportJob until the transaction
                    // ends, so imports that take the same lock run one at a time.
                    Execute("SELECT * FROM ImportJob WITH(UPDLOCK, HOLDLOCK)");                                      
                }
                catch(Exception ex)
                {
                    LogFacade.WriteWarning(ex);
                    continue;
                }
                return;
            }
            throw new Exception("Failed to lock the repository for import.");
        }
    }
}
