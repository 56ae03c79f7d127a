using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Enumeration of folder types accepted by the surrogate DMS service
    /// </summary>
    [System.Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum FolderType
    {
        /// <summary>
        /// A folder used to store project data
        /// </summary>
        [EnumMember]
        Project = 0,
        /// <summary>
        /// A generic use folder, used normally to organize documents and on the folder hierarchy
        /// </summary>
        [EnumMember]
        PlainFolder = 1,
        // Names the vault module (009) uses.
        Job = 2,
    }
}
