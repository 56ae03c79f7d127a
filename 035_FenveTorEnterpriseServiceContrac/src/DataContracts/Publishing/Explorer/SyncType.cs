using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer
{
    /// <summary>
    /// Default is 0, the value an unset sync type holds.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum SyncType
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        DataLibrary = 1,
        [EnumMember]
        NoProjects = 2,
        // Names the vault module (009) uses.
        Standard = Default,
        // Names the DMS Explorer module (008) uses.
        DocumentsOnly = 3,
        Vault = 4,
    }
}
