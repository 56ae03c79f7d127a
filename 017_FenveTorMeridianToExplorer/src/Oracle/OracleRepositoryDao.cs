/*
 * Oracle implementation of the repository data access layer used by the import. The constructor
 * wires every table object to this instance and builds Document and ObjectTag variants of the same
 * table class by category. It then rewrites the connection string. The overrides supply Oracle SQL
 * fragments such as ||, MINUS, empty_blob() and TO_NCLOB, and create global temporary tables whose
 * rows are cleared on commit. Commands can only be created inside an open Oracle transaction, and
 * each connection opened here is switched to case-insensitive comparison before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Oracle.Tables;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace FenveTor.MeridianToExplorer.Oracle
{
    public class OracleRepositoryDao : RepositoryDao
    {
        public OracleRepositoryDao(string connectionString)
            : base(connectionString)
        {
            //set SOURCE table
            UserTable = new OracleUserTable(this);
            ProjectTable = new OracleProjectTable(this);
            ProjectCustomTable = new OracleProjectCustomTable(this);

            FolderTable = new OracleFolderTable(this);

            //SET DESTINATION TABLES
            DocumentRevisionContentTable = new OracleDocumentRevisionContentTable(this);
            DocumentRevisionTable = new OracleRevisionTable(this, BusinessObjectCategory.Document);
            ObjectTagRevisionTable = new OracleRevisionTable(this, BusinessObjectCategory.ObjectTag);

            DocumentTable = new OracleItemTable(this, BusinessObjectCategory.Document);
            ObjectTagTable = new OracleItemTable(this, BusinessObjectCategory.ObjectTag);

            AreaKeywordTable = new OracleKeywordTable(this, BusinessObjectCategory.Project);
            DocumentKeywordTable = new OracleKeywordTable(this, BusinessObjectCategory.Document);
            ObjectTagKeywordTable = new OracleKeywordTable(this, BusinessObjectCategory.ObjectTag);

            DocumentRelationTable = new OracleRelationTable(this, BusinessObjectCategory.Document);
            ObjectTagRelationTable = new OracleRelationTable(this, BusinessObjectCategory.ObjectTag);

            DocumentMasterProjectCopyTable = new OracleMasterProjectCopyTable(this, BusinessObjectCategory.Document);
            ObjectTagMasterProjectCopyTable = new OracleMasterProjectCopyTable(this, BusinessObjectCategory.ObjectTag);

            DocumentRevisionCustomTable = new OracleRevisionCustomTable(this, BusinessObjectCategory.Document);
            ObjectTagRevisionCustomTable = new OracleRevisionCustomTable(this, BusinessObjectCategory.ObjectTag);

            // Runs last, after the base constructor has stored ConnectionString, and replaces that
            // string with the normalized form built below.
            VerifyConnectionString();
        }


        public override DbProviderCategory ProviderCategory
        {
            get { return DbProviderCategory.Oracle; }
        }

        public override string ContentDataColumnName
        {
            // The double quotes make Oracle match the column name with its exact case instead of
            // folding it to upper case.
            get { return "\"Data\""; }
        }

        public override string DocumentRevisionContentDataTypeColumnName
        {
            get { return "DocRevisionContentDataType"; }
        }

        public override string FtiDataColumnName
        {
            get { return "FTICONTENT"; }
        }

        public override string ToNCLOB(string val)
        {
            // The argument is inserted into the SQL text as given, so it can be a literal, a
            // column or a bind name; for example ToNCLOB(":p") yields TO_NCLOB(:p).
            return "TO_NCLOB(" + val + ")";
        }

        public override string ToCLOB(string val)
        {
            return "TO_CLOB(" + val + ")";
        }

        public override string ConCatString
        {
            get { return "||"; }
        }

        public override string FtiSeparator
        {
            get { return " "; }
        }

        public override string EmptyBlobValue
        {
            get { return "empty_blob()"; }
        }

        public override string AreaPathFunctionName
        {
            get { return "GetAreaPath"; }
        }

        public override string Except
        {
            // Oracle's keyword for set difference, used where other providers write EXCEPT.
            get { return "MINUS"; }
        }

        public override bool AccentInsensitiveCollation
        {
            // Matches the BINARY_CI session sort set in CreateAndOpenConnection, which ignores
            // case but still tells accented letters apart.
            get { return false; }
        }

        /// <summary>
        /// Drops any earlier table with the same normalized name, then creates a global temporary
        /// table with one nullable column per DColumn. It returns the normalized name, which
        /// callers must use instead of the one they passed. Because of ON COMMIT DELETE ROWS, the
        /// rows vanish at commit, so filling and reading the table must happen inside one
        /// transaction, while the table definition stays until DropTempTable.
        /// </summary>
        public override string EnsureTempTableExists(IReadOnlyList<DColumn> allColumns, string tableName)
        {
            tableName = CreateValidTempTableName(tableName);

            // drop table if exists
            var dropCommand = "\r\nBEGIN\r\n EXECUTE IMMEDIATE 'DROP TABLE " + tableName + "';\r\n EXCEPTION WHEN OTHERS THEN NULL;\r\nEND;";
            Execute(dropCommand);
            
            // prepare columns text
            var colDecls = TableColumnDefs(allColumns, tableName);

            var textCmd = $"CREATE GLOBAL TEMPORARY TABLE {tableName} ({string.Join(",", colDecls)}) ON COMMIT DELETE ROWS";
            Execute(textCmd);
            return tableName;
        }

        public override void DropTempTable(TemporaryTable table)
        {
            // A null table is ignored and nothing is executed.
            if (table == null)
            {
                return;
            }
            // Uses the same error-swallowing block as EnsureTempTableExists, so dropping a table
            // that is already gone raises no error.
            var dropCommand = "\r\nBEGIN\r\n EXECUTE IMMEDIATE 'DROP TABLE " + table.TableName + "';\r\n EXCEPTION WHEN OTHERS THEN NULL;\r\nEND;";
            Execute(dropCommand);
        }

        /// <summary>
        /// Yields the declarations lazily in the order of allColumns, so an unsupported type throws
        /// only when string.Join enumerates the result.
        /// </summary>
        public IEnumerable<string> TableColumnDefs(IReadOnlyList<DColumn> allColumns, string tableName)
        {
            return allColumns.Select(c => ColumnToDeclaration(c));
        }

        private static string ColumnToDeclaration(DColumn c)
        {
            // Every declared column is nullable. Hexadecimal, Double, Unknown and any other value
            // throw NotSupportedException carrying the type name.
            switch (c.DataType)
            {
                case DataType.String:
                    // String columns are at least 255 characters wide: Length 100 gives
                    // NVARCHAR2(255), and Length 1000 gives NVARCHAR2(1000).
                    return $"{c.ColumnName} NVARCHAR2({Math.Max(255, c.Length)}) NULL";
                case DataType.LongString:
                    return $"{c.ColumnName} NCLOB NULL";
                case DataType.Bool:
                    return $"{c.ColumnName} NUMBER(1) NULL";
                case DataType.DateTime:
                    return $"{c.ColumnName} TIMESTAMP NULL";
                case DataType.Enum:
                    return $"{c.ColumnName} INTEGER  NULL";
                case DataType.Enum32uBit:
                    return $"{c.ColumnName} INTEGER NULL";
                case DataType.F32Bit:
                    return $"{c.ColumnName} NUMBER NULL";
                case DataType.F64Bit:
                    return $"{c.ColumnName} NUMBER NULL";
                case DataType.Int64Bit:
                    return $"{c.ColumnName} NUMBER(38,0) NULL";
                case DataType.S32Bit:
                    return $"{c.ColumnName} NUMBER NULL";
                case DataType.Hexadecimal:
                case DataType.Double:
                case DataType.Unknown:
                default:
                    throw new NotSupportedException(c.DataType.ToString());
            }
        }

        #region Database Connection and Command Objects

        /// <summary>
        /// Parameter types do not always match the column types above: Bool binds as Byte against
        /// a NUMBER column, and DateTime binds as Date against TIMESTAMP.
        /// </summary>
        public static OracleDbType DataTypeToOracleDbType(DataType dataType)
        {
            // Rejects Hexadecimal, Unknown and Double just as ColumnToDeclaration does, so both
            // mappings accept the same set of types.
            switch (dataType)
            {
                case DataType.String:
                    return OracleDbType.NVarchar2;
                case DataType.LongString:
                    return OracleDbType.NClob;
                case DataType.Bool:
                    return OracleDbType.Byte;
                case DataType.DateTime:
                    return OracleDbType.Date;
                case DataType.Enum:
                    return OracleDbType.Int64;
                case DataType.Enum32uBit:
                    return OracleDbType.Int64;
                case DataType.F32Bit:
                    return OracleDbType.Decimal;
                case DataType.F64Bit:
                    return OracleDbType.Double;
                case DataType.Int64Bit:
                    return OracleDbType.Int64;
                case DataType.S32Bit:
                    return OracleDbType.Double;
                case DataType.Hexadecimal:
                case DataType.Unknown:
                case DataType.Double:
                default:
                    throw new NotSupportedException(dataType.ToString());
            }
        }

        /// <summary>
        /// Requires the base class's DbTransaction to be an OracleTransaction and throws otherwise,
        /// so every command runs on that transaction's connection and inside it. CommandTimeout 0
        /// lets long import statements run without a time limit.
        /// </summary>
        public override IDbCommand CreateCommand(string cmdText)
        {
            OracleTransaction sqlTrans = DbTransaction as OracleTransaction;

            if (sqlTrans == null)
            {
                throw new Exception("No transaction");
            }

            IDbCommand cmd = new OracleCommand(cmdText, sqlTrans.Connection)
            {
                Transaction = sqlTrans,
                CommandType = CommandType.Text, /*Stored procedure are deprecated*/
                CommandTimeout = 0,
                CommandText = cmdText,
                BindByName = true, //without this, next key word will be replaced for a ? instead of the parameter name
            };

            return cmd;
        }

        /// <summary>
        /// Bulk copy goes to OracleBcBulkCopy, which receives this instance and the column list.
        /// </summary>
        public override BcBulkCopy NewBcBulkCopy(IReadOnlyList<DColumn> columns)
        {
            return new OracleBcBulkCopy(this, columns);
        }

        #endregion

        /// <summary>
        /// Rejects a null or blank string, splits it on ';' and drops empty entries. A parameter
        /// whose name is exactly USER, in any case, is renamed to 'User Id', and every other
        /// parameter is kept as written. For example, 'Data Source=db; user =scott;Password=x'
        /// becomes 'Data Source=db;User Id=scott;Password=x'.
        /// </summary>
        private void VerifyConnectionString()
        {
            if (string.IsNullOrWhiteSpace(ConnectionString))
            {
                throw new Exception("Empty connection string");
            }

            var parameters = ConnectionString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var newConnectionStringParameters = new List<string>();

            // decompose connection in parameters
            foreach (var currentParameter in parameters)
            {
                var newParameter = currentParameter;
                // We need to rename the User parameter to 'User Id', otherwise, we will not be able to open the connection using OracleConnection object
                if (currentParameter.Trim().StartsWith("USER", StringComparison.OrdinalIgnoreCase))
                {
                    var nameValues = currentParameter.Trim().Split("=".ToCharArray());
                    // Any parameter that begins with USER must contain exactly one '=', so
                    // 'UserName=a=b' throws. 'User Id=scott' passes through unchanged because its
                    // trimmed name is not exactly USER.
                    if (nameValues.Length != 2)
                    {
                        throw new Exception("Invalid connection string. (" + currentParameter + ")");
                    }

                    var name = nameValues[0].Trim();
                    var value = nameValues[1];
                    if (name.Equals("USER", StringComparison.OrdinalIgnoreCase))
                        newParameter = "User Id=" + value;
                }
                newConnectionStringParameters.Add(newParameter);
            }

            // reconstruct a new connection String
            ConnectionString = string.Join(";", newConnectionStringParameters.ToArray());
        }

        /// <summary>
        /// Opens a new connection and, before returning it, runs one anonymous PL/SQL block that
        /// sets NLS_COMP=LINGUISTIC and NLS_SORT=BINARY_CI, so comparisons and sorting in this
        /// session ignore case. The command is disposed here, and the open connection belongs to
        /// the caller.
        /// </summary>
        public override IDbConnection CreateAndOpenConnection()
        {
            var connection = new OracleConnection(ConnectionString);
            connection.Open();

            using (var dbCommand = new OracleCommand())
            {
                dbCommand.Connection = connection;
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandTimeout = 0;
                // Oracle has case sensitive collation by default
                dbCommand.CommandText =
                    "begin " +
                    " EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_COMP=LINGUISTIC'; " +
                    "EXECUTE IMMEDIATE 'ALTER SESSION SET NLS_SORT=BINARY_CI'; " +
                    $"end; "; // we add the ";" because an anonymous block is considered to be a statement
                dbCommand.ExecuteNonQuery();
            }

            return connection;
        }

        /// <summary>
        /// Strips leading '#', space and '.' characters and adds the bcimp_ prefix, so '#Docs'
        /// becomes 'bcimp_Docs'. A name that already starts with bcimp_ is returned unchanged (the
        /// check is case-sensitive), so applying this twice gives the same name.
        /// </summary>
        public override string CreateValidTempTableName(string defaultName)
        {
            if (defaultName.StartsWith("bcimp_")) return defaultName;
            var shortName = defaultName.TrimStart("# .".ToCharArray());
            return "bcimp_" + shortName;
        }
        public override string CreateParameterName(string name)
        {
            var n = name.Trim("@ :".ToCharArray());
            return ":" + n;
        }

        /// <summary>
        /// For an NCLOB value, the text is written as a char array into a new OracleClob on the
        /// current DbConnection, and a null value leaves dbParam.Value as it was. Every other
        /// parameter receives its value directly.
        /// </summary>
        public override void SetParameterValue(IDbDataParameter dbParam, BCParameter bcParam)
        {
            if (bcParam.IsNCLOB)
            {
                // Instead of using a string, which OracleDataAccess doesn't handle well, convert the string into a char[]
                var x = bcParam.Value?.ToString()?.ToArray();
                if (x != null)
                {
                    var newClob = new OracleClob((OracleConnection) DbConnection);
                    newClob.Write((char[]) x, 0, ((char[]) x).Length);
                    dbParam.Value = newClob;
                }
            }
            else
            {
                dbParam.Value = bcParam.Value;
            }
        }

        public override string EncodeColumnsName(string columnnName)
        {
            return columnnName;
        }
        /// <summary>
        /// Each of the three categories maps to one Oracle Text index, and any other category does
        /// nothing.
        /// </summary>
        public override void RebuildFullTextIndex(BusinessObjectCategory category)
        {
            if (category == BusinessObjectCategory.Document)
            {
                Execute("ALTER INDEX FTIX_PCDOCUMENTIDX REBUILD");
            }
            if (category == BusinessObjectCategory.ObjectTag)
            {
                Execute("ALTER INDEX FTIX_PCOBJECTTAGIDX REBUILD");
            }
            if (category == BusinessObjectCategory.Project)
            {
                Execute("ALTER INDEX FTIX_PCAREAIDX REBUILD");
            }
        }

        /// <summary>
        /// Makes two attempts to take the ImportJob table lock, and NOWAIT makes Oracle fail at
        /// once instead of blocking when another session holds the lock. Each failure is logged as
        /// a warning, and after the second failure the method throws. The lock lasts until the
        /// current transaction ends.
        /// </summary>
        public override void LockRepositoryForImport()
        {
            for (var i = 2; i > 0; i--)
            {
                try
                {
                    ExecuteScalar("LOCK TABLE ImportJob IN SHARE ROW EXCLUSIVE MODE NOWAIT");
                }
                catch (Exception ex)
                {
                    LogFacade.WriteWarning(ex, LogCategory.Database);
                    continue;
                }
                return; // successful
            }
            throw new Exception("Failed to lock the repository for import.");
        }
    }
}
