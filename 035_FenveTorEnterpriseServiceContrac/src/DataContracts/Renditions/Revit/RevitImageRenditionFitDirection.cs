/*
 * Fit direction for Revit image renditions. Values start at 1, so an unset field's 0 matches no
 * member.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitImageRenditionFitDirection
    {
        [EnumMember]
        Horizontal = 1,
        [EnumMember]
        Vertical   = 2
    }
}
