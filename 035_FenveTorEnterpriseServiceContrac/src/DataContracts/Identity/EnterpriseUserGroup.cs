using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// A user group of the Enterprise Server (a row of BCGroup).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseUserGroup
    {
        [DataMember]
        public int BCID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>True for the built-in group that holds every user.</summary>
        [DataMember]
        public bool Everyone { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A user group with the names of its users and subgroups, as exported to and imported from
    /// a user groups package.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ESUserGroup
    {
        public ESUserGroup()
        {
            OnDeserializing(default(StreamingContext));
        }

        public ESUserGroup(EnterpriseUserGroup group) : this()
        {
            Name = group.Name;
            DisplayName = group.DisplayName;
            Description = group.Description;
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            UserNames = new List<string>();
            SubGroupNames = new List<string>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<string> UserNames { get; set; }

        [DataMember]
        public List<string> SubGroupNames { get; set; }
    }
}
