/*
 * Extends DatabaseDescriptor with a repository's name, version strings, upgrade, offline and view
 * flags, and indexing settings. A copy constructor assigns every property declared here and in
 * DatabaseDescriptor to a new instance.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// A registered repository database with its versions and state.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class RepositoryDescriptor : DatabaseDescriptor
    {
        public RepositoryDescriptor()
        {
        }

        /// <summary>
        /// Dereferences other at once, so a null argument throws NullReferenceException.
        /// </summary>
        public RepositoryDescriptor(RepositoryDescriptor other)
        {
            Name = other.Name;
            ConnectionString = other.ConnectionString;
            Provider = other.Provider;
            DataVersion = other.DataVersion;
            SoftwareVersion = other.SoftwareVersion;
            SoftwareUpgradeRequired = other.SoftwareUpgradeRequired;
            DatabaseUpgradeRequired = other.DatabaseUpgradeRequired;
            IsInOffline = other.IsInOffline;
            IsUnavailable = other.IsUnavailable;
            CannotConfigureViews = other.CannotConfigureViews;
            // IndexConfig is a class, so the copy and the source share one settings object;
            // setting MaxIndexedProperties through either changes both.
            DatabaseIndexingSettings = other.DatabaseIndexingSettings;
        }

        [DataMember]
        public string Name { get; set; }

        /// <summary>Data version of the database; "##" when it could not be read.</summary>
        [DataMember]
        public string DataVersion { get; set; }

        /// <summary>Data version that this software expects.</summary>
        [DataMember]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Set apart from DatabaseUpgradeRequired and the version strings; nothing here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public bool SoftwareUpgradeRequired { get; set; }

        [DataMember]
        public bool DatabaseUpgradeRequired { get; set; }

        [DataMember]
        public bool IsInOffline { get; set; }

        [DataMember]
        public bool CannotConfigureViews { get; set; }

        [DataMember]
        public IndexConfig DatabaseIndexingSettings { get; set; }
    }
}
