using System;
using System.Collections.Generic;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class ExplorerSpecification : DmsSpecification
    {
        /// <summary>
        /// The constructor and the OnDeserializing callback share one initializer, because data
        /// contract deserialization does not run the constructor.
        /// </summary>
        public ExplorerSpecification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the database category of this meridian explorer configuration
        /// </summary>
        [DataMember]
        public DbProviderCategory DatabaseCategory { get; set; }

        /// <summary>
        /// Gets or sets the Server name
        /// </summary>
        [DataMember]
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the connection string
        /// </summary>
        [DataMember]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether integrated security is enabled for this explorer configuration
        /// </summary>
        [DataMember]
        public bool IntegratedSecurity { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the primary path
        /// </summary>
        [DataMember]
        public string PrimaryPath { get; set; }

        /// <summary>
        /// Gets or sets the database name
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets the connection string used by the specified database provider category
        /// </summary>
        public string OutputConnectionString
        {
            // SQL gets a connection string with the database name; other providers get one without
            // it, which throws when an explicit ConnectionString is set.
            get { return DatabaseCategory == DbProviderCategory.Sql ? ___ConnectionString(false) : ___ConnectionString(true); }
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.Explorer;
        }

        string ___ConnectionString(bool excludeDatabaseName)
        {
            if (!string.IsNullOrEmpty(ConnectionString))
            {
                // An explicit connection string is returned as is and cannot be stripped of its
                // database name.
                if (excludeDatabaseName) { throw new NotSupportedException("Cannot remove database name from connection string"); }
                return ConnectionString;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Data Source={0};", ServerName);
            if (IntegratedSecurity)
            {
                sb.Append("Integrated Security=True;");
            }
            else
            {
                // With no integrated security, e.g. "Data Source=srv;User=u;Password=p;Initial
                // Catalog=db".
                sb.AppendFormat("User={0};Password={1};", UserName, Password);
            }
            // Only include the database name is asked for
            if (!excludeDatabaseName)
            {
                sb.AppendFormat("Initial Catalog={0}", DatabaseName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Order is [0] provider category, [1] name, [2] database, [3] server, [4] integrated
        /// security, [5] user, [6] password; DecodeExplorer reads the same positions.
        /// </summary>
        internal static List<string> EncodeExplorer(ExplorerSpecification explorerSpec)
        {
            if (explorerSpec == null) return new List<string>();
            return new List<string>
                        {
                            explorerSpec.DatabaseCategory.ToString(),
                            explorerSpec.Name,
                            explorerSpec.DatabaseName,
                            explorerSpec.ServerName,
                            explorerSpec.IntegratedSecurity.ToString(),
                            explorerSpec.UserName,
                            explorerSpec.Password
                        };
        }

        internal static DmsSpecification DecodeExplorer(string[] detParts)
        {
            var ret = new ExplorerSpecification();
            // With fewer than seven parts the spec is returned with only its defaults.
            if (detParts != null && detParts.Length >= 7)
            {
                DbProviderCategory category = DbProviderCategory.Sql;
                if (!EnumEx.TryParse(detParts[0], true, out category))
                    throw new ApplicationException("Failed to decode the DB provider category while decoding Meridian Explorer Specification.");
                ret.DatabaseCategory = category;
                /// [1] Name
                ret.Name = detParts[1];
                /// [2] Database Name
                ret.DatabaseName = detParts[2];
                /// [3] Server Name
                ret.ServerName = detParts[3];
                /// [4] Integrated Security
                bool integratedSecurity = true;
                // An unparsable value leaves integratedSecurity false, since TryParse sets its out
                // value to false on failure.
                bool.TryParse(detParts[4], out integratedSecurity);
                ret.IntegratedSecurity = integratedSecurity;
                /// [5] User Name
                ret.UserName = detParts[5];
                /// [6] Password
                ret.Password = detParts[6];
            }
            return ret;
        }
    }
}
