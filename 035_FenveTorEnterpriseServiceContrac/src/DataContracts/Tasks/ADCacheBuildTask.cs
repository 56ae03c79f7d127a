/*
 * Defines a task input made of directory settings together with user group and user field maps. It
 * also defines a cache record that holds a creation time and a list of stored user field mappings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class ADCacheBuildInput : TaskInputBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public ADCacheBuildInput() : base() { OnDeserializing(); }

        /// <summary>
        /// Specifies the active directory settings.
        /// </summary>
        [DataMember]
        public MicrosoftDirectorySpecification ActiveDirectory { get; set; }
        
        /// <summary>
        /// The user group map.
        /// </summary>
        [DataMember]
        public System.Collections.ObjectModel.Collection<UserGroupMap> UserGroups { get; set; }

        /// <summary>
        /// The user field map.
        /// </summary>
        [DataMember]
        public System.Collections.ObjectModel.Collection<UserFieldMap> UserFields { get; set; }

        /// <summary>
        /// The constructor and deserialization both call the empty overload, so UserGroups and
        /// UserFields stay null until set.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context) { OnDeserializing(); }

        void OnDeserializing() { }
    }

    /// <summary>
    /// This [DataContract] has no service namespace, unlike the other contracts here, so it
    /// serializes under the default namespace.
    /// </summary>
    [DataContract]
    public class ADUserFieldsMapCache
    {
        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public List<UserFieldMapStorageItem> Mappings { get; set; }

    }
}
