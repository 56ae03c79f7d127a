/*
 * Builds and holds an Oracle connection string for a command object, either composed from a data
 * source name and credentials or taken as given. SetUserPassword chooses between editing the
 * credentials inside a given string and recomposing the whole string from the fields, depending on
 * whether _sid is empty. Execute forwards to the overridable DoExecute, which does nothing here,
 * so derived types supply the actual work.
 */
using System;
using System.Data.Common;

namespace FenveTor.ExplorerServer.Database.Oracle
{
    public class OracleDatabaseCommand
    {
        protected string _sid = string.Empty;
        protected string _userName=string.Empty;
        protected string _password = string.Empty;

        /// <summary>
        /// Composes the connection string at once, so ConnectionString is set before anyone reads
        /// it; sid "ORCL", user "u" and password "p" give "Data Source=ORCL;User Id=u;Password=p;
        /// Persist Security Info=False".
        /// </summary>
        internal OracleDatabaseCommand(string sid, string userName, string password)
        {
            this._sid = sid;
            this._userName = userName;
            this._password = password;

            UpdateConnectionString();
        }

        /// <summary>
        /// With a ready connection string, _sid and the credentials stay empty; a later
        /// SetUserPassword sets the credentials within that connection string.
        /// </summary>
        internal OracleDatabaseCommand(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public void Execute()
        {
            DoExecute();
        }

        protected virtual void DoExecute() { }

        /// <summary>
        /// An empty _sid with a non-empty ConnectionString marks the ready-made case:
        /// DbConnectionStringBuilder replaces or adds only the User Id and Password keys and keeps
        /// every other key. Otherwise the whole string is rebuilt from _sid and the new
        /// credentials, and any other keys are dropped.
        /// </summary>
        public void SetUserPassword(string userName, string password)
        {
            this._userName = userName;
            this._password = password;

            if (string.IsNullOrEmpty(_sid) && !string.IsNullOrEmpty(this.ConnectionString))
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = this.ConnectionString };
                builder["User Id"] = userName;
                builder["Password"] = password;
                this.ConnectionString = builder.ConnectionString;
                // Returning here stops UpdateConnectionString from overwriting the edited string
                // with one whose Data Source is empty.
                return;
            }

            UpdateConnectionString();
        }

        private void UpdateConnectionString()
        {
            // Persist Security Info=False removes the password from the connection string
            // after the connection opens.
            this.ConnectionString = string.Format("Data Source={0};User Id={1};Password={2}; Persist Security Info=False", _sid, _userName, _password);
        }

        public string GetConnectionString()
        {
            return this.ConnectionString;
        }

        public string ConnectionString { get; set; }

        internal static bool IsFullTextInstalled(string connectionString)
        {
            try
            {
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
