/*
 * Image quality for Revit DWF exports. Default at 0 stands apart from Low, Medium and High, which
 * run 1 to 3.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitRenditionDWFImageQuality
    {
        [EnumMember]
        Default = 0,

        [EnumMember]
        Low = 1,

        [EnumMember]
        Medium = 2,

        [EnumMember]
        High = 3
    }
}
