using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// Input of the repository configuration export and import tasks.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class RepositoryConfigurationTaskInput : TaskInputBase
    {
        [DataMember]
        public string RepositoryName { get; set; }

        /// <summary>The package file written by export or read by import.</summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>Key of an uploaded package, used by import instead of Path.</summary>
        [DataMember]
        public string ImportKey { get; set; }
    }

    /// <summary>
    /// Input of the user groups export and import tasks.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserGroupsTaskInput : TaskInputBase
    {
        [DataMember]
        public string RepositoryName { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string ImportKey { get; set; }
    }

    /// <summary>
    /// Result of the repository configuration export and import tasks (008).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class RepositoryConfigurationTaskOutput
    {
        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public string Report { get; set; }
    }

    /// <summary>
    /// Result of the user groups export and import tasks (008).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class UserGroupsTaskOutput
    {
        [DataMember]
        public bool Succeeded { get; set; }
    }

    /// <summary>
    /// Result of the synchronization validation task.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class SyncValidationTaskOutput
    {
        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public List<string> Report { get; set; }

        [DataMember]
        public int MissingItemsCount { get; set; }

        [DataMember]
        public int OutOfScopeDocumentCount { get; set; }

        [DataMember]
        public int OutOfScopeObjectTagCount { get; set; }

        [DataMember]
        public int OutOfScopeProjectCount { get; set; }
    }

    /// <summary>
    /// The content of a user groups package: the groups with their members.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ESUserGroupsDefinition
    {
        /// <summary>Name of the definition file inside a user groups package.</summary>
        public const string FileNameToSerialize = "UserGroups.xml";

        public ESUserGroupsDefinition()
        {
            OnDeserializing(default(StreamingContext));
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Groups = new List<ESUserGroup>();
        }

        [DataMember]
        public List<ESUserGroup> Groups { get; set; }
    }
}
