using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// Describes states that application users may be perceived from application or authentication source
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Flags()]
    public enum EnterpriseUserState
    {
        /// <summary>
        /// Ignore state from user
        /// </summary>
        [EnumMember]
        NotSpecified = 0,

        /// <summary>
        /// User is active
        /// </summary>
        [EnumMember]
        Active = 1,

        /// <summary>
        /// User is not active
        /// </summary>
        [EnumMember]
        Inactive = 2,

        /// <summary>
        /// User is external to the system
        /// </summary>
        [EnumMember]
        External = 4,

        /// <summary>
        /// User is internal to the system
        /// </summary>
        [EnumMember]
        Internal = 8,

        /// <summary>
        /// User is logically locked by system
        /// </summary>
        [EnumMember]
        Locked = 16,

        /// <summary>
        /// User is not locked
        /// </summary>
        [EnumMember]
        Unlocked = 32,

        // Names other parts use: synchronized users are the external ones (BCUser.ExtUser = 1).
        Synced = External,
        NoSynced = Internal,
        ExtUser = External,
        NotExtUser = Internal,
        ActiveMask = Active | Inactive,
        ExtUserMask = External | Internal
    }
}
