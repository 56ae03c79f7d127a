using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// How users and groups are synchronized from a directory (a row of BCDirectorySyncConfig).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserSyncConfiguration
    {
        public UserSyncConfiguration()
        {
            OnDeserializing(default(StreamingContext));
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            GroupMappings = new Collection<UserGroupMap>();
            FieldMappings = new Collection<UserFieldMap>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public MicrosoftDirectorySpecification ActiveDirectory { get; set; }

        [DataMember]
        public UserSyncKind Mode { get; set; }

        [DataMember]
        public bool RenameDuplicateAccounts { get; set; }

        [DataMember]
        public Collection<UserGroupMap> GroupMappings { get; set; }

        [DataMember]
        public Collection<UserFieldMap> FieldMappings { get; set; }
    }

    /// <summary>
    /// A directory group and the Enterprise Server groups its members go to.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserGroupMap
    {
        /// <summary>Name of the mappings file inside an export package.</summary>
        public const string FileNameToSerialize = "UserGroupMappings.xml";

        [DataMember]
        public string SourceGroup { get; set; }

        [DataMember]
        public List<string> TargetGroup { get; set; }
    }

    /// <summary>
    /// A group mapping as kept in the directory cache.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserGroupMapStorageItem
    {
        [DataMember]
        public int BCID { get; set; }

        [DataMember]
        public string SourceGroup { get; set; }

        [DataMember]
        public List<string> TargetGroup { get; set; }
    }

    /// <summary>
    /// The application registered in Azure AD that reads users and groups for synchronization.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class AzureAdSyncConfiguration
    {
        [DataMember]
        public string AzureTenantId { get; set; }

        [DataMember]
        public string AzureAdSyncAppId { get; set; }

        [DataMember]
        public string AzureAdSyncAppKey { get; set; }

        [DataMember]
        public bool AzureAdminConsentGranted { get; set; }
    }
}
