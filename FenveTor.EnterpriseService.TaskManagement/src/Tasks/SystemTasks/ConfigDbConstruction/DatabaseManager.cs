/*
 * Handles the server side of a configuration database on SQL Server or Oracle. GetManager picks
 * the subclass from the provider category; each subclass supplies the server connection string and
 * connection type, and the base class uses them to test the server and run single-column queries.
 * On SQL Server, paths are checked with xp_fileexist and CreateDatabase builds a CREATE DATABASE
 * statement on the server; on Oracle the database is a user's schema, so creating it only tests
 * the connection. Each operation opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.IO;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks.ConfigDbConstruction
{
    /// <summary>
    /// Server side of a configuration database: lists the databases of a server, tests the
    /// connection, checks the file paths and creates the database.
    /// </summary>
    public abstract class DatabaseManager
    {
        protected DatabaseManager(DbConnectionSpecification specification)
        {
            Specification = specification;
        }

        public DbConnectionSpecification Specification { get; private set; }

        public static DatabaseManager GetManager(DbConnectionSpecification specification)
        {
            // Any category other than Oracle gets the SQL Server manager.
            if (specification.Category == DbProviderCategory.Oracle)
                return new OracleDatabaseManager(specification);
            return new SqlDatabaseManager(specification);
        }

        public abstract List<DatabaseInfo> GetExistingDatabaseNames();

        public abstract bool ValidateDatabasePaths(DbConnectionSpecification specification, out string invalidPath);

        /// <summary>
        /// Creates the database when it does not exist yet and returns its connection string.
        /// </summary>
        public abstract string CreateDatabase();

        /// <summary>
        /// Connection string of the server (no database selected).
        /// </summary>
        protected abstract string GetServerConnectionString();

        protected abstract DbConnection CreateConnection(string connectionString);

        /// <summary>
        /// Only the SQL Server manager overrides this, so on Oracle a specification with NeedFTI
        /// always passes the check.
        /// </summary>
        protected virtual bool IsFullTextInstalled(DbConnection connection)
        {
            return true;
        }

        /// <summary>
        /// Connects to the server, not to a database; any exception turns into false with its
        /// message, and on success errorMessage is empty.
        /// </summary>
        public bool TestConnectionString(out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                using (var connection = CreateConnection(GetServerConnectionString()))
                {
                    connection.Open();

                    // A configuration database that needs full-text indexing needs a server
                    // that has it.
                    if (Specification.NeedFTI && !IsFullTextInstalled(connection))
                    {
                        errorMessage = "Full-text search is not installed on the database server.";
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the first column of each row as text, with DBNull as an empty string;
        /// addParameters, when given, adds parameters before the command runs.
        /// </summary>
        protected List<string> QueryStrings(string commandText, Action<IDbCommand> addParameters = null)
        {
            var values = new List<string>();
            using (var connection = CreateConnection(GetServerConnectionString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = commandText;
                    if (addParameters != null)
                        addParameters(command);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            values.Add(reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0)));
                    }
                }
            }
            return values;
        }
    }

    internal sealed class SqlDatabaseManager : DatabaseManager
    {
        public SqlDatabaseManager(DbConnectionSpecification specification)
            : base(specification)
        {
        }

        public override List<DatabaseInfo> GetExistingDatabaseNames()
        {
            return QueryStrings("SELECT name FROM sys.databases ORDER BY name").ConvertAll(p => new DatabaseInfo { DatabaseName = p });
        }

        /// <summary>
        /// Each path given for the data, log and file stream files must be a folder on the
        /// database server.
        /// </summary>
        public override bool ValidateDatabasePaths(DbConnectionSpecification specification, out string invalidPath)
        {
            invalidPath = string.Empty;
            // Blank paths are skipped, so a specification with no paths passes; the file stream
            // path is checked only when UseFileStream is set.
            var paths = new List<string> { specification.PrimaryPath, specification.LogPath };
            if (specification.UseFileStream)
                paths.Add(specification.FileStreamPath);

            foreach (var path in paths)
            {
                if (string.IsNullOrWhiteSpace(path))
                    continue;

                // Each path is checked on a fresh connection.
                using (var connection = CreateConnection(GetServerConnectionString()))
                using (var command = (SqlCommand)connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "EXEC master.dbo.xp_fileexist @path";
                    command.Parameters.AddWithValue("@path", path);
                    using (var reader = command.ExecuteReader())
                    {
                        // Columns: file exists, file is a directory, parent directory exists.
                        if (!reader.Read() || reader.GetInt32(1) != 1)
                        {
                            // A missing row or a directory flag other than 1 marks the path
                            // invalid, and checking stops at the first such path.
                            invalidPath = path;
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public override string CreateDatabase()
        {
            var spec = Specification;
            using (var connection = CreateConnection(GetServerConnectionString()))
            using (var command = (SqlCommand)connection.CreateCommand())
            {
                connection.Open();
                // The name and file paths go in as parameters and are quoted by the server.
                command.CommandText =
                    "IF DB_ID(@name) IS NULL BEGIN " +
                    " DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name); " +
                    " IF ISNULL(@dataPath, N'') <> N'' SET @sql = @sql + N' ON PRIMARY (NAME = ' + QUOTENAME(@name + N'_data') + N', FILENAME = ' + QUOTENAME(@dataPath + N'\\' + @name + N'.mdf', '''') + N')'; " +
                    " IF ISNULL(@logPath, N'') <> N'' SET @sql = @sql + N' LOG ON (NAME = ' + QUOTENAME(@name + N'_log') + N', FILENAME = ' + QUOTENAME(@logPath + N'\\' + @name + N'_log.ldf', '''') + N')'; " +
                    " EXEC (@sql); " +
                    "END";
                // The statement runs only when DB_ID finds no database of that name, so an
                // existing database is left as it is and its connection string is still returned.
                // With name Cfg and data path D:\Data the data file is D:\Data\Cfg.mdf with
                // logical name Cfg_data, and the log file is Cfg_log.ldf under the log path with
                // logical name Cfg_log; QUOTENAME with a single quote turns each file name into a
                // string literal.
                command.Parameters.AddWithValue("@name", spec.DatabaseName);
                // A null path is sent as DBNull, which ISNULL treats as empty, so its ON PRIMARY
                // or LOG ON clause is left out.
                command.Parameters.AddWithValue("@dataPath", (object)spec.PrimaryPath ?? DBNull.Value);
                command.Parameters.AddWithValue("@logPath", (object)spec.LogPath ?? DBNull.Value);
                command.ExecuteNonQuery();
            }

            // The result is the server connection string with the new database as initial catalog
            // in place of master.
            var builder = new SqlConnectionStringBuilder(GetServerConnectionString()) { InitialCatalog = spec.DatabaseName };
            return builder.ConnectionString;
        }

        protected override string GetServerConnectionString()
        {
            var spec = Specification;
            // Connects to master; user name and password are set only without integrated security,
            // with null becoming empty.
            var builder = new SqlConnectionStringBuilder { DataSource = spec.ServerName, InitialCatalog = "master", IntegratedSecurity = spec.IntegratedSecurity };
            if (!spec.IntegratedSecurity)
            {
                builder.UserID = spec.UserName ?? string.Empty;
                builder.Password = spec.Password ?? string.Empty;
            }
            return builder.ConnectionString;
        }

        protected override DbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        protected override bool IsFullTextInstalled(DbConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // FULLTEXTSERVICEPROPERTY returns 1 when the full-text component is installed.
                command.CommandText = "SELECT FULLTEXTSERVICEPROPERTY('IsFullTextInstalled')";
                return Convert.ToInt32(command.ExecuteScalar()) == 1;
            }
        }
    }

    /// <summary>
    /// On Oracle a configuration database is the schema of a user, which must exist already.
    /// </summary>
    internal sealed class OracleDatabaseManager : DatabaseManager
    {
        public OracleDatabaseManager(DbConnectionSpecification specification)
            : base(specification)
        {
        }

        public override List<DatabaseInfo> GetExistingDatabaseNames()
        {
            // The Oracle users are listed as the databases, since each schema belongs to a user.
            return QueryStrings("SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME").ConvertAll(p => new DatabaseInfo { DatabaseName = p });
        }

        public override bool ValidateDatabasePaths(DbConnectionSpecification specification, out string invalidPath)
        {
            // Oracle takes no file paths here, so every specification passes.
            invalidPath = string.Empty;
            return true;
        }

        public override string CreateDatabase()
        {
            string errorMessage;
            // Nothing is created: a failed server test throws InvalidOperationException with its
            // message, and otherwise the server connection string is returned as the database's.
            if (!TestConnectionString(out errorMessage))
                throw new InvalidOperationException(errorMessage);
            return GetServerConnectionString();
        }

        protected override string GetServerConnectionString()
        {
            var spec = Specification;
#pragma warning disable 618
            var builder = new OracleConnectionStringBuilder { DataSource = spec.ServerName, IntegratedSecurity = spec.IntegratedSecurity };
#pragma warning restore 618
            if (!spec.IntegratedSecurity)
            {
                builder.UserID = spec.UserName ?? string.Empty;
                builder.Password = spec.Password ?? string.Empty;
            }
            return builder.ConnectionString;
        }

        protected override DbConnection CreateConnection(string connectionString)
        {
#pragma warning disable 618
            return new OracleConnection(connectionString);
#pragma warning restore 618
        }
    }
}
