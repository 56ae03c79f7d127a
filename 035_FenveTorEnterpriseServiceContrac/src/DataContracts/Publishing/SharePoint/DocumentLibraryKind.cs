/*
 * Data contract enum with two choices for the document library: Original, value 0, or
 * FromProperty, value 1.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentLibraryKind
    {
        [EnumMember]
        Original = 0,
        [EnumMember]
        FromProperty = 1
    }
}
