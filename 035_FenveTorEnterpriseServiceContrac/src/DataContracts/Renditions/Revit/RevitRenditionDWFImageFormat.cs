/*
 * Image compression for Revit DWF exports. Values start at 1, so 0 is no member, and each wire
 * name is the member name exactly as written.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitRenditionDWFImageFormat
    {
        [EnumMember]
        Lossles = 1,

        [EnumMember]
        Lossy = 2
    }
}
