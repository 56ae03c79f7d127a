using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Defines how the import process should handle existing documents in the destination (target)
    /// test catalog.
    /// If TargetProject is selected, only documents in the target projected will be considered 
    /// However, if not found, the new document will be imported as is. 
    /// If entire vault is selected then the whole collection of published and surrogate
    /// documents will be evaluated for an existing document being imported
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ScopeToCheckDocumentNumber
    {
        /// <summary>
        /// TargetProject is 0, so an unset scope checks only the target project.
        /// </summary>
        [EnumMember]
        TargetProject = 0,
        [EnumMember]
        EntireVault = 1,
        // Names the package part (010) uses.
        WithinTargetFolder = TargetProject,
        WithinHandoverFolder = 2,
    }
}
