using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// The configuration database of the Enterprise Server.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DbConnectionConfig
    {
        [DataMember]
        public DbProviderCategory Provider { get; set; }

        [DataMember]
        public string ConnectionString { get; set; }

        /// <summary>True when the stored connection has been validated.</summary>
        [DataMember]
        public bool IsValidDatabaseConfig { get; set; }

        /// <summary>Whether full-text indexing is checked on the database server.</summary>
        [DataMember]
        public bool CheckFTI { get; set; }
    }

    /// <summary>
    /// A database to create, validate or upgrade: server, credentials and file locations.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DbConnectionSpecification
    {
        /// <summary>Name the database is registered under.</summary>
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public DbProviderCategory Category { get; set; }

        [DataMember]
        public string ServerName { get; set; }

        [DataMember]
        public string DatabaseName { get; set; }

        [DataMember]
        public bool IntegratedSecurity { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ConnectionString { get; set; }

        /// <summary>Whether the database server must offer full-text indexing.</summary>
        [DataMember]
        public bool NeedFTI { get; set; }

        [DataMember]
        public string PrimaryPath { get; set; }

        [DataMember]
        public string LogPath { get; set; }

        [DataMember]
        public string ContentPath { get; set; }

        [DataMember]
        public string IndexPath { get; set; }

        [DataMember]
        public bool UseFileStream { get; set; }

        [DataMember]
        public string FileStreamPath { get; set; }
    }

    /// <summary>
    /// A database found on a database server.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DatabaseInfo
    {
        [DataMember]
        public string DatabaseName { get; set; }
    }

    /// <summary>
    /// Result of validating a database specification.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DbValidationResponse
    {
        [DataMember]
        public bool Valid { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsExistingDatabase { get; set; }

        [DataMember]
        public string PrimaryPathForExistingDatabase { get; set; }
    }

    /// <summary>
    /// A feature toggle (a row of BCToggles).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ToggleData
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enable { get; set; }
    }

    /// <summary>
    /// Result of a repository database creation or upgrade.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DatabaseCreationResponse
    {
        [DataMember]
        public bool Succeed { get; set; }

        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
