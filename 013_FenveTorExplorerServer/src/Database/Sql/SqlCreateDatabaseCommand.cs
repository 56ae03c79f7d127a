/*
 * Creates a SQL Server database with fixed filegroups and database options, either by running a
 * generated CREATE DATABASE script on the server or by writing that script to a file. DoExecute
 * works out the file paths, builds the whole script in one StringBuilder, and then, when no folder
 * is given, connects without an initial catalog, checks db_id and runs the script only if the
 * database is absent. DatabaseExists instead tries to open a connection to the repository database
 * itself. Server, name and credentials come from the base SqlDatabaseCommand, filled from a
 * DbConnectionSpecification and optionally SetUserPassword.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.ExplorerServer.Database.Sql.Scripts;

namespace FenveTor.ExplorerServer.Database.Sql
{
    public class SqlCreateDatabaseCommand : SqlDatabaseCommand
    {
        /// <summary>
        /// Only the primary path is required: the content, index and log paths fall back to it when
        /// empty, and the FileStream path is optional. A null primary path makes Path.Combine throw
        /// ArgumentNullException.
        /// </summary>
        public string FileGroupPathPrimary { get; set; }
        public string FileGroupPathIndexes { get; set; }
        public string FileGroupPathContent { get; set; }
        public string FileGroupPathFileStream { get; set; }
        public string FileGroupPathLog { get; set; }

        public SqlCreateDatabaseCommand(DbConnectionSpecification databaseConfigDetails) : base(databaseConfigDetails) { }

        /// <summary>
        /// A non-empty folderPath writes CreateExplorerDb.sql there and never contacts the server;
        /// an empty or null one creates the database. The catalog-less connection string is built
        /// first, in both cases, so GetConnectionStringWithoutInitialCatalog throws
        /// NotSupportedException when ServerName is empty, even when only the file would be
        /// written.
        /// </summary>
        protected override void DoExecute(string folderPath)
        {
            try
            {
                string connectionString = GetConnectionStringWithoutInitialCatalog();

                // Example: Primary "D:\Data", Content empty, Indexes empty, Log "E:\Logs" puts the
                // content and index files in D:\Data and the log in E:\Logs.
                string fileGroupPath_Content = string.IsNullOrEmpty(this.FileGroupPathContent) ? this.FileGroupPathPrimary : this.FileGroupPathContent;
                string fileGroupPath_Indexes = string.IsNullOrEmpty(this.FileGroupPathIndexes) ? this.FileGroupPathPrimary : this.FileGroupPathIndexes;
                string fileGroupPath_Log = string.IsNullOrEmpty(this.FileGroupPathLog) ? this.FileGroupPathPrimary : this.FileGroupPathLog;

                bool hasFileStream = false;

                // With database name "Explorer" and the paths above, this yields
                // D:\Data\Explorer.mdf, D:\Data\Explorer_CONTENT.ndf, D:\Data\Explorer_INDEXES.ndf
                // and E:\Logs\Explorer_Log.ldf.
                string fileName_mdf = Path.Combine(this.FileGroupPathPrimary, string.Format("{0}.mdf", this._databaseName));
                string fileName_Content_ndf = Path.Combine(fileGroupPath_Content, string.Format("{0}_CONTENT.ndf", this._databaseName));
                string fileName_Indexes_ndf = Path.Combine(fileGroupPath_Indexes, string.Format("{0}_INDEXES.ndf", this._databaseName));
                string fileName_ldf = Path.Combine(fileGroupPath_Log, string.Format("{0}_Log.ldf", this._databaseName));
                string fileName_FileStream = string.Empty;

                if (!string.IsNullOrEmpty(this.FileGroupPathFileStream))
                {
                    // For a FILESTREAM filegroup, FILENAME names a directory rather than a file,
                    // here BCFS_ followed by the database name; hasFileStream decides whether that
                    // filegroup is appended to the script.
                    fileName_FileStream = Path.Combine(this.FileGroupPathFileStream, string.Format("BCFS_{0}", this._databaseName));
                    hasFileStream = true;
                }

                StringBuilder createDBScript = new StringBuilder();
                // The primary and content entries end with a comma because the file list goes on.
                // The indexes entry has none, so the FILESTREAM branch adds the separating comma
                // only when it actually follows.
                createDBScript.AppendFormat(@"CREATE DATABASE [{0}] ON " +
                                            " PRIMARY ",
                                            this._databaseName);


                createDBScript.AppendFormat(@"( NAME = N'{0}', FILENAME = N'{1}', MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB ), ",
                                            this._databaseName,
                                            fileName_mdf);
                createDBScript.AppendLine();
                createDBScript.AppendLine(@"FILEGROUP [CONTENT] ");
                createDBScript.AppendFormat(@"( NAME = N'{0}_content', FILENAME = N'{1}' , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB ), ",
                            this._databaseName,
                            fileName_Content_ndf);
                createDBScript.AppendLine();
                createDBScript.AppendLine(@"FILEGROUP [INDEXES] ");
                createDBScript.AppendFormat(@"( NAME = N'{0}_indexes', FILENAME = N'{1}' , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB )",
                           this._databaseName,
                           fileName_Indexes_ndf);

                // Without this block the file list ends after the indexes entry and LOG ON comes
                // next; the AppendLine(",") is what keeps the list valid when FILESTREAM is added.
                if (hasFileStream)
                {
                    createDBScript.AppendLine(",");
                    createDBScript.AppendLine(@"FILEGROUP [BCFILESTREAM] CONTAINS FILESTREAM");
                    createDBScript.AppendFormat(@"( NAME = N'{0}_filestream', FILENAME = N'{1}')",
                                                        this._databaseName,
                                                        fileName_FileStream);
                    createDBScript.AppendLine();
                }

                createDBScript.AppendLine();
                createDBScript.AppendLine(@"LOG ON ");
                createDBScript.AppendFormat(@"( NAME = N'{0}_log', FILENAME = N'{1}' , FILEGROWTH = 10%)   ",
                            this._databaseName,
                            fileName_ldf);
                createDBScript.AppendLine();
                createDBScript.AppendLine(@"");

                // Full-text is enabled only when the server reports it as installed, so the same
                // script also runs on servers without full-text search.
                createDBScript.AppendLine(@"IF (1 = FULLTEXTSERVICEPROPERTY('IsFullTextInstalled'))");
                createDBScript.AppendLine(@"BEGIN");
                createDBScript.AppendFormat(@"	EXEC [{0}].[dbo].[sp_fulltext_database] @action = 'enable'", this._databaseName);
                createDBScript.AppendLine();
                createDBScript.AppendLine(@"END");
                createDBScript.AppendLine();

                // The ALTER DATABASE statements set each listed option explicitly on the new
                // database. They run in the same batch as CREATE DATABASE, after it.
                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ANSI_NULL_DEFAULT OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ANSI_NULLS OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ANSI_PADDING ON ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ANSI_WARNINGS OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ARITHABORT OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET AUTO_CLOSE OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET AUTO_CREATE_STATISTICS ON ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET AUTO_SHRINK OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET AUTO_UPDATE_STATISTICS ON ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET CURSOR_CLOSE_ON_COMMIT OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET CURSOR_DEFAULT  GLOBAL ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET CONCAT_NULL_YIELDS_NULL OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET NUMERIC_ROUNDABORT OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET QUOTED_IDENTIFIER OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET RECURSIVE_TRIGGERS OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ENABLE_BROKER ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET AUTO_UPDATE_STATISTICS_ASYNC OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET DATE_CORRELATION_OPTIMIZATION OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET ALLOW_SNAPSHOT_ISOLATION OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET PARAMETERIZATION SIMPLE ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET READ_WRITE ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET MULTI_USER ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET PAGE_VERIFY CHECKSUM  ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET DB_CHAINING OFF ", this._databaseName);
                createDBScript.AppendLine();

                createDBScript.AppendFormat(@"ALTER DATABASE [{0}] SET RECOVERY FULL ", this._databaseName);
                createDBScript.AppendLine();

                // Writing the file skips the existence check, and File.WriteAllText replaces any
                // CreateExplorerDb.sql already in the folder.
                if (!string.IsNullOrEmpty(folderPath))
                {
                    File.WriteAllText(Path.Combine(folderPath, "CreateExplorerDb.sql"), createDBScript.ToString());
                }
                else
                {
                    using (var connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        // db_id returns NULL for an unknown name, and that NULL arrives as DBNull.
                        // The name goes in as a parameter, and a null _databaseName is sent as an
                        // empty string.
                        var dbExistsCommand = new SqlCommand("SELECT db_id(@databaseName)", connection);
                        dbExistsCommand.Parameters.AddWithValue("@databaseName", (object)this._databaseName ?? string.Empty);
                        var dbExists = dbExistsCommand.ExecuteScalar();

                        // Any non-null id means the database already exists. The exception then
                        // stops the run before the CREATE or ALTER statements touch that database.
                        if (dbExists is DBNull)
                        {
                            // The whole generated script runs as one batch; it contains no GO
                            // separators.
                            new SqlCommand(createDBScript.ToString(), connection).ExecuteNonQuery();
                        }
                        else throw new Exception(string.Format("The database '{0}' already exists.", this._databaseName));

                        connection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Returns true only if a connection opens with the repository string, which carries
        /// Initial Catalog, or the ready-made string if one was configured. Any exception, such as
        /// an absent database, bad credentials or an unreachable server, gives false, so false does
        /// not by itself mean the database is absent.
        /// </summary>
        public bool DatabaseExists()
        {
            string connectionString = GetConnectionStringForRepository();

            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Splits an embedded resource into batches at lines that read GO after trimming, compared
        /// without regard to case. Lines starting with -- are dropped, and the remaining lines are
        /// joined with single spaces. For example, "CREATE TABLE A (x int)", "GO", "SELECT 1" gives
        /// "CREATE TABLE A (x int) " and "SELECT 1 ". A script ending in GO yields a final empty
        /// entry.
        /// </summary>
        private List<string> GetEmbeddedScriptResource(string name)
        {
            List<string> cmdTextList = new List<string>();

            try
            {


                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
                {


                    using (StreamReader streamReader = new StreamReader(stream, Encoding.ASCII))
                    {
                        StringBuilder sb = new StringBuilder();
                        while (!streamReader.EndOfStream)
                        {

                            string line = streamReader.ReadLine();

                            // Trim line
                            line = line.Trim();

                            // Skip comments
                            if (line.StartsWith("--"))
                                continue;

                            if (line.Equals("GO", StringComparison.OrdinalIgnoreCase))
                            {
                                cmdTextList.Add(sb.ToString());
                                sb = new StringBuilder();
                            }
                            else
                            {
                                sb.Append(line);
                                sb.Append(" ");
                            }
                        }

                        // Add last command
                        cmdTextList.Add(sb.ToString());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return cmdTextList;
        }
    }
}
