/*
 * Sizing mode for Revit image renditions. Values start at 1, so an unset field's 0 is no member.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitImageRenditionZoomFitType
    {
        [EnumMember]
        FitToPage = 1,
        [EnumMember]
        Zoom = 2
    }
}
