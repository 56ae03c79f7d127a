/*
 * Holds SQL Server connection settings for database commands and builds connection strings from
 * them. The constructor copies the server, database, security mode and an optional ready-made
 * connection string from a DbConnectionSpecification, and SetUserPassword switches to SQL
 * authentication. Execute calls the overridable DoExecute, which is empty here and supplied by
 * derived commands. A ready-made string takes precedence for repository access, while the
 * catalog-less string always needs a server name.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.ExplorerServer.Database.Sql
{
    public class SqlDatabaseCommand
    {
        protected string _serverName;
        protected string _databaseName;
        protected string _userName;
        protected string _password;
        protected bool _integratedSecurity;


        /// <summary>
        /// No credentials are copied here. When IntegratedSecurity is false, SetUserPassword must
        /// run before a string is built; otherwise User= and Password= come out empty.
        /// </summary>
        internal SqlDatabaseCommand(DbConnectionSpecification databaseConfigDetails)
        {
            this._serverName = databaseConfigDetails.ServerName;
            this._databaseName = databaseConfigDetails.DatabaseName;
            this._integratedSecurity = databaseConfigDetails.IntegratedSecurity;
            this.ConnectionString = databaseConfigDetails.ConnectionString;
        }

        public void Execute(string folderPath)
        {
            DoExecute(folderPath);
        }

        protected virtual void DoExecute(string folderPath) { }


        /// <summary>
        /// Turns integrated security off, so both builders emit User and Password. A ready-made
        /// ConnectionString is left unchanged and still wins in GetConnectionStringForRepository.
        /// </summary>
        public void SetUserPassword(string userName, string password)
        {
            this._integratedSecurity = false;
            this._userName = userName;
            this._password = password;
        }

        private string ConnectionString { get; set; }

        /// <summary>
        /// Example: server "srv", database "Explorer" and integrated security give "Data
        /// Source=srv;Integrated Security=True;Initial Catalog=Explorer".
        /// </summary>
        public string GetConnectionStringForRepository()
        {
            if (!string.IsNullOrWhiteSpace(ConnectionString)) return ConnectionString;

            StringBuilder connectionString = new StringBuilder();

            connectionString.AppendFormat(@"Data Source={0};", this._serverName);
            if (_integratedSecurity)
            {
                connectionString.Append(@"Integrated Security=True;");
            }
            else
            {
                connectionString.AppendFormat(@"User={0};Password={1};", this._userName, this._password);
            }
            connectionString.AppendFormat(@"Initial Catalog={0}", this._databaseName);
            return connectionString.ToString();
        }

        /// <summary>
        /// Leaves out Initial Catalog so the connection can open before the target database exists,
        /// landing in the login's default database. It throws NotSupportedException when only a
        /// ready-made string was configured and ServerName is empty.
        /// </summary>
        internal string GetConnectionStringWithoutInitialCatalog()
        {
            if (string.IsNullOrWhiteSpace(_serverName)) throw new NotSupportedException("Not supported for external data source");

                StringBuilder connectionString = new StringBuilder();
            connectionString.AppendFormat(@"Data Source={0};", this._serverName);
            if (_integratedSecurity)
            {
                connectionString.Append(@"Integrated Security=True;");
            }
            else
            {
                connectionString.AppendFormat(@"User={0};Password={1};", this._userName, this._password);
            }
            return connectionString.ToString();
        }

        /// <summary>
        /// The query returns a single row holding '1' or '0', and the result is true only for '1'.
        /// </summary>
        internal static bool IsFullTextInstalled(string connectionString)
        {
            bool _isFullTextInstalled = false;
            try
            {
                string funcStatement = @"IF (1 = FULLTEXTSERVICEPROPERTY('IsFullTextInstalled')) SELECT '1' ELSE SELECT '0'";
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    SqlCommand cmd = new SqlCommand(funcStatement, conn);
                    cmd.Parameters.AddWithValue("@tablename", "bcItemRevisions");
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {

                            _isFullTextInstalled = (reader[0].ToString() == "1");
                        }
                    }

                    conn.Close();
                }

                return _isFullTextInstalled;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
