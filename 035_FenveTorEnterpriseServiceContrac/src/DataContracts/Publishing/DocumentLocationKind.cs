using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Indicates how the location of the document should be determined when dealing with package generation
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentLocationKind
    {
        /// <summary>
        /// Use the document location (folder) as in source repository
        /// </summary>
        [EnumMember]
        Original = 0,
        /// <summary>
        /// The the value of a document property to locate the destination in target repository
        /// </summary>
        [EnumMember]
        FromProperty = 1,
        /// <summary>
        /// Map the location to a folder indicated in the configuration of target adapter/repository
        /// </summary>
        [EnumMember]
        SingleFolder = 2,
        /// <summary>
        /// Map documents to a given specific location, during the export/publish process to the target repository
        /// </summary>
        /// <remarks>
        /// Relative locations are not allowed, thus, the only possible values are absolute paths to containers (folders)
        /// in the target repository
        /// </remarks>
        [EnumMember]
        Custom = 3,
        // Names the vault module (009) uses.
        UseNavigationPath = 4,
    }
}
